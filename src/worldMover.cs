/*
 * Places one placeObject entry at a time on the apskritimas object. A click moves the current
 * entry to the hit point. A right click first advances to the next entry, wrapping to 0, and then
 * places it. UpdatePos turns the object along the negated position with a fixed 90/270 degree
 * Euler offset.
 */
using UnityEngine;

public class worldMover : MonoBehaviour {

public GameObject apskritimas;
public GameObject[] placeObject;
public int svituriuNr;

	void Start () {
	

	
	}

	void Update () {
		Place();

	}

void Place () {
 
        
    if(inputC.click){
          Search();  
    }
 

    
    if(Input.GetMouseButtonDown(1)){
    Next();  
    Search();
    }
    
}

    void UpdatePos (Vector3 pozicija) {
        
    placeObject[svituriuNr].transform.localPosition = pozicija;
 
    Quaternion rotation = Quaternion.LookRotation(-pozicija);
    rotation *= Quaternion.Euler(0, 90, 270);
    placeObject[svituriuNr].transform.rotation  = rotation;       
   }
   
 
    void Next () {
    svituriuNr++;
       
    if(svituriuNr == placeObject.Length){
    svituriuNr = 0;
    }
        
    }
    
    
    //mouse search
    void Search () {

	RaycastHit hit;
if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit)){
	
    
    if(hit.transform.gameObject == apskritimas){
    UpdatePos(hit.point);
    }
    
    }

        
        
    }
}
