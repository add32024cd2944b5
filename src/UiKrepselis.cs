/*
 * Keeps the shared basket as a static list of item indices plus a static money balance; buying
 * subtracts the item's price and removal refunds it.
 */
using UnityEngine;
using System.Collections.Generic;


public class UiKrepselis : MonoBehaviour {

	public static List <int> prekes = new List<int>();
	public static List <int> prekesTipas = new List<int>();
	public float pinigai = 40;	
	public static float money;
	public static bool setup; 

	void Awake () {
		// setup is static, so only the first instance to wake takes money from its pinigai.
		if (setup) {
						return;
				}
		money = pinigai;
		setup = true;
	}

	public static void AddMoney (float suma){
		money = money + suma;
		// Rounds to cents: 12.347 becomes 1234.7, rounds to 1235, then 12.35.
		money = Mathf.Round (money * 100) / 100;
	}

	public static void AddItem(){
		int preke = UiControl.itemSelected;
		float kaina = visosPrekes.itemsKaina [preke];
		AddMoney (-kaina);
		prekes.Add (preke);
	}

	public static void AddAllItem(){
		prekes = new List<int> ();
		for (int i = 0; i < visosPrekes.itemsPavadinimas.Length; i++) {
			if(visosPrekes.itemsKaina[i] != 0f){
				prekes.Add(i);
			}
				}
	}

	public static void AddJustItem(int preke){
		prekes.Add (preke);
	}

	/// <summary>
	/// preke is a position in the list, not an item index.
	/// </summary>
	public static void Remove(int preke){
		int rastasNr = prekes[preke];
		float kaina = visosPrekes.itemsKaina [rastasNr];
		AddMoney (kaina);
		prekes.RemoveAt (preke);
		
	}

}
