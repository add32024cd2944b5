/*
 * Keeps one GUI alive across scenes that steps through a fixed count of scenes with wrap-around
 * arrow buttons, and on each scene load re-enables every child of the object named Floor_Tile.
 */
using UnityEngine;
using SWS;

public class ShowcaseGUI : MonoBehaviour
{
    private static ShowcaseGUI instance;
    private int levels = 8;

    void Start()
    {
        // A copy that arrives with a reloaded scene destroys itself, so only the first instance
        // survives across loads.
        if (instance) { Destroy(gameObject); return; }
        instance = this;
        DontDestroyOnLoad(gameObject);
        // Run here so the starting scene's floor tiles are enabled too.
        OnLevelWasLoaded(0);
    }

    void OnLevelWasLoaded(int level)
    {
        GameObject tile = GameObject.Find("Floor_Tile");

        if(tile)
        foreach (Transform child in tile.transform)
            child.gameObject.SetActive(true);
    }

    void OnGUI()
    {
        int w = Screen.width;
        int buttonWidth = 30;
        int buttonHeight = 40;
        
        // Example at screen width 800 with buttonWidth 30: the '<' button sits at x 670, the box
        // at 700 and the '>' button at 760.
        Rect buttonPos = new Rect(w - (buttonWidth * 2) - 70, 10, buttonWidth, buttonHeight);
        if (Application.loadedLevel > 0 && GUI.Button(buttonPos, "<"))
            Application.LoadLevel(Application.loadedLevel - 1);
        else if (GUI.Button(buttonPos, "<"))
               Application.LoadLevel(levels - 1);

        //Progress Bar
        GUI.Box(new Rect(w - buttonWidth - 70, 10, 60, buttonHeight),
            "Scene:\n" + (Application.loadedLevel + 1) + " / " + levels);


        buttonPos = new Rect(w - buttonWidth - 10, 10, buttonWidth, buttonHeight);
        if (Application.loadedLevel < (levels - 1) && GUI.Button(buttonPos, ">"))
            Application.LoadLevel(Application.loadedLevel + 1);
        else if (GUI.Button(buttonPos, ">"))
            Application.LoadLevel(0);
    }
}
