/*
 * Edit-mode helper. Ticking search collects the UiText buttons under the shop and legend objects,
 * writes level numbers, names, font size, text visibility and colours into them by index, then
 * clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UiPlanas : MonoBehaviour {
	public GameObject uiParduotuve;
	public GameObject uiLegenda;
	public bool search;
	public UiText[] knopkesLayout;
	public UiText[] knopkesLegenda;
	public bool shopText = true;
	public int[] meniuNr;
	public string[] name;
	public Color[] spalvos;
	public int textSize = 20;
	// Use this for initialization
	void Start () {
	
	}

	void Update () {
		if(search){
			Search();
			PakeistiReiksmes(knopkesLayout, shopText, textSize);
			PakeistiReiksmes(knopkesLegenda, true, textSize);
			search = false;
		}
	}
	
	void Search(){
		knopkesLayout = uiParduotuve.GetComponentsInChildren<UiText> ();
		knopkesLegenda = uiLegenda.GetComponentsInChildren<UiText>();
	}

	/// <summary>
	/// Arrays shorter than the button list leave the extra buttons' values untouched, but text
	/// visibility is set on every button. Legend text is always shown, while shop text follows
	/// shopText.
	/// </summary>
	void PakeistiReiksmes(UiText[] knopkes, bool state, int fontSize){
		for (int i = 0; i < knopkes.Length; i++) {
			if(i<meniuNr.Length){
				knopkes[i].loadLevel = meniuNr[i];
			}
			if(i<name.Length){
				knopkes[i].tekstas.text = name[i];
				knopkes[i].tekstas.fontSize = fontSize;
			} 
			
			knopkes[i].tekstas.enabled = state;
			if(i<name.Length){
				knopkes[i].gameObject.transform.name = name[i];
			}
			if(i<spalvos.Length){
				knopkes[i].paveikslelis.color = spalvos[i];
			}
			
			
		}

	}
}
