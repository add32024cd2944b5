/*
 * Narrows kamera's viewport to the share of screen width spanned from startas to pabaiga,
 * recomputing only when the screen width changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class splitCamera : MonoBehaviour {

	public Camera kamera; 

	public float santikis;

	public Transform startas;
	public Transform pabaiga;

	public float atstumas;

	public float ekranas;


	// Use this for initialization
	void Start () 
	{

		updateScrean ();

	}
	
	// Update is called once per frame
	void LateUpdate () 
	{

		if (ekranas == Screen.width)
			return;

		updateScrean ();
	}

	void updateScrean()
	{
		// ekranas is stored first, so a missing reference or a too long span is not tried again
		// until the width changes.
		ekranas = Screen.width;

		if (!pabaiga)
			return;


		if (!startas)
			return;

		atstumas = Vector3.Distance (startas.position , pabaiga.position);

		// Spans longer than the width are skipped, keeping the ratio at most 1, e.g. 480 over 1920
		// gives a rect width of 0.25.
		if (atstumas > ekranas)
			return;


		santikis = atstumas / ekranas;

		
		if (!kamera)
			return;

		kamera.rect = new Rect (0, 0, santikis, 1);
	}


}
