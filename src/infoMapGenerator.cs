/*
 * Runs in edit mode too. When generuoti is ticked and a prefab is set, it instantiates one prefab
 * per pavadinimas entry under generatoriausVieta. Each copy is labelled through its child Text,
 * and its child named spalva is tinted with the matching spalvos entry. The created objects,
 * texts, colour children and a height value are then handed to the inforMap found on this object
 * or its children. Clearing generuoti first means each tick produces one batch.
 */
using UnityEngine;
using UnityEngine.UI;
[ExecuteInEditMode]
[RequireComponent(typeof(inforMap))]
public class infoMapGenerator : MonoBehaviour {
    
    public GameObject prefab;
    public Transform generatoriausVieta;
    public string[] pavadinimas;
    public Color[] spalvos;
    public bool generuoti;

    public Vector3 start  = new Vector3(-50,50,0);
    public Vector3 offset  = new Vector3 (0, 80, 0);

    void Generatorius () {
        
        generuoti = false;
        int total = pavadinimas.Length;
        GameObject[] sukurtiObjektai = new GameObject[total];   
        GameObject[] sukurtiSpalvosObjektai =  new GameObject[total];   
        Text[] sukurtiTekstai =  new Text[total];   
        
        // Height estimate: with start.y 50 and offset.y 80, three entries give 50*2+3*80 = 340.
        float ilgis =  start.y*2+ total*offset.y;
        
        for (int i = 0; i < total; i++) {
        
        Vector3 pozicija = start+ new Vector3(offset.x*i,offset.y*i,offset.z*i);
        sukurtiObjektai[i] = GameObject.Instantiate(prefab, pozicija, Quaternion.identity) as GameObject;
        sukurtiObjektai[i].transform.parent = generatoriausVieta;
        sukurtiObjektai[i].transform.localPosition = pozicija;
        sukurtiTekstai[i] = sukurtiObjektai[i].GetComponentInChildren<Text>();
        sukurtiTekstai[i].text = pavadinimas[i];
        
        Transform objekLists = sukurtiObjektai[i].transform;

        foreach (Transform a in objekLists) {
        if (a.name == "spalva") {
        Image image =  a.GetComponentInChildren<Image>();
        // spalvos needs an entry for every index whose prefab has a spalva child.
        image.color = spalvos[i];
        sukurtiSpalvosObjektai[i] = a.gameObject;                   
            }
        }       
        }
        
        
        
        GetComponentInChildren<inforMap>().tekstai = sukurtiTekstai;
        GetComponentInChildren<inforMap>().pavadinimas = pavadinimas;
        GetComponentInChildren<inforMap>().objektai = sukurtiObjektai;        
        GetComponentInChildren<inforMap>().spalvosObjektai = sukurtiSpalvosObjektai;        
        GetComponentInChildren<inforMap>().ilgis = ilgis;
        
    }



	void Start () {
	

	

	}


	void Update () {
	
    if(generuoti && prefab){
    Generatorius();
    }
	}
}
