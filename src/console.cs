using UnityEngine;
using UnityEngine.UI;

public class console : MonoBehaviour {

	public Text tekstas;


	public static string print;
	string printed;

	// Update is called once per frame
	void Update () 
	{

		// The label is written only when the static text changes, so setting print from anywhere
		// updates it.
		if (printed != print) 
		{
			printed = print;
			tekstas.text = print;
		}

	}
}
