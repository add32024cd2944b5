/*
 * Copies timeline data from another timeLine2 into the one on this object when atnaujinti is
 * turned on, then pushes the titles and descriptions to an info bar.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class uiCopyTime : MonoBehaviour {



	public timeLine2 from;
	timeLine2 to;

	public UiTextBarInfo infoBar;

	public bool atnaujinti;
	bool atnaujino;

	// Use this for initialization
	void Start () 
	{
		to = gameObject.GetComponent<timeLine2> ();

	}
	
	// Update is called once per frame
	void Update () 
	{

		// atnaujino remembers a finished copy, so a copy runs once each time atnaujinti goes from
		// off to on, not every frame.
		if (!atnaujinti)
			atnaujino = false;



		if (atnaujinti && atnaujinti != atnaujino) 
		{

			Copy ();

		}

	}


	void Copy()
	{
		atnaujino = atnaujinti;


		if (from) 
		{
			to.timePosition = from.timePosition;
				to.metai = from.metai;
			to.aprasymas = from.aprasymas;

			to.target = from.target;

		}


		if (!infoBar)
			return;

		// An empty metai array leaves the info bar texts untouched.
		if (to.metai.Length == 0)
				return;

			infoBar.infoTextPavadinimas = to.metai;
			infoBar.infoTextAprasymas = to.aprasymas;
			
		
		Debug.Log (" Atnaujino ");

	}





}
