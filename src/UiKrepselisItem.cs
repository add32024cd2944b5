/*
 * Displays one basket row. UpdateUi copies the image, name, description, price and origin country
 * from the visosPrekes tables for Id. Each frame the background colour shows whether the item's
 * origin is the currently selected region. Buttons call DeletItem, SelectItem and Edit. With
 * updater set, the row reloads when UIPrekesEditor reports its Id as edited.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiKrepselisItem : MonoBehaviour {

	public int index;
	public int Nr;
	public int Id;
	public int kilme;
	public Sprite nieko;
	public Color[] spalva = new Color[2]; 
	public Image fonas;
	public Image prekesPaveikslelis;
	public Text prekesPavadinimas;
	public Text prekesAprasymas;
	public Text prekesKaina;
	public Text prekesValstybe;
	public bool updater;
	void UpdateColor(){
		if (!fonas)
			return;

		if (kilme == UiControl.selected) {
			fonas.color = spalva [0];	
				} else {
			fonas.color = spalva [1];
				}


	}
	void Update () {
		UpdateColor ();
		if (updater)
			AtnaujintiTeksta ();
	}

	public void UpdateUi(){
		int id = Id;
		kilme = visosPrekes.itemsKilme [id];
		// A price of 0 marks an inactive item: the row shows a placeholder sprite and a fixed
		// label and clears the other texts. Each field is written only if its UI reference is set
		// and its table is long enough for id.
		if (visosPrekes.itemsKaina [id] == 0) {
						if (prekesPaveikslelis && visosPrekes.itemsImage.Length > id)
								prekesPaveikslelis.sprite = nieko;
						if (prekesPavadinimas && visosPrekes.itemsPavadinimas.Length > id)
								prekesPavadinimas.text = "preke neaktyvi";
						if (prekesAprasymas && visosPrekes.itemsAprasymas.Length > id)
								prekesAprasymas.text = string.Empty;
						if (prekesKaina && visosPrekes.itemsKaina.Length > id)
								prekesKaina.text = string.Empty;
						if (prekesValstybe && visosPrekes.itemsKilme.Length > id)
								prekesValstybe.text = string.Empty;
				} else {
						if (prekesPaveikslelis && visosPrekes.itemsImage.Length > id)
								prekesPaveikslelis.sprite = visosPrekes.itemsImage [id];
						if (prekesPavadinimas && visosPrekes.itemsPavadinimas.Length > id)
								prekesPavadinimas.text = visosPrekes.itemsPavadinimas [id];
						if (prekesAprasymas && visosPrekes.itemsAprasymas.Length > id)
								prekesAprasymas.text = visosPrekes.itemsAprasymas [id];
						if (prekesKaina && visosPrekes.itemsKaina.Length > id)
								prekesKaina.text = "Kaina: " + visosPrekes.itemsKaina [id].ToString () + "€";
						if (prekesValstybe && visosPrekes.itemsKilme.Length > id) {
								string valstybe = visosPrekes.itemsValstybes [visosPrekes.itemsKilme [id]];
								// Country strings shorter than two characters are treated as no
								// country.
								if (valstybe.Length < 2) {
										prekesValstybe.text = string.Empty;
								} else {
										prekesValstybe.text = "Kilmės šails: " + valstybe;
								}
						}
				}

	}

	public void DeletItem(){
		// The sibling index serves as the basket position because rows are created in list order
		// under holder. It shifts down when an earlier row is destroyed, just as the list does
		// after RemoveAt.
		int nr = transform.GetSiblingIndex ();
		UiKrepselis.Remove (nr);
					// Asks the map to rebuild without this item's origin.
					PrekiuZemelapis.atnaujinti = true;
		GameObject.Destroy (this.gameObject);
	}

	public void SelectItem(){
		UiControl.selected = kilme;
	}

	public void Edit(){
		UIPrekesEditor.selected = Id;
	}

	// Use this for initialization
	void Start () {
	
	}

	void AtnaujintiTeksta(){
		if (UIPrekesEditor.edited != Id)
			return;
			UpdateUi();
	}
}
