/*
 * Fills holder with one row per basket entry followed by a trailing end object, and can first seed
 * the basket with testItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiKrepselisGenerator : MonoBehaviour {


	void Start () {
		// Sets UiControl's scrollbar flag before the rows are built.
		UiControl.scrollbar = true;
		if (test) {
						addTestItem ();
				}
		UpdateUI ();

	}

	void Clear(){
		foreach (Transform child in holder.transform) {
			Destroy(child.gameObject);		
				}
	}

	

	void Update () {
	
	}

	void AllItems(){

	}

	void addTestItem(){
		for (int i = 0; i < testItem.Length; i++) {
		UiKrepselis.AddJustItem (testItem[i]);
				}
	}

	/// <summary>
	/// Each row gets the item index as Id and its list position as Nr. Without a prefab, old rows
	/// are still cleared but nothing is built, not even the end object.
	/// </summary>
	public void UpdateUI(){
		Clear ();
	
		int kiekis = UiKrepselis.prekes.Count;
		if(!prefab){
			return;
		}
			for (int i = 0; i < kiekis; i++) {
			GameObject prekes = Instantiate (prefab)as GameObject;
			prekes.transform.parent = holder.transform;
			prekes.transform.localScale = Vector3.one;
			prekes.transform.name = "preke_"+i;
			UiKrepselisItem itm = prekes.GetComponent<UiKrepselisItem>();
			itm.Id = UiKrepselis.prekes[i];
			itm.Nr = i;
					itm.UpdateUi();
				}
		GameObject end = Instantiate (this.end)as GameObject;
		end.transform.parent = holder.transform;
		end.transform.localScale = Vector3.one;
	}
	public GameObject holder;
	public GameObject prefab;
	public GameObject end;
	public bool test;
	public bool allItems;
	public int[] testItem;
}
