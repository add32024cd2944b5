/*
 * Fills one timeline entry: description, date, picture, and a shared color on the box and circle;
 * unassigned objects are skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class timeTab : MonoBehaviour {



	public GameObject paveikslelis;
	public GameObject textas;
	public GameObject metai;
	public GameObject colorBox;
	public GameObject colorApskritimas;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each assigned object must carry the Text or Image component used here.
	/// </summary>
	public void updateInfo(string txtInfo, string txtdate, Sprite imgSource, Color spalva){
		if(textas){
			textas.GetComponent<Text>().text=txtInfo;		}
		if(metai){
			metai.GetComponent<Text>().text=txtdate;
				
		}
		if(paveikslelis){
			paveikslelis.GetComponent<Image>().sprite=imgSource;}
		if(colorBox){
			colorBox.GetComponent<Image>().color=spalva;
		}
		if(colorApskritimas){
			colorApskritimas.GetComponent<Image>().color=spalva;
		}

	}
	
}
