/*
 * Shows the mute state on each voice button, and hides the buttons' parent objects when no voice
 * clip is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiVoice : MonoBehaviour {
	public Sprite voiceOn;
	public Sprite voiceOff;
	public Image[] voiceButtons; 
	private int levelLoaded = -1;
	// Use this for initialization

	void UpdateButonVoice(){
		foreach (Image target in voiceButtons) {
			target.sprite=UiControl.voiceMute? voiceOff: voiceOn;
				}
	}

	void Start () {
		UpdateButonVoice ();
	}
	
	public void offOnVoice(){
		UiControl.voiceMute = !UiControl.voiceMute;
		UpdateButonVoice ();
	}
	
	
	void Update () {
		UpdateVoiceButton ();
	}

	
	/// <summary>
	/// Runs once per loaded scene. On a level-0 screen the voice is cleared. levelLoaded is
	/// recorded only once a voice exists, so the check repeats each frame until one is assigned.
	/// </summary>
	public void UpdateVoiceButton(){
		if (levelLoaded == Application.loadedLevel)
			return;

		if (UiControl.loadLevel [1] == 0) {
			UiControl.voice = null;
				}
		bool yraBalsas = UiControl.voice != null;

		foreach( Image target in voiceButtons){
			target.gameObject.transform.parent.gameObject.SetActive(yraBalsas);
				}
		if (yraBalsas)
			levelLoaded = Application.loadedLevel;

	}

}
