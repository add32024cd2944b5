using UnityEngine;
using UnityEngine.UI;

public class infoBarAnimator : MonoBehaviour {
    private int lasSelected; // saugo pervsa pasirinkima

    // Pasirinktas objectas/elementas
	public int selected;
	public bool updateOnStart; // jei true tuomet nustatys tekstus ir kitus nustatymus starte
    public bool startSelected; // jei true tuomet nustatys startiniu elemnetu i prekiu krepseli pagal selected

    /* EDITORIUS */
    // jei true tuomet galesime redaguoti teksta
    //	bet tik paspaudus TAB toggle_key| gal kitur reikes
    public bool edit; // jei true tuomet atidarys redagavimo fukncijas
    public bool editON; // jei true tuomet galima atidaryti redagavimo funkcija
    public bool isaugotiDabartini;

    // naudojimo editorius
    public GameObject editTekst;
    public GameObject editInfoName;
    public GameObject editInfoTekst;
    public GameObject editSaveBut;

	// INFO displaus
	public GameObject tekst; // pagrindinis tekstas
	public GameObject infoTekst; // panelis su tekstais
	public bool[] showInfoTekst; // nustatom kuris rodomas
	public GameObject tekstPav; // info pagrindinis tekstas
	public GameObject tekstApr; // info pagrindinis tekstas
	
	// Ar atidarom eiti
	public GameObject offOn; // info bar
	public GameObject offOn2; // panelis su tekstais

	// teksto info, jei reikia nuskaityti
	public TextAsset tekstFile; // paprastas tekstas
	public TextAsset tekstFilePav; // info pagrindinis tekstas
	public TextAsset tekstFileApr; // info pagrindinis tekstas

    // Teksta saugojimui naudojamas TXT (i)- failo nuskaitymas turi buti tokiu pacia tvarka
    // INFO
	public string[] tekstai;
    public string[] infoTextPavadinimas;
    public string[] infoTextAprasymas;

	// SAugumo gylis
	public string saveName = "failoPavadinimas";
	
	/// <summary>
	/// Static editing and cart selection are read in Awake, before Start picks the load path.
	/// </summary>
	void Awake () {
        if (visosPrekes.edit) { edit = true; }
        // jei norim kad nekeistu elementus pasileidus tuomet nustatom keitimui tik kada repiek netik busnuras tade on start nebus jokiu pakeitimu
        if (startSelected) { selected = PrekiuKrepselis.selected; }
    }
	void Start () {
		editON = edit; // pasileinant sistemai patikrinam ar reikia redaguoti esamus textus

		// Order matters: saving the current texts, or loading them from the text assets, happens
		// before the editor setup reads the arrays.
		if (isaugotiDabartini) {
			UpdateEdtiText(); // the editor fields get the texts first, so Save keeps them
			Save();
		}
		// jei failas ir ne redagavimo (ar reikia jo sausoti, ar nesausoti)
		if (tekstFile && !edit && !isaugotiDabartini) {
			LoadTxt();
		}
		// jei pasirinktas redagavimo tuomet nuskaitom jau issaugotus textus
		if (edit) {
			if (editSaveBut) {
				editSaveBut.transform.parent.gameObject.SetActive(true); // editoriaus parent
			}
			Load();
		} else {
			if (editSaveBut) {
				editSaveBut.transform.parent.gameObject.SetActive(false); // editoriaus parent
			}
		}
        setupEdit();
        if (updateOnStart) {
            UpdateInfo();
        }
    }

	public void Update () {
        // Redageavimo nustatymai
		if ( Input.GetKeyDown(KeyCode.Tab) && editON) {
			edit = !edit;
			setupEdit();
		}
        // Selection changes are only followed here while in edit mode.
        if (lasSelected != selected && edit) {
            PakeistiTekstaBar(selected);
        }
	}
	/// <summary>
	/// nustato editoriaus nustatymus
	/// </summary>
	public void setupEdit() {
		// Every editor panel is hidden first, then only those whose text arrays are non-empty are
		// shown again.
		if (editTekst) {
			editTekst.transform.parent.gameObject.SetActive(false);
		}
		if (editInfoName) {
			editInfoName.transform.parent.gameObject.SetActive(false);
		}
		if (editInfoTekst) {
			editInfoTekst.transform.parent.gameObject.SetActive(false);
		}

		if (editSaveBut) {
			editSaveBut.SetActive(false);
		}

		if (edit) {
			UpdateEdtiText();
			
			if (editSaveBut) {
				editSaveBut.SetActive(true);
			}
			if (editTekst && tekstai.Length>0) {
				editTekst.transform.parent.gameObject.SetActive(true);
			}
			if (editInfoName && infoTextPavadinimas.Length>0) {
				editInfoName.transform.parent.gameObject.SetActive(true);
			}
			if (editInfoTekst && infoTextAprasymas.Length>0) {
				editInfoTekst.transform.parent.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// visus meniu langus pakisti
	/// </summary>
	public void ShwoText() {
		SaveInfo();
		UpdateInfo();
	}

	/// <summary>
	/// atnaujina info
	/// </summary>
	private void UpdateInfo() {
        // Each array is checked against selected on its own, so a short array leaves its text
        // unchanged and does not throw.
        lasSelected = selected;
        if(tekstai.Length>selected && tekst) {
			tekst.GetComponent<Text>().text=tekstai[selected];
		}
		if (infoTekst) {
			// When selected falls outside showInfoTekst, the info panel is hidden.
			if(showInfoTekst.Length>selected){
				if (infoTekst.activeSelf!=showInfoTekst[selected]){
					// jei reikia update
					infoTekst.SetActive (showInfoTekst [selected]); // nustatom kad rodytu ar nerodytu
				}
				// sukeiciam reiskmes i koki selected nustatysim
				if (showInfoTekst[selected]) {
					if(infoTextPavadinimas.Length>selected && tekstPav) {
						tekstPav.GetComponent<Text>().text=infoTextPavadinimas[selected];
					}
					if(infoTextAprasymas.Length>selected && tekstApr) {
						tekstApr.GetComponent<Text>().text=infoTextAprasymas[selected];
					}
				}
			}else{
				infoTekst.SetActive (false);
			}
		}
	}

	/// <summary>
	/// atnauji edito judejima
	/// </summary>
	private void UpdateEdtiText() {
		if (editTekst && tekstai.Length>selected) {
			editTekst.transform.parent.gameObject.GetComponent<InputField>().text=tekstai[selected];
			editTekst.GetComponent<Text>().text=tekstai[selected];
		}
		if (editInfoName && infoTextPavadinimas.Length>selected) {
			editInfoName.transform.parent.gameObject.GetComponent<InputField>().text=infoTextPavadinimas[selected];
			editInfoName.GetComponent<Text>().text=infoTextPavadinimas[selected];
		}
		if (editInfoTekst && infoTextAprasymas.Length>selected) {
			editInfoTekst.transform.parent.gameObject.GetComponent<InputField>().text=infoTextAprasymas[selected];
			editInfoTekst.GetComponent<Text>().text=infoTextAprasymas[selected];
		}
	}

	/// <summary>
	/// issaugoja tekstus 
	/// </summary>

	private void SaveInfo() {
		if (editTekst && tekstai.Length>selected) {
			tekstai[selected]=editTekst.GetComponent<Text>().text;
		}
		if (editInfoName && infoTextPavadinimas.Length>selected) {
			infoTextPavadinimas[selected]=editInfoName.GetComponent<Text>().text;
		}
		if (editInfoTekst && infoTextAprasymas.Length>selected) {
			infoTextAprasymas[selected]=editInfoTekst.GetComponent<Text>().text;
		}
	}

	// issaugojam duomenys i failus kuriuos padarem naudodami save name
	public void Save() {
		SaveInfo(); // duomenis paverciam i teksta kuri saugom

		// saugojimas
		print ("save location: "+saveName);
		if (tekstai.Length>0) {
			TxtLoader.SaveList (tekstai, saveName);
		}
		if (infoTextPavadinimas.Length>0) {
			TxtLoader.SaveList (infoTextPavadinimas, saveName+"Pav");
		}
		if (infoTextAprasymas.Length>0) {
			TxtLoader.SaveList (infoTextAprasymas, saveName+"Apr");
		}
	}

	// nuskaito txt failus is savename ir padaro duomenu listu
	public void Load() {
		// nuskaitymas
		if (tekstai.Length>0) {
			// The current array lengths give the expected entry counts, so the arrays must already
			// be sized before loading.
			tekstai = TxtLoader.LoadList (saveName, tekstai.Length); // skaitom tekstus
		}
		if (infoTextPavadinimas.Length>0) {
			infoTextPavadinimas = TxtLoader.LoadList (saveName + "Pav", infoTextPavadinimas.Length); // skaitom tekstus
			
		}
		if (infoTextAprasymas.Length>0) {
			infoTextAprasymas = TxtLoader.LoadList (saveName+"Apr", infoTextAprasymas.Length); // skaitom tekstus
		}
	}

	// nuskaito tik tekstinius duomenis
	private void LoadTxt() {
		if (tekstFile) {
			tekstai = TxtLoader.LoadListFromTxtFile (tekstFile);
		}
		if (tekstFilePav) {
			infoTextPavadinimas = TxtLoader.LoadListFromTxtFile (tekstFilePav);
		}
		if (tekstFileApr) {
			infoTextAprasymas = TxtLoader.LoadListFromTxtFile (tekstFileApr);
		}
	}

	/// <summary>
	/// atidaro info panel i
	/// </summary>
	public void OffOn2() {
		if (offOn2) {
			// Flips the animator's current "OffOn" state, so every call toggles the panel.
			bool isDisplayed =offOn2.GetComponent<Animator>().GetBool ("OffOn");
			offOn2.GetComponent<Animator>().SetBool("OffOn",!isDisplayed);
		}
	}
	/// <summary>
	/// pradeda infomacijos atvaizavima
	/// </summary>
	public void OffOn() {
		if (offOn) {
			bool isDisplayed =offOn.GetComponent<Animator>().GetBool ("OffOn");
			offOn.GetComponent<Animator>().SetBool("OffOn",!isDisplayed);
		}
	}

	/// <summary>
	/// Nustato ar matomas(Issaukia) ar nematoms panelis
	/// </summary>
	/// <param name="OnOFF">If set to <c>true</c> on OF.</param>
	public void SetOffOn (bool OnOFF) {
		if (offOn) {
			offOn.GetComponent<Animator>().SetBool("OffOn",OnOFF);
		}
	}
	/// <summary>
	/// Pakeicia informaciniam teksta (t)- rodomas baras
	/// </summary>
	/// <param name="t">T.</param>
	public void PakeistiTeksta(string t) {
		if (tekst) {
			tekst.GetComponent<Text>().text=t;
		}
		OffOn ();
	}
	/// <summary>
	/// Pakeicia turini ir pasirenka koks bus atidaromas rodomas informacijos langas
	/// </summary>
	public void PakeistiTekstaBar(int numeris) {
		// lasSelected is updated too, so Update does not apply the same selection a second time.
		selected = numeris;
        lasSelected = selected;
		UpdateInfo();
		if (edit) {
			UpdateEdtiText();
		}
		OffOn ();
	}
}
