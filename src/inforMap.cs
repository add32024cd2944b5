/*
 * Highlights the map chosen in MapReader.selectedMap by activating only its colour object, and
 * scales the canvas so the list fits the screen height. Start derives ilgis from the highest
 * object. Update then re-applies the highlight when selectedMap changes and rescales when the
 * screen height changes.
 */
using UnityEngine;
using UnityEngine.UI;
public class inforMap : MonoBehaviour {

private int selected;
	
public string[] pavadinimas;
	
public Text[] tekstai;
public GameObject[] objektai;
public GameObject[] spalvosObjektai;

private CanvasScaler canvasSize;
private float LastScreenHeight;
public float ilgis;

private bool live;

	void Start () {
	
		
        Ilgis();
	
		
	
    canvasSize = gameObject.GetComponent<CanvasScaler>();
        
selected = MapReader.selectedMap;
        
OnSelected();
UpdateRes();
        
        
	}

    void Ilgis () {
    float aukstis = 0;
    
    for(int i = 0; i < objektai.Length;i++){
    
    // Starts from 0, so only positive world heights count; the top y plus 50 becomes ilgis.
    float naujasAukstis = objektai[i].transform.position.y;   
    if(naujasAukstis > aukstis){
    aukstis = naujasAukstis;
    }
    }
    
    ilgis = aukstis+50;
    
    }
    
	void Update () {
        
if(selected != MapReader.selectedMap){
OnSelected();
}
   
        
if(LastScreenHeight != Screen.height){
UpdateRes();
}
	}
    
void UpdateButton () {
	
	Button[] buttonai =  new Button[objektai.Length];
	
	for(int i = 0; i < objektai.Length; i ++){
		
		buttonai[i] = objektai[i].GetComponent<Button>();
		buttonai[i].onClick.AddListener(() => {
  		Debug.Log("Button " + i + " has been clicked!");
		});
		
	}
}

void OnSelected () {

OfdfAll();
    
selected = MapReader.selectedMap;
      
    if(spalvosObjektai.Length > 0){
    spalvosObjektai[selected].SetActive(true);
    }
}

void OfdfAll () {
    for(int i = 0; i < spalvosObjektai.Length ; i++){
    spalvosObjektai[i].SetActive(false);   
    }
}
    
    
public void OnClick (int i) {

}


public void UpdateRes () {

// ilgis is a float, so this division keeps fractions: height 540 with ilgis 900 gives 0.6. That
// factor is used only when ilgis exceeds the screen height, otherwise the scale is 1.
float scaleFactor = Screen.height/ilgis;
    
LastScreenHeight = Screen.height;
    
	if(ilgis > Screen.height){
    canvasSize.scaleFactor = scaleFactor; 
    }else{
    canvasSize.scaleFactor = 1;
    }

Debug.Log("atnaujino rezoliucija: "+scaleFactor +", meniu ilgis "+LastScreenHeight+", ekrano rezoliucija "+Screen.height);
}

}
