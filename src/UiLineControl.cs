/*
 * Edit-time helper that gathers every LineAnimation under this object, gives each one a name from
 * pavadinimas and a number from level in child order, and passes each line's UiBodyElements to the
 * selector. Start disables the component when playing, so this LateUpdate work runs only in the
 * editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UiLineControl : MonoBehaviour {

	public bool animateLines;

	public LineAnimation[] uiLine;

	public string[] pavadinimas;

	public int[] level;

	public UiSelector selector;

	public bool getLines = true;

	public float linijosStoris = 0.003f;

	void LateUpdate () {

		if (getLines)
			GetAllLines();

		if(selector)
		{
			selector.bodyObjects = new UiBodyElements[uiLine.Length];

			for (int a = 0; a < uiLine.Length; a++)
				selector.bodyObjects[a] = uiLine[a].gameObject.GetComponent<UiBodyElements>();


		}
	
	}

	void Start()
	{
		// The condition holds in play mode and in any build, so only edit-mode updates keep
		// running.
		if (Application.isPlaying || Application.isEditor == false)
		{
			this.gameObject.GetComponent<UiLineControl>().enabled = false;
		}
	}

	void GetAllLines()
	{
		uiLine = GetComponentsInChildren<LineAnimation>();

		for (int a = 0; a < uiLine.Length ; a++)
		{
			LineAnimation item = uiLine[a];

			// Children past the end of pavadinimas keep their names; an entry "Left lung" renames
			// its object to "line-Left".
			if (a < pavadinimas.Length )
			{
				item.pavadinimas = pavadinimas[a];
				item.text.text = pavadinimas[a];

				item.gameObject.name = "line-"+ pavadinimas[a].Split(' ')[0];
			}

			// Without a level entry the number falls back to the 1-based child position, e.g. the
			// third line gets 3.
			if (a < level.Length)
				item.gameObject.GetComponent<UiBodyElements>().nr = level[a];
			else
				item.gameObject.GetComponent<UiBodyElements>().nr = a + 1;


			if (animateLines)
				Judinti(item.target,item.gameObject);
		}
	}
	

	void Judinti(GameObject[] target,GameObject objektas)
	{

		for (int a = 0; a < target.Length; a++)
		{
			// Here points are local target positions rather than offsets from the line, and both
			// line ends get the width linijosStoris.
			Vector3 pos = target [a].transform.localPosition;
			objektas.GetComponent<LineRenderer> ().SetPosition (a, pos);
			objektas.GetComponent<LineRenderer> ().SetWidth (linijosStoris, linijosStoris);
		}
	}

   
}
