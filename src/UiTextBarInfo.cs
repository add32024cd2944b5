/*
 * Holds per-object lists of titles, descriptions and voice clips and pushes the selected entry
 * into UiControl statics, which UiTextBar polls to display and play. Awake loads the lists, from
 * the informacija cache by saveName or else from TextAssets, resolves the selected index and
 * forced-text setting, and then sends the entry, title, voice push and button visibility. Public
 * methods such as UpdateInfoTextAll and UpdateSelectedforTimeLine resend a new index. In edit
 * mode, input fields mirror the selected entry; switching selection writes the previous entry
 * back, and SaveTxt or LoadTxt persist the lists through TxtLoader.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiTextBarInfo : MonoBehaviour {

	public bool notUpdateSelected;
	public bool editorOff;
	public bool load2;
	public bool textload2;
	public bool pavadinimasPagalObjekta;

	public bool[] knopkesRodymas;
	public bool voicePush;
	public bool showButton;
	public bool infoBarOpenOnStart;
	public bool jauPazymetaPreke;

	public int selected;

	public string[] pavadinimas= new string[1];




	public bool notImportText;

	public TextAsset tekstFileApr;
	public TextAsset tekstFilePav;

	public string[] infoTextAprasymas;
	public string[] infoTextPavadinimas;
	public AudioClip[] infoTextAudio;


	//----------prirtaukinimui:-----------
	public bool forceText;

	public bool forcefromList;

	public string forcePavadinimas ="Informacija";
	public string forceTxt="Informacijos aprašymas";
	int forceInt;
	public AudioClip forceAudio;




	//-------editor'ius--------

	public bool save;
	public string saveName="failoPavadinimas";

	public bool edit;
	public GameObject editor;
	public Text editTextApr;
	public Text editTextPav;
	public InputField inputAprasymas;
	public InputField inputPavadinimas;


	private int edited;//kuris teksto aprasymasinis buvo redaguotas
	//---------
	//test
	public bool test;

	//testiziai:
	public string testPavadinimas;
	public string testTekstas;
	public AudioClip testAudio;
	public bool testOffOn;


	/// <summary>
	/// Runs when foreceText slots 0 and 1 are both set, and clears slot 1 so it runs once per
	/// request. From the list, the clip stays null when forceInt is past infoTextAudio.
	/// </summary>
	void UpdateForceText(){
		Debug.Log ("veikia-->push text: "+ forceInt);


		if(forcefromList){
			//jei bus paimti is sarasu

			AudioClip clip=null;
			if(forceInt < (infoTextAudio.Length)){
				clip= infoTextAudio[forceInt];
			}

			NusiustiZinute(infoTextAprasymas[forceInt],infoTextPavadinimas[forceInt],clip);
			selected= forceInt;
		}else{
			NusiustiZinute(forceTxt,forcePavadinimas,forceAudio);

		}
		

		UiControl.foreceText[1]=false;
	}




	void Awake(){
		//priskiriam automatiskai
		if(editTextApr && !inputAprasymas){

			// The Text is expected to be the child of an InputField, so the field is taken from
			// its parent.
			inputAprasymas = editTextApr.transform.parent.gameObject.GetComponent<InputField>();
		}
		
		if(editTextPav && !inputPavadinimas){
			inputPavadinimas = editTextPav.transform.parent.gameObject.GetComponent<InputField>();
		}
		
	
		// Text is loaded before anything reads the lists, because SendIt and Pavadinimas index
		// them below.
		if(!notImportText){
			LoadText();
		}


		if(jauPazymetaPreke){
			selected=UiControl.selected;
		}
		// forcefromList implies forceText, and with jauPazymetaPreke it forces the globally
		// selected entry.
		if(forcefromList){
			if(jauPazymetaPreke){

				forceInt= UiControl.selected;
			}
			forceText= forcefromList;
		}
		if(save){
			SaveTxt();
		}



		UiControl.foreceText[0]=forceText;
	


		// Each Awake resets the shared bar state to this object's start setting.
		UiControl.textOn=infoBarOpenOnStart;
		if(editor){
			editor.SetActive(false);
		}
		// Edit mode needs UiControl.edit, which is set only outside the final build, and editorOff
		// unset; the saved lists are then reloaded.
		if(UiControl.edit && !editorOff){
			edit= UiControl.editOn;
			LoadTxt();

		}
		if(edit){

			Debug.Log ("edit mode--.");
			// In save mode or with non-list forced text, Awake returns here and skips sending the
			// entry, voice and button.
			if(save){
				return;
			}

			if(!forcefromList && forceText){
				return;
			}
			EditMode();


		}


		SendIt (selected);
		Pavadinimas(selected);


		PushVoice (voicePush);
		ShowButton(showButton);



	
	}

	/// <summary>
	/// Acts only when the global edit flag changed: entering opens the editor, and leaving hides it
	/// and reloads the lists through LoadTxt before resending.
	/// </summary>
	void UpdateEdtiMode(){
	

		if(edit==UiControl.editOn){
			return ;
		}
		edit=UiControl.editOn;
		if(edit){
			if(!forcefromList && forceText){
				return;
			}
			EditMode();
		}else {
			if(editor){
				editor.SetActive(false);
			}
			LoadTxt();
		}
		

		SendIt (selected);
		Pavadinimas(selected);
		
	}
	void Update(){
		if(UiControl.edit){
			UpdateEdtiMode();

		}
		if(UiControl.foreceText[0] && UiControl.foreceText[1]){
			UpdateForceText();
		}

		if(test){
			Test();
		}

		// A selection change while editing saves the old entry and loads the new one into the
		// fields.
		if(edit && edited != selected){
			UpdateTexEdit();
		}
	}

	/// <summary>
	/// Forced text always shows the text button, whatever state is passed.
	/// </summary>
	void ShowButton(bool state){
		UiControl.textButon=state;
		if(UiControl.foreceText[0]){

			UiControl.textButon=true;
		}
	}
		
	void EditMode(){
		Debug.Log ("edit mode on");
		LoadTxt();
		edited=selected;
		if(editor){
			editor.SetActive(true);
		}
		UpdateTexEdit();


	}
	/// <summary>
	/// With pavadinimasPagalObjekta, the title comes from the entry titles; otherwise from
	/// pavadinimas, and an index past its end is ignored. Example: length 1 and nr 2 gives 0 &lt;
	/// 2, so it returns.
	/// </summary>
	public void Pavadinimas(int nr){
		if(pavadinimasPagalObjekta){
			UiControl.mapName=infoTextPavadinimas[nr];
			UiControl.mapNameUpdate=true;
			return;
		}

		if(pavadinimas.Length-1 < nr){
			return;
		}
		UiControl.mapName=pavadinimas[nr];
		UiControl.mapNameUpdate=true;
	}

	public void OffText(){
		UiControl.textOn=false;
	}

	/// <summary>
	/// Opens the bar and requests voice loading only when a clip is given.
	/// </summary>
	public void NusiustiZinute(string txt,string name, AudioClip audio=null){
		SendTxt(txt,name);

		UiControl.textOn=true;
		UiControl.voice=audio;

		UiControl.voiceOn= audio!=null;


	}

	/// <summary>
	/// An identical text and title are skipped, so UiTextBar does not rebuild pages; otherwise the
	/// counter change makes it reload.
	/// </summary>
	void SendTxt(string txt, string name){
		if(UiControl.infoText == txt && UiControl.infoTextPavadinimas == name){
			return;
		}

		UiControl.TxtUpdateNr=UiControl.TxtUpdateNr+1;
		UiControl.infoText=txt;
		UiControl.infoTextPavadinimas=name;
	}


	public void UpdateSelectedforTimeLine(int nr){
		Debug.Log("updaitina informaciją - TimeLine");
		selected=nr;
		SendIt (selected);
		Pavadinimas(selected);
		PushVoice (voicePush);
	}

	public void UpdateTextOnly(int nr){
		selected=nr;
		SendIt (nr);
		PushVoice (voicePush);
	}


	/// <summary>
	/// Nothing is sent if nr is past either text list; a missing clip sends null audio.
	/// </summary>
	public void SendIt(int nr){



		if(infoTextAprasymas.Length-1 < nr || infoTextPavadinimas.Length-1 < nr){
			return;
		}
		SendTxt(infoTextAprasymas[nr],infoTextPavadinimas[nr]);

		if(nr< infoTextAudio.Length){
		SendAudio(infoTextAudio[nr]);
		}else{
			SendAudio(null);
		}

		UiControl.foreceText[2]=false;

	}

	/// <summary>
	/// Runs every frame while test is on; the duplicate checks in SendTxt and SendAudio keep it
	/// from resending.
	/// </summary>
	void Test(){
		SendTxt(testTekstas,testPavadinimas);
		if(testAudio){
		SendAudio(testAudio);
		}
		OnInfoBar(testOffOn);

	}



	void LoadText(){
		// The first cached entry whose id equals saveName wins and skips the TextAsset loading
		// below.
		if(informacija.updated){
			console.print="www nerado teksto: @"+saveName;
			for(int i=0;i<informacija.info.Length;i++){
				if(informacija.info[i].id==saveName){
					infoTextPavadinimas = informacija.info[i].pavadinimas;
					infoTextAprasymas= informacija.info[i].tekstas;
					console.print="www loaded - @"+saveName+" - show:"+showButton;
					return;
				}
			}
		}

		// textload2 picks the second TxtLoader format; a list without an assigned TextAsset keeps
		// its inspector values.
		if(textload2){
			if(tekstFilePav)
				infoTextPavadinimas=TxtLoader.LoadListFromTxtFile2(tekstFilePav);
			if(tekstFileApr)
				infoTextAprasymas=TxtLoader.LoadListFromTxtFile2(tekstFileApr);
			Debug.Log("tekstas: "+infoTextAprasymas[0]);

		}else{

			if(tekstFilePav)
				infoTextPavadinimas=TxtLoader.LoadListFromTxtFile(tekstFilePav);
			if(tekstFileApr)
				infoTextAprasymas=TxtLoader.LoadListFromTxtFile(tekstFileApr);
		}


	}//parsiuntimas failu

	/// <summary>
	/// The selection is stored locally and globally even when notUpdateSelected stops the resend;
	/// knopkesRodymas sets per-entry button visibility when it covers nr.
	/// </summary>
	public void UpdateInfoTextAll(int nr){
		selected=nr;


		UiControl.selected=nr;


		if(notUpdateSelected){
			return;
		
		}




		if(knopkesRodymas.Length>0 && knopkesRodymas.Length>nr){
			ShowButton(knopkesRodymas[nr]);
		}
		SendIt(selected);
		Pavadinimas(selected);
		PushVoice(voicePush);

	}

	void UpdateTexEdit(){
		Debug.Log ("------------------------------------------>");
		Debug.Log ("------->: "+infoTextPavadinimas[0]);


			// edited still holds the previous index here, so SaveTxtInfo writes the old entry
			// before edited moves on.
			if(edit && !save && edited !=selected){
					SaveTxtInfo();

			//isaugoti buvusias
			}
		edited=selected;

	if(editTextApr && infoTextAprasymas.Length>0){

			editTextApr.text=infoTextAprasymas[selected];
			inputAprasymas.text=infoTextAprasymas[selected];
		}
		
		if(editTextPav && infoTextPavadinimas.Length>0){
			
			editTextPav.text=infoTextPavadinimas[selected];
			inputPavadinimas.text=infoTextPavadinimas[selected];
		}


	}

	/// <summary>
	/// Copies the input fields back into the lists at edited; empty lists are left alone.
	/// </summary>
	void SaveTxtInfo(){

		if(editTextApr && infoTextAprasymas.Length>0){

			infoTextAprasymas[edited]=inputAprasymas.text;
		}
		
		if(editTextPav && infoTextPavadinimas.Length>0){
			
			infoTextPavadinimas[edited]=inputPavadinimas.text;
		}

	}



	/// <summary>
	/// Shows a saved status through the title display, keeps current edits unless in Awake save
	/// mode, writes titles as saveName+"Pav" and descriptions as saveName+"Apr", then resends the
	/// edited entry.
	/// </summary>
	public void SaveTxt(){
		UiControl.mapName="išsaugota: txt/"+saveName+"...";
		UiControl.mapNameUpdate=true;
		if(edit && !save){
				SaveTxtInfo();
		
		//isaugoti buvusias
		}


		if(load2){
			if(infoTextPavadinimas.Length>0){
				TxtLoader.SaveList2(infoTextPavadinimas,saveName+"Pav");
			}
			if(infoTextAprasymas.Length>0){
				TxtLoader.SaveList2(infoTextAprasymas,saveName+"Apr");
			}
		}else{
			if(infoTextPavadinimas.Length>0){
				TxtLoader.SaveList(infoTextPavadinimas,saveName+"Pav");
			}
			if(infoTextAprasymas.Length>0){
				TxtLoader.SaveList(infoTextAprasymas,saveName+"Apr");
			}

		
		}
		SendIt (edited);
	}

	/// <summary>
	/// Reads back the keys SaveTxt writes, passing each list's current length as the count; empty
	/// lists are not loaded.
	/// </summary>
	public void LoadTxt(){
		print("load location: "+saveName);

		if(load2){
			if(infoTextPavadinimas.Length>0){
				
				infoTextPavadinimas=TxtLoader.LoadList2(saveName+"Pav",infoTextPavadinimas.Length);
			}
			
			if(infoTextAprasymas.Length>0){
				
				infoTextAprasymas=TxtLoader.LoadList2(saveName+"Apr",infoTextAprasymas.Length);
			}


		}else{

			if(infoTextPavadinimas.Length>0){

				infoTextPavadinimas=TxtLoader.LoadList(saveName+"Pav",infoTextPavadinimas.Length);
			}

			if(infoTextAprasymas.Length>0){
				
				infoTextAprasymas=TxtLoader.LoadList(saveName+"Apr",infoTextAprasymas.Length);
			}
		}
	}

	void OnInfoBar(bool state){
	
		UiControl.textOn=state;
	}


	/// <summary>
	/// An unchanged clip is ignored, so UiTextBar does not reload it.
	/// </summary>
	void SendAudio(AudioClip audio){

		if(UiControl.voice==audio){
			return;
		}
		UiControl.voiceOn=true;
		UiControl.voice=audio;
	}

	/// <summary>
	/// voiceOn makes UiTextBar re-check the clip next frame; if the clip is unchanged it returns
	/// without touching playback.
	/// </summary>
	void PushVoice(bool state){
		Debug.Log ("---> voice on");
		UiControl.voiceOn=true;
		UiControl.voicePush=state;
	}
}
