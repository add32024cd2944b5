/*
 * In Awake, instantiates the prefab at index UiControl.selected as a child. In the editor a
 * positive testas overrides that index, otherwise testas copies it.
 */
using UnityEngine;

public class selectOnStart : MonoBehaviour {
 
public int testas;
public GameObject[] prefab;

void Awake () {

if(Application.isEditor){
if(testas > 0){
UiControl.selected = testas;
}else{
testas = UiControl.selected;
}
}
    
SukurtiObjekt1(UiControl.selected);

}

void SukurtiObjekt1 (int selected) {
	
 
if(selected < prefab.Length){
 
GameObject go = GameObject.Instantiate(prefab[selected], transform.position, Quaternion.identity) as GameObject;
go.transform.parent = transform;
    
go.transform.name = "Medis_Nr_"+selected;    
}

}

	void Update () {
	
	}
}
