/*
 * Highlights on the map where each basket item comes from, and keeps the map's selection in step
 * with UiControl.selected. Start fills the map from the basket. Each frame Update reads the shared
 * selection, recolours the old and new regions and asks worldRotate to turn to the new one. It
 * also rebuilds the map once whenever another component sets the static atnaujinti flag.
 */
using UnityEngine;

public class PrekiuZemelapis : MonoBehaviour {
	public MapReader map;
	public WorldRotate worldRotate;
	public int selected = -1;
	private int lastSelected = -1;
	private int[] kilme;
	private int[] preke;
	public static bool atnaujinti;


	void Start () {
		AtnaujintiPrekes ();
		selected = UiControl.selected;
		lastSelected = selected;
	}
	void Update () {
		prekiuKilme ();
		selected = UiControl.selected;
		if (selected != lastSelected) {
			updateSelected ();
				}
		// atnaujinti is static, so another script, such as a deleted basket row, can request one
		// rebuild; it is cleared right after.
		if (atnaujinti) {
			UpdateMap();
			atnaujinti = false;
				}

	}

	void UpdateMap(){
		map.ClearData ();
		map.inValstybe [0] = -1;
		AtnaujintiPrekes ();
	}
	
	
	/// <summary>
	/// Runs once per new location reported by worldRotate. If the map's selected region is the
	/// origin of some basket item, that region becomes the global selection, and the next Update
	/// picks it up.
	/// </summary>
	void prekiuKilme(){

		if (!worldRotate.naujaVieta)
			return;

		worldRotate.naujaVieta = false;
		foreach (int target in kilme) {
			if(target == map.selected){
				UiControl.selected = map.selected;
				return;
			}
		}
	}

	void updateSelected(){
				map.inValstybe[0] = selected;
				if(selected>-1){
				map.PakestiSpala(selected);
				}
				if(lastSelected>-1){
					map.PakestiSpala(lastSelected);
				}
		if(worldRotate && selected>-1){
			worldRotate.Id = selected;
			worldRotate.goTo = true;
		}
		lastSelected = selected;
	}

	void AtnaujintiPrekes(){
		int itemQ = UiKrepselis.prekes.Count;
		kilme = new int[itemQ];
		preke = new int[itemQ];
		for (int i = 0; i < itemQ; i++) {
			preke [i] = UiKrepselis.prekes [i];
			kilme [i] = visosPrekes.itemsKilme [preke [i]];
			map.setValue (kilme [i],0.1f,visosPrekes.itemsPavadinimas[preke[i]]);
					}
		map.UpdateMap ();
	}
}
