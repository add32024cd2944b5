using UnityEngine;
using UnityEngine.UI;

public class timeLineButton : MonoBehaviour {
	
	public int nr;
	public Text[] tekstas;

	public GameObject img;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void updateText(string name, int numeris)
	{
		foreach (Text text in tekstas)
			text.text = name;

	

		nr = numeris;
	}


	public void Pakeisti()
	{
		Debug.Log ("keicia");
		// Only the chosen index is posted, and the timeline acts on it.
		timeLine2.noripakeisti = nr ;
	
	}
}
