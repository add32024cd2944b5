/*
 * Holds the references a selector reads for one clickable body part, and at startup hides its
 * animator, its on/off object and the LineRenderer on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UiBodyElements : MonoBehaviour {

	public GameObject selectObject;
	public Text tekstas;
	public bool textOff;
	public GameObject offOn;
	public LineAnimation lineAnimator;
	public int nr = -1;
	public LineRenderer linija;
	
	void Awake(){
		linija = GetComponent<LineRenderer> ();

			if (lineAnimator) {
				lineAnimator.enabled = false;
			}
		if (offOn) {
			offOn.SetActive(false);			
			if(linija){
				linija.enabled = false;
					}
		}

			}



	void UpdateText(string txt){
	
	}
}
