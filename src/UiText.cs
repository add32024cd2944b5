/*
 * Button handlers that pass loadLevel to UiLoader in two argument orders and do nothing while
 * active is false.
 */
using UnityEngine;

using UnityEngine.UI;


public class UiText  : MonoBehaviour 
{

	public int loadLevel;
	public Text tekstas;

	public Image paveikslelis;
	public bool active = true;

	public void LoadLevel()
	{
		if (active == true)
			UiLoader.loadLevel (loadLevel, UiControl.loadLevel [0]);
	}

	public void ButLoader()
	{
		if (active == true)
			UiLoader.loadLevel (0, loadLevel);
	}


}
