/*
 * Runs in edit mode too. While update is ticked, it scales each objektai entry to 1 plus dydis
 * times its reiksmes value on each axis, and tints that entry's children with the matching spalva.
 */
using UnityEngine;
[ExecuteInEditMode]
public class sizeChanger : MonoBehaviour {
    
public Vector3 dydis;
public Transform[] objektai;
public float[] reiksmes;
public Color[] spalva;
public bool update;
   
    void Start () {
	
		
	}

	void Update () {

		if(update){
        changeSize();     
        }
        
	}
    
    void changeSize () { 
    for (int i = 0; i < objektai.Length; i ++){
        objektai[i].localScale = new Vector3(1+dydis.x*reiksmes[i],1+dydis.y*reiksmes[i],1+dydis.z*reiksmes[i]);
        
    foreach (Transform child in objektai[i]){
    child.renderer.material.color = spalva[i];
    }
        
    }
        
    }
    }
