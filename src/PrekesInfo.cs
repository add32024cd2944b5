/*
 * Loads a scene for a menu index: the index is mapped through loadLevel when it is in range,
 * otherwise it is used directly as the scene index.
 */
using UnityEngine;

public class PrekesInfo : MonoBehaviour {
public int[] loadLevel;
    
    
	void Start () {
	
	}
	

	void Update () {
	
	}
    
    public void LoadLevel (int meniuNr) {

	
    if(0 < loadLevel.Length && meniuNr < loadLevel.Length){
    Application.LoadLevel(loadLevel[meniuNr]);
       Debug.Log("bando kelti: "+loadLevel[meniuNr]);
    }else{
    Application.LoadLevel(meniuNr);
    }
    
 
    }
    
}
