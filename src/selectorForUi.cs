/*
 * Turns a click on the hovered selector object into a menu selection. ButtonSelection goes on only
 * when the selector and menu are closed, the mouse is over an object, a click happened and
 * UiLoader's wait has ended; SelectItem then selects the item and opens both. testas lets
 * inspector values force the menu state and selection.
 */
using UnityEngine;

public class selectorForUi : MonoBehaviour {

	public bool testas;

	public int testSelectedItem;
	public bool testasOffOn;


	// Use this for initialization
	void Start () {
	
	}
	
	void Update () 
	{

		if (testas) 
		{
			UiControl.meniuOn = testasOffOn;

			if(UiControl.itemSelected != testSelectedItem)
				UiControl.UpdateSelected(testSelectedItem);
		}

		ButtonSelection ();


	}

	void ButtonSelection()
	{

		if (selectorObjeect.offOn)
			return;


		if (UiControl.meniuOn)
			return;
		

		if (selectorObjeect.mouseOn == false)
			return;
		

		if (inputC.click ==false )
			return;

		
		// Clicks are ignored until Time.time reaches waitTime.
		if (UiLoader.waitTime > Time.time)
			return ;


		SelectItem (selectorObjeect.selected);


	}




	void SelectItem(int pazymetas)
	{
		UiControl.UpdateSelected (pazymetas);

		UiControl.meniuOn = true;
		selectorObjeect.offOn = true;

	
	}

	void SendToUI()
	{

	}


}
