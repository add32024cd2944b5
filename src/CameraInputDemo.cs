using UnityEngine;
using DG.Tweening;
using SWS;

public class CameraInputDemo : MonoBehaviour
{
    splineMove myMove;
    public string infoText = "Welcome to this customized input example";

	// Use this for initialization
	void Start () 
    {
        myMove = gameObject.GetComponent<splineMove>();
        myMove.StartMove();
        myMove.Pause(0f);
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (myMove.tween == null || myMove.tween.IsPlaying()) 
            return;
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            myMove.Resume();
        }
	}

    void OnGUI()
    {
        if (myMove.tween != null && myMove.tween.IsPlaying()) 
            return;

        //Defines the Box for our shortcut information
        GUI.Box(new Rect(Screen.width - 150, Screen.height / 2 , 150, 100), string.Empty);

        //Here we define rectangle for our Label
        Rect infoRect = new Rect(Screen.width - 130, Screen.height / 2  + 10, 110, 90);

        //drawing our GUI.Label
        GUI.Label(infoRect, infoText);
    }

    //receives animation information
    public void ShowInformation(string text)
    {
        infoText = text;
    }
}
