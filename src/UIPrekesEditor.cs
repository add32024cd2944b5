using UnityEngine;
using UnityEngine.UI;
public class UIPrekesEditor : MonoBehaviour
{

	public bool notLoad; // ar visum prekem graziai issaugoti

	public TextAsset prekes;
	public TextAsset kainos;
	
	// world rotate id valdyamas| bus nurodoma preke per ta id
	public WorldRotate worldrotate;
	
	// Startas| jei norime atidaryti redagavimo nustatymus
	public bool edit;

	// sugeneruoja prekes del essitinu
	public GameObject holder;
	public GameObject prefab;
	public GameObject end;

	// pazymesimo ir redagavimo info
	public static int selected;
	public static int edited;
	public Image prekesPaveikslelis;
	public Text prekesPavadinimas;
	public Text prekesKilmeInput;
	public Text prekesKilmeText;
	public Text prekesKaina;
	public Text id;

	/// <summary>
	/// Fills the shared name and price tables from the two TextAssets; does nothing when notLoad is
	/// set or either asset is missing.
	/// </summary>
	void LoadFromTextAsset() {
		if (notLoad) {
			return;
		}

		if (!prekes || !kainos) {
			return;
		}
		
		// loading name
		visosPrekes.itemsPavadinimas = TxtLoader.LoadListFromTxtFile2(prekes);
		// loading price
		string[] k = TxtLoader.LoadListFromTxtFile2(kainos);
		// Prices are written over the existing itemsKaina array by index, so the kainos file must
		// not have more lines than that array; float.Parse throws on a blank or non-numeric line.
		for (int i=0; i<k.Length ; i++) {
			visosPrekes.itemsKaina[i] = float.Parse(k[i]);
		}
	}
	
/// <summary>
/// Order matters: asset data first, then the saved files override it when editing is on, and only
/// then are the list and editor built from the final values.
/// </summary>
void Start () {
		if (!notLoad) {
			LoadFromTextAsset();
		}
		
		// jei jau yra issaugotas prekiu saugojimas
		if (UiControl.edit || edit) {
			LoadTxt ();
		}
		
		// prie vieno objekto padetu scrool bar elemento i uiSkrollBarConect =null
		UiControl.scrollbar = true;
		
		// Sukuria prekes ir paruosia prekes| jau isskaiciuotais duomenimis
		UpdateUI ();
		// atnaujina edita
		UpdateEditText ();
	}
	/// <summary>
	/// Istrina viska ka sugeneravom
	/// </summary>
	void Clear () {
		foreach (Transform child in holder.transform)  
		{  
			Destroy(child.gameObject);    
		}  
	}
	
	// Update is called once per frame
	void Update () {
		// jei elementas paspaustas tai pakeicia vertes
		if (edited != selected) {
			ChangeItem();
		}
		// edita valstybe
		UpdateKilme ();
	}
	
	/// <summary>
	/// Updates the edit text. Atnaujina naudotojo editora
	/// </summary>
	void UpdateEditText() {
		// update display
		
		// display paveikslelio
		if (prekesPaveikslelis) {
			// edited indexes every visosPrekes array, so it must be a valid index in all of them.
			prekesPaveikslelis.sprite = visosPrekes.itemsImage[edited];
		}
		if (prekesPavadinimas) {
			prekesPavadinimas.text = visosPrekes.itemsPavadinimas[edited];
			prekesPavadinimas.transform.parent.gameObject.GetComponent<InputField>().text=visosPrekes.itemsPavadinimas[edited];
		}
		if (prekesKaina) {
			prekesKaina.text = visosPrekes.itemsKaina[edited] +string.Empty;
			prekesKaina.transform.parent.gameObject.GetComponent<InputField>().text=visosPrekes.itemsKaina[edited] +string.Empty;
		}
		
		// update kilme
		if (prekesKilmeInput && prekesKilmeText) {
			// The origin is an index into itemsValstybes; the globe is only turned for ids of 0 or
			// more, but the lookup below still needs a valid index.
			pazymeta = visosPrekes.itemsKilme[edited];
			
			// atnaujina lygy 
			if (worldrotate&&(pazymeta>-1)) {
				worldrotate.Id = pazymeta;
				worldrotate.goTo = true;
			}
			
			// rodo nustatymus netik i nauja eilute dar pasileidus
			prekesKilmeText.text = "kilmės šalis(id:"+pazymeta+"):";
			string valstybe = visosPrekes.itemsValstybes[pazymeta];
			prekesKilmeInput.text= valstybe;
			prekesKilmeInput.transform.parent.gameObject.GetComponent<InputField>().text=valstybe;
		}
		
		// atnaujina preku id
		if (id) {
			id.text= "Prekės id numeris:"+edited;
		}
	}
	int pazymeta;
	/// <summary>
	/// Copies a newly picked globe country into the edited item, once per change: an id equal to
	/// the current one returns early so the text is not rewritten every frame.
	/// </summary>
	void UpdateKilme () {
		if (!worldrotate || !worldrotate.naujaVieta) {
			return;
		}
		if (!prekesKilmeInput || !prekesKilmeText) {
			return;
		}
		if (worldrotate.Id==pazymeta) {
			return;
		} else {
			pazymeta = worldrotate.Id;
			visosPrekes.itemsKilme[edited]=worldrotate.Id;
		}
		// rodo nustatymus netik i nauja eilute dar pasileidus
		prekesKilmeText.text = "kilmės šalis(id:"+pazymeta+"):";
		string valstybe = visosPrekes.itemsValstybes[pazymeta];
		prekesKilmeInput.text= valstybe;
		prekesKilmeInput.transform.parent.gameObject.GetComponent<InputField>().text=valstybe;
	}
	
	public string saveName = "visosPrekes";
	
	/// <summary>
	/// Pending edits are pulled in first so the item open in the editor is included. Names, prices
	/// and origins go to three files named saveName plus a suffix, which LoadTxt reads back.
	/// </summary>
	public void SaveTxt() {
		// priskiriam info esanti redagavime
		SaveEditText ();
		
		TxtLoader.SaveList2 (visosPrekes.itemsPavadinimas, saveName + "Preke");
		string[] kaina = new string[visosPrekes.itemsKaina.Length];
		for (int i=0; i<kaina.Length; i++) {
			kaina[i]=string.Empty +visosPrekes.itemsKaina[i];
		}
		TxtLoader.SaveList2 (kaina, saveName + "Kaina");
		
		string[] kilme = new string[visosPrekes.itemsKilme.Length];
		for (int i=0; i<kilme.Length; i++) {
			kilme[i]=string.Empty +visosPrekes.itemsKilme[i];
		}
		TxtLoader.SaveList2 (kilme, saveName + "Kilme");
	}
	public void LoadTxt() {
		// The current name count is the expected line count for all three files, so the saved
		// lists must match the size of the in-memory arrays.
		int Lenght = visosPrekes.itemsPavadinimas.Length; 
		
		visosPrekes.itemsPavadinimas = TxtLoader.LoadList2(saveName + "Preke", Lenght); 
		
		string[] kaina = TxtLoader.LoadList2 (saveName + "Kaina", Lenght);
		for (int i=0; i<kaina.Length; i++) {
			visosPrekes.itemsKaina[i]=float.Parse(kaina[i]);
		}
		string[] kilme = TxtLoader.LoadList2 (saveName + "Kilme", Lenght);
		for (int i=0; i<kilme.Length; i++) {
			visosPrekes.itemsKilme[i]=int.Parse(kilme[i]);
		}
	}
	
	public void SaveEditText() {
		if (prekesPavadinimas) {
			visosPrekes.itemsPavadinimas[edited]=prekesPavadinimas.text;
		}
		if (prekesKaina) {
			// Throws if the price field holds text that is not a number, which stops the save or
			// item switch that called it.
			visosPrekes.itemsKaina[edited]=float.Parse(prekesKaina.text);
		}
	}
	
	/// <summary>
	/// Changes the item. Pakeicia elenenta i redaguojame
	/// </summary>
	public void ChangeItem() {
		// Saves the old item before switching, so text typed into the fields is not lost when
		// another item is clicked.
		SaveEditText ();
		edited = selected;
		UpdateEditText ();
	}

	void addTestItem () {
	}
	
	public void UpdateUI () {
		// The list is rebuilt from scratch, with one row per price entry and the end element last.
		Clear ();

		int Lenght = visosPrekes.itemsKaina.Length;

		if (!prefab) {
			return;
		}
		for (int i=0; i<Lenght; i++) 
		{
            GameObject g = Instantiate(prefab) as GameObject;
			g.transform.parent = holder.transform;
			g.transform.localScale = Vector3.one;
			UiKrepselisItem display = g.GetComponent<UiKrepselisItem>();
			display.Id = i;
			display.Nr = i;
			display.UpdateUi();
        }
		GameObject gend = Instantiate(end) as GameObject;
		gend.transform.parent = holder.transform;
		gend.transform.localScale = Vector3.one;
	}
	}
