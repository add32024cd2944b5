/*
 * Rebuilds a menu's button list from UiControl.levelList. It destroys the existing children, then
 * spawns one prefab per entry of the menu's list, or of the custom list for the current selection.
 */
using UnityEngine;
using UnityEngine.UI;


public class UiButton : MonoBehaviour {

	public GameObject prefab;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Clear(){
		foreach (Transform child in transform) {
			Destroy(child.gameObject);		
		}
	}

	public void UpdateUI(int meniu){
		Clear ();

		int[] lygis = UiControl.levelList [meniu].lygis;
		string[] pavadinimas = UiControl.levelList [meniu].pavadinimas;
		int[] rodomasLevel = UiControl.levelList [meniu].meniu;
		if (UiControl.levelList [meniu].IndvidualusMeniu) {
			rodomasLevel = UiControl.levelList [meniu].costumMeniu[UiControl.selected].meniu;
			
						}
		for (int i = 0; i < rodomasLevel.Length; i++) {
			if(!prefab){
				return;
			}
			GameObject mygtukas = Instantiate (prefab) as GameObject;
			mygtukas.transform.SetParent (transform, false);
			mygtukas.transform.localScale = Vector3.one;
			int nr = rodomasLevel[i];
			UiText ui = mygtukas.GetComponent<UiText>();
			ui.tekstas.text  = pavadinimas[nr];
			// An entry number past the end of lygis has no level to load, so the button points at
			// 0, is marked inactive and is greyed. For example, with 3 levels, entry 4 is greyed.
			if(nr<lygis.Length){
				ui.loadLevel = nr;
			} else {
				ui.loadLevel = 0;
				ui.active = false;
				ui.tekstas.color = Color.gray;
			}
		
				}
	}
}
