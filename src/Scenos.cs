/*
 * Serializable scene-list data: level numbers, names and menu ids per menu, plus optional custom
 * menu arrays.
 */
using UnityEngine;

[System.Serializable]
public class Scenos  {

	public int[] lygis;
	public string[] pavadinimas;
	public int[] meniu;
	public bool IndvidualusMeniu;
	public costumMeniu[] costumMeniu;

}

[System.Serializable]
public class costumMeniu{
	public int[] meniu;
}
