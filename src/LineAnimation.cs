/*
 * Mirrors inspector fields onto a label and a LineRenderer every LateUpdate, in edit mode too: it
 * copies the sprite, full name and short name into the UI elements and renames the object. When
 * aktivus is set, it pins the last target under the tekstas screen point and then writes one line
 * point per target, so the LineRenderer needs at least target.Length points.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LineAnimation : MonoBehaviour {

	public Sprite paveikslelis;

	public string pavadinimas;
	public string trumpiau;


	public Text text;
	public Text sutrumpinimas;

	
	public Image image;

	public bool sutrumpinimasOn;

	public bool aktivus = false;

	public bool localPosition = false;

	public GameObject[] target;

	public GameObject tekstas;

	public LineRenderer lineRenderer;


	void Start()
	{
		 lineRenderer = GetComponent<LineRenderer>();
	}

	void LateUpdate()
	{
		if (sutrumpinimas)
			sutrumpinimas.gameObject.SetActive (sutrumpinimasOn);


		if (image)
			image.sprite = paveikslelis;

		

		if(aktivus && tekstas)
			PabaigosTaskoVieta();

		if (text)
			text.text = pavadinimas;

		if (sutrumpinimas)
		if (trumpiau.Length > 0)
			sutrumpinimas.text = trumpiau;

		if(aktivus)
			Judinti ();

		// The object is named after the first space-separated word, e.g. "Left lung" gives "Left";
		// names of two characters or fewer leave the object name as it is.
		if( pavadinimas.Length >2)
		gameObject.name = pavadinimas.Split(' ')[0];
	}


	void Judinti()
	{

		for (int a = 0; a < target.Length; a++) 
		{
			// Points are relative to this object, e.g. a target at (3,1,0) and this at (1,1,0)
			// give (2,0,0); with localPosition the target's local position is used as is.
			Vector3 pos = target [a].transform.position - transform.position;

			if(localPosition)
				pos = target [a].transform.localPosition;

			lineRenderer.SetPosition(a, pos);
		}
	}
	
	void PabaigosTaskoVieta()
	{
		// The tekstas position is read as a screen point at depth 10 in front of the main camera;
		// this runs before Judinti in LateUpdate, so the last line point follows the label in the
		// same frame.
		target [target.Length -1].transform.position = 
			Camera.main.ScreenToWorldPoint (new Vector3(tekstas.transform.position.x,tekstas.transform.position.y,10));
	}
	
}
