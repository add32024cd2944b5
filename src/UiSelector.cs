/*
 * Handles mouse-over and click highlighting for 3D body parts. Each frame a ray from the mouse
 * finds which of objektai is under the cursor, gives that object's first material selectedColor,
 * and restores the saved colour when the cursor leaves. A click shows that part's on/off object
 * and line and sends its text id from loadText to infoBar and chart. Clicking the same part again
 * toggles UiControl.textOn. Start gathers parts from the UiBodyElements under bodyList or the
 * active group before the colours are saved, since objektai is built from them.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiSelector : MonoBehaviour {

	public Color selectedColor = Color.white;
	private Color[] defcolor;

	public bool pazymetaPreke;
	public GameObject[] grupes;
	private Text[] tekstai;
	private GameObject[] offOn;
	private LineRenderer[] linija;
	public UiTextBarInfo infoBar;
	public chartShow chart;
	public int[] loadText;
	public GameObject[] objektai;

	public int selected = -1;
	public int lastSlected = -1;
	public int clikedSlected = -1;



	private bool[] textOff;
	private GameObject positonObject;
	private bool none = true;
	private bool noneSelected = true;
	public bool test;
	public int pazymetas=0;

	public GameObject bodyList;
	public UiBodyElements[] bodyObjects;

	void InstalPreke(){
		if (!test) {

			// Uses the global selection unless test is set, in which case the inspector's
			// pazymetas stays.
			pazymetas = UiControl.selected;
				}
		if (infoBar)
			infoBar.selected = pazymetas;
		// Groups are hidden only when pazymetas is in range, so an out-of-range value leaves the
		// current groups as they are.
		if (grupes.Length > 0 && pazymetas<grupes.Length) {
			foreach (GameObject target in grupes) {
				if(target){
					target.SetActive(false);
								}
					}
			}
		// A pazymetas outside grupes is skipped.
		if (pazymetas<grupes.Length && grupes [pazymetas])
			grupes [pazymetas].SetActive (true);
		} 

	void UpdateBodyObjects(){
		objektai = new GameObject[bodyObjects.Length];
		tekstai = new Text[bodyObjects.Length];
		offOn = new GameObject[bodyObjects.Length];
		linija = new LineRenderer[bodyObjects.Length];
		textOff = new bool[bodyObjects.Length];
		// loadText keeps its inspector values when the lengths match; otherwise it is reset to
		// zeros, and only parts with nr above -1 fill their slot.
		if (bodyObjects.Length != loadText.Length) {
			loadText = new int[bodyObjects.Length];
					}
				
		for (int i = 0; i < bodyObjects.Length; i++) {
			objektai [i] = bodyObjects [i].selectObject;

			tekstai [i] = bodyObjects [i].tekstas;

			// Parts without an offOn object leave null and false in offOn, linija and textOff.
			if(bodyObjects[i].offOn)
			{
				offOn[i] = bodyObjects[i].offOn;
				linija[i] = bodyObjects[i].linija;
				textOff[i] = bodyObjects[i].textOff;
						}

			if(bodyObjects[i].nr>-1){
			loadText[i] = bodyObjects[i].nr;
						}
				
						
				
			}
		}

	void GetList(GameObject objektas){
		if (objektas) {
			bodyObjects = objektas.GetComponentsInChildren<UiBodyElements> ();
				}
	}
	// Use this for initialization
	void Start () {
	
		if (pazymetaPreke) {
			InstalPreke();	
				}
		if (bodyObjects.Length == 0) {
			
			if(bodyList){
				GetList(bodyList);
					}
			// When both bodyList and a group exist, the group's parts replace those from bodyList.
			if(grupes.Length > 0 && pazymetas<grupes.Length){
				GetList(grupes[pazymetas]);
					}
				}
		if (bodyObjects.Length > 0) {
			UpdateBodyObjects();		
					}
		SaveColor ();
	}

	void Update () {
		SearchMesh ();
		ChaneColor ();
		// A click counts only while one of objektai is under the cursor.
		if (inputC.click && !none) {
			Cliked();		
				}
	}

	void Cliked(){
		if (chart && selected < loadText.Length) {
			chart.seleced = loadText [selected];
		}
		if (infoBar == null)
			return;
		if (selected > loadText.Length - 1)
			return;
		// A second click on the same part toggles the text, unless that part has textOff set.
		if (selected == clikedSlected) {
			if(bodyObjects.Length>0){
				if(!textOff[selected]){
					UiControl.textOn = !UiControl.textOn;
				}

			}else{
				UiControl.textOn = !UiControl.textOn;
			}
			return;
		}

		// Parts clicked earlier keep their offOn objects active; only the new one is switched on
		// here.
		clikedSlected = selected;
		if (bodyObjects.Length > 0) {
			if (offOn[clikedSlected]) {
				offOn [clikedSlected].SetActive (true);
					linija[clikedSlected].enabled = true;
					}
			if(!textOff[selected]){
				UiControl.textOn = true;
				if(infoBar){
					infoBar.UpdateTextOnly(loadText[selected]);
								}
							}
		} else {
			UiControl.textOn = true;
			if(infoBar){
				infoBar.UpdateTextOnly(loadText[selected]);
						}
				}

	}

	void SaveColor(){
		defcolor = new Color[objektai.Length];
		for (int i = 0; i < objektai.Length; i++) {
			// renderer.materials returns per-object material instances, so recolouring one object
			// does not change others that share the material.
			defcolor[i] = objektai[i].renderer.materials[0].color;
			}
		}

	void DefColor(){
		for (int i = 0; i < objektai.Length; i++) {
			objektai[i].renderer.materials[0].color = defcolor[i];
				}
	}

	void DefColObject(int nr){
		// Called with lastSlected, so this guard skips the -1 left after nothing was hovered.
		if (lastSlected == -1)
			return;
		objektai [nr].renderer.materials [0].color = defcolor [nr];
	}


	void SelectColObject(int nr){
		if (lastSlected == -1)
			return;
		objektai [nr].renderer.materials [0].color = selectedColor;
	}


	void ChaneColor(){
		// noneSelected remembers that the reset already ran, so colours are restored once when the
		// cursor leaves, not every frame. Example: hovering part 2 and then part 5 restores part 2
		// and highlights part 5.
		if (none && none == noneSelected) {
						return;
				}
		if (none) {
						selected = -1;
						lastSlected = selected;
						DefColor ();
						noneSelected = true;
						return;
				}
		noneSelected = false;

		if (selected == lastSlected)
			return;

		DefColObject (lastSlected);
		
		lastSlected = selected;

		SelectColObject (lastSlected);
		
	}


	void SearchMesh () {
		RaycastHit raycast;

		if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out raycast)){
			if(SerchIOnList(raycast.transform.gameObject)){
				none = false;
			} else {
				none = true;

			}
		} else {
			none = true;
		}
	}

	/// <summary>
	/// Scans the whole list; if an object appears twice, the last index wins.
	/// </summary>
	bool SerchIOnList(GameObject objektas){
		bool found = false;
		for (int i = 0; i < objektai.Length; i++) {
			if(objektai[i] == objektas){
				found = true;
				selected = i;

			}
			}
		return found;
	}
}
