/*
 * Displays the shared info text as a paged or scrolling bar and plays its voice clip, driven by
 * polling UiControl statics every frame. A change in UiControl.TxtUpdateNr triggers GettTxt, which
 * splits the text into pages, rebuilds the page dots, shows the current page and refreshes the
 * open/close animation. The voiceOn and mapNameUpdate flags work as one-shot requests that this
 * component clears. Audio is paused rather than stopped, so unmuting resumes where it left off.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UiTextBar : MonoBehaviour {
	private bool voicePush;

	public GameObject scroolBar;
	public bool edit;
	public int TxtNr;
	public Text infoText;
	public Text pavadinimasText;
	public GameObject mapNameObect;

	public GameObject prevButon;

	public GameObject nextButon;
	public GameObject targetPage;
	public GameObject prefabPage;
	public int raidziuSkaicius=60;
	public AudioSource audioSource;

	GameObject[] pageList;


	bool pushPlaying;

	private string mapName;

	public string[] textas;
	public string pavadinimas;
	public Color[] pageColors= new Color[2];//0 - current page color, 1-other page color;
	bool offOn;
	bool restart;
	public Animator animationOffOn;

	bool muteOn;

	int updateNr;



	// Use this for initialization
	void Start () {
		// The push setting seen at Start is kept and written back to UiControl.voicePush whenever
		// a new clip arrives.
		voicePush=UiControl.voicePush;

		if(!audioSource){
			// Without an assigned source, the main camera's AudioSource is used, and one is added
			// if it has none.
			audioSource=Camera.main.gameObject.GetComponent<AudioSource>();
			if(audioSource==null){
				audioSource=Camera.main.gameObject.AddComponent<AudioSource>();
			}
		}
		if(scroolBar){
			UiControl.scrollbar=true;
		}

	}	


	// Update is called once per frame
	void Update () {

		if(UiControl.TxtUpdateNr!= updateNr){
			GettTxt();

		}
		if(offOn!=UiControl.textOn){
			OffOnAnimation();
		}
		if(UiControl.voiceOn && !UiControl.noVoice){
			UpdateVoiceSource();

		}
		if(UiControl.mapNameUpdate){
			UpdateMapName();

		}


		// While muted, the audio is paused every frame; when mute ends, PlayAuio runs once.
		if(UiControl.voiceMute){
			StopAudio();
			muteOn=true;
		}else if(muteOn){

			PlayAuio();
			muteOn=false;
		}






	
	}



	/// <summary>
	/// The flag is cleared first, so the request is consumed even when nothing changes. A name
	/// equal to the one already shown is skipped.
	/// </summary>
	void UpdateMapName(){
		Debug.Log ("------>map name");
		UiControl.mapNameUpdate=false;


		if(!mapNameObect){
			return;
		}
		if(mapName==string.Empty){
			return;
		}
		if(mapName==UiControl.mapName){
			return;
		}
		mapName=UiControl.mapName;

		mapNameObect.SetActive(true);
		mapNameObect.GetComponent<Text>().text=UiControl.mapName;

		Animator mapnameAnimator= mapNameObect.GetComponent<Animator>();

		// Flipping the Animator bool replays the title animation whichever state it was in.
		bool state = mapnameAnimator.GetBool("OffOn");
		mapnameAnimator.SetBool("OffOn",!state);


	}

	/// <summary>
	/// A new clip is paused first and pushPlaying is reset, then OffOnVoice decides whether it
	/// plays.
	/// </summary>
	void UpdateVoiceSource(){
		Debug.Log ("ikelia ---> audio: "+audioSource);
		UiControl.voiceOn=false;
		if(!audioSource){
			return;
		}
		if(audioSource.clip==UiControl.voice){
			return;
		}
		audioSource.clip=UiControl.voice;
		audioSource.Stop();
		pushPlaying=false;
		UiControl.voicePush=voicePush;
		OffOnVoice();
	}

	/// <summary>
	/// Plays when not muted and either push is requested or the bar is open; otherwise pauses.
	/// </summary>
	void OffOnVoice(){

		if(!UiControl.voiceMute){
			if(UiControl.voicePush || UiControl.textOn){
				PlayAuio();
			}else{
				
				StopAudio();
			}

		}else{
			StopAudio();
		}
	}
	/// <summary>
	/// Push mode plays once: if the clip was already started by a push and has finished, the push
	/// flag is cleared instead of replaying.
	/// </summary>
	void PlayAuio(){

		if(!audioSource){
			return;
		}
		if(audioSource.isPlaying){
			return;
		}
		if(UiControl.voicePush && pushPlaying){

			UiControl.voicePush=false;
			pushPlaying=false;

		}else{
			audioSource.Play();
			if(audioSource.isPlaying){
				pushPlaying=true;
			}
		}

	}

	void StopAudio(){
		if(!audioSource){
			return;
		}

		audioSource.Pause();



	}

	/// <summary>
	/// When the bar is asked to open while the Animator is already open, the restart bool is
	/// flipped to retrigger the animation; closing or a fresh open clears it. Voice is then
	/// re-evaluated for the new state.
	/// </summary>
	void OffOnAnimation(){

		offOn=UiControl.textOn;
		bool buvusiAnimcija= animationOffOn.GetBool("OffOn"); 
		if(offOn){
		
			if(buvusiAnimcija==offOn){
				restart=!(animationOffOn.GetBool("restart"));
				animationOffOn.SetBool("restart",restart);
				
			}else{
				restart=false;
				animationOffOn.SetBool("restart",restart);
			}
		}else {
			restart=false;
			animationOffOn.SetBool("restart",restart);
		}


		animationOffOn.SetBool("OffOn",offOn);
		OffOnVoice();
	}





	/// <summary>
	/// With fewer than two pages, the prev/next buttons and the page dots are hidden.
	/// </summary>
	void SetUpButtons(){
		if(!prevButon){
			return;
		}
		if(!nextButon){
			return;
		}
		if(textas.Length <2){

			prevButon.SetActive(false);
			nextButon.SetActive(false);
			if(targetPage) targetPage.SetActive(false);
			
		}else {
			prevButon.SetActive(true);
			nextButon.SetActive(true);
			if(targetPage) targetPage.SetActive(true);
		}
	}

	/// <summary>
	/// Scroll mode shows the whole unsplit text: ¤ becomes a non-breaking space and ¶ is removed.
	/// </summary>
	void UpdateScrool (){
		if(pavadinimasText){
			pavadinimasText.text=pavadinimas;
		}
		if(infoText){
			string aprasymas= UiControl.infoText.Replace("¤","\u00A0");
			aprasymas=aprasymas.Replace("¶",string.Empty);
			infoText.text=aprasymas;
		}
		// Short text needs no scroll bar; longer text turns it back on.
		if(UiControl.infoText.Length <raidziuSkaicius){
			scroolBar.SetActive(false);
		}else{
			scroolBar.SetActive(true);
		}
	}

	void AtnaujintiPavadinima(){
		pavadinimas=pavadinimas.Replace("\n",string.Empty);
	}

	/// <summary>
	/// Scroll mode returns early; otherwise the current page is shown. With 3 pages, page 0
	/// disables prev, page 1 enables both, and page 2 disables next.
	/// </summary>
	void UdateText(){
		
		AtnaujintiPavadinima();
		if(scroolBar){
			UpdateScrool();
			return;
		
		}


		if(infoText && TxtNr<textas.Length){

			infoText.text=textas[TxtNr].Replace("¤","\u00A0");
		}


		if(pavadinimasText){
			pavadinimasText.text=pavadinimas;
		}
		

		if(textas.Length <2){

			return;
			
		}

		

		if(TxtNr==0){//prideda funkcijas didziuliam tekstui
			prevButon.GetComponent<Button>().interactable=false;
			nextButon.GetComponent<Button>().interactable=true;
		}else if(TxtNr<textas.Length-1){
			prevButon.GetComponent<Button>().interactable=true;
			nextButon.GetComponent<Button>().interactable=true;

		}else{
			prevButon.GetComponent<Button>().interactable=true;
			nextButon.GetComponent<Button>().interactable=false;
		}

		// The prefab and target checks come first, so pageList is read only when the dots were
		// built.
		if(!prefabPage || !targetPage || pageList.Length < 2){
			return;
		}
		NuspalvintiPuslapius();

	}

	void SunaikintiApskritimus(){
		//destroy all childs
		if(!prefabPage || !targetPage){
			return;
		}
		// Destroy removes the old dots at the end of the frame, not immediately.
		foreach(Transform objektas in targetPage.transform){
			
			
			Destroy(objektas.gameObject);
		}
		
	}

	/// <summary>
	/// The current page's dot gets pageColors[0] and every other dot pageColors[1].
	/// </summary>
	void NuspalvintiPuslapius(){
		if(scroolBar){
			return;
		}
		
		for(int i=0; i<textas.Length; i++){

			if(i==TxtNr){

				pageList[i].GetComponentInChildren<Image>().color=pageColors[0];
			}else{

				pageList[i].GetComponentInChildren<Image>().color=pageColors[1];
			}
		}
	}
	void SukurtiPuslapioApskritimus(){

		if(!prefabPage || !targetPage){
			return;
		}

		// One dot per page, kept in page order so pageList[i] matches textas[i].
		pageList =new GameObject[textas.Length];

		for(int i=0; i<textas.Length; i++){

			GameObject go= Instantiate(prefabPage)as GameObject;

			go.transform.SetParent(targetPage.transform,false);
			go.transform.localScale= Vector3.one;

			pageList[i]=go;
		}

	}
	/// <summary>
	/// Recording updateNr first makes this run once per text change. The order matters: pages must
	/// be split before the buttons, dots and display use them.
	/// </summary>
	void GettTxt(){
		TxtNr=0;
		updateNr=UiControl.TxtUpdateNr;
		string txt= UiControl.infoText;
		

		pavadinimas= UiControl.infoTextPavadinimas;

		textas=UiControl.splitText(txt,raidziuSkaicius);

		SetUpButtons();


		SunaikintiApskritimus();
		SukurtiPuslapioApskritimus();

		UdateText();
		OffOnAnimation();
	}

	/// <summary>
	/// Back and Next stay within 0 to textas.Length - 1 and then redraw.
	/// </summary>
	public void Back(){

		if(TxtNr>0){
			TxtNr=TxtNr-1;
		}
		UdateText();

	}
	public void Next(){

		if(TxtNr<textas.Length-1){
			TxtNr=TxtNr+1;
		}
		UdateText();

	}

	/// <summary>
	/// Off, On and OffOn only set the shared flag; Update notices the difference on the next frame
	/// and animates.
	/// </summary>
	public void Off(){
		UiControl.textOn=false;


	}

	public void On(){

		UiControl.textOn=true;
	}

	public void OffOn(){
		UiControl.textOn=!UiControl.textOn;
	}
}
