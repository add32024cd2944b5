/*
 * Toggles the AudioSource on this object between playing and stopped, and gives every listed
 * button image the matching On or Off sprite; Start applies the initial offOn value.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiAudio : MonoBehaviour {
	public bool offOn;
	public Sprite On;
	public Sprite Off;
	public Image[] buttons;
	// Use this for initialization
	void Start () {
		UpdateButon();
		
	}
	
	void UpdateButon(){
		if(offOn){
			ButtonOn();
		}else{
			ButtonOff();
		}
	}

	void ButtonOff(){
		audio.Stop();

		for(int i=0; i<buttons.Length;i++){
			buttons[i].sprite=Off;
		}
	}

	void ButtonOn(){
		audio.Play();

		for(int i=0; i<buttons.Length;i++){
			buttons[i].sprite=On;
		}
	}

	/// <summary>
	/// Flips the stored state and reapplies it, so one button works as both play and stop.
	/// </summary>
	public void OffOn(){

		offOn= !offOn;

		UpdateButon();
	
	}


}
