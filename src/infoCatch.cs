/*
 * Collects info bar data on key presses: f looks up the object named UiInfoBar and, if it is not
 * the one found last time, adds its data once per id; s hands every collected record to
 * informacija.SaveText.
 */
using UnityEngine;
using System.Collections.Generic;
using infoBar;

public class infoCatch : MonoBehaviour 
{
    GameObject infoBar;
    GameObject lastInfoBar;

	bool prideti;

	informaciniaiTekstai[] infoTekstas;
	informaciniaiTekstai[] oldList;

	public List<informaciniaiTekstai> values = new List<informaciniaiTekstai>( );
	public List<string> vardai = new List<string>( );


	// Use this for initialization
	void Start () 
	{
		
	
	}
	
	// Update is called once per frame
	void Update () 
	{

		if (Input.GetKeyDown ("s")) 
					Save ();

		//surandam be control fault uisibars
        if (Input.GetKeyDown("f"))
            FindInfoBar();

	}

    void FindInfoBar()
    {
        this.infoBar = GameObject.Find("UiInfoBar");

        // Comparing with the last object found keeps repeated presses on the same bar from reading
        // it again.
        if (this.infoBar != lastInfoBar)
        {
            lastInfoBar = this.infoBar;

            Prideti(this.infoBar);
        }


    }

	void Prideti (GameObject obj)
	{
		informaciniaiTekstai temp = informacija.GetInfoBarData (obj);

		// vardai holds the ids already in values, so a later bar with the same id is skipped and
		// the first one stays.
		if ( vardai.Contains(temp.id ) )
			return;

		vardai.Add (temp.id);
		values.Add (temp);
	}

	void Save()
	{
		infoTekstas = values.ToArray ();
		informacija.SaveText (infoTekstas);
	}
}
