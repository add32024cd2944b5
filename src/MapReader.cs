using UnityEngine;

/// <summary>
/// Reads the globe map. Regions are MeshId's region numbers, one material each. A click picks the
/// region under the pointer into selected; each region is coloured by its value, or with the
/// highlight colour while it is listed in inValstybe.
/// </summary>
public class MapReader : MonoBehaviour {
	// The map on show is the one the scene's Mapper set, so the legend follows it.
	public static int selectedMap { get { return Mapper.mapNumber; } }
	public int selected = -1;
	public int[] inValstybe = new int[]{-1};

	public Color spalvaDef = Color.white;
	public Color spalvaReiksme = Color.red;
	public Color spalvaPazymeta = Color.yellow;

	float[] reiksme;
	string[] pavadinimas;

	void Update () {
		if(inputC.click){
			int[] rezultatas = MeshId.SearchNr();
			if(rezultatas[1] == 1){
				selected = rezultatas[0];
			}
		}
	}

	void Paruosti(){
		if(reiksme == null || reiksme.Length != MeshId.valstybiuSkaicius){
			ClearData();
		}
	}

	public void setValue(int nr, float value, string name){
		Paruosti();
		reiksme[nr] = value;
		pavadinimas[nr] = name;
	}

	public void ClearData(){
		reiksme = new float[MeshId.valstybiuSkaicius];
		pavadinimas = new string[MeshId.valstybiuSkaicius];
	}

	public void PakestiSpala(int nr){
		Paruosti();
		Material spalva = MeshId.NrToGameObject(nr).renderer.materials[MeshId.NrToObject(nr)[1]];
		if(System.Array.IndexOf(inValstybe, nr) > -1){
			spalva.color = spalvaPazymeta;
		}else{
			spalva.color = Color.Lerp(spalvaDef, spalvaReiksme, reiksme[nr]);
		}
	}

	public void UpdateMap(){
		for(int i = 0; i < MeshId.valstybiuSkaicius; i++){
			PakestiSpala(i);
		}
	}
}
