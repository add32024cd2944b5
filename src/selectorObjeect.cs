/*
 * Picks objects under the mouse from a fixed set and keeps the results in static fields that other
 * scripts read, such as selected, selectedSecond and mouseOn. Start copies the inspector settings
 * into the statics and records each target's default colour. SearchList raycasts from the mouse.
 * In material mode it finds which submesh of the first list object was hit; otherwise it finds
 * which list object was hit. Either way it recolours the old and new selection. A miss restores
 * the old colour and sets selected to -1. Because each Start overwrites the statics, the last
 * instance to start defines the list for all callers.
 */
using UnityEngine;

public class selectorObjeect : MonoBehaviour {
    
public UiTextBarInfo infoBar;

public bool materialSelector;
public GameObject[] objektai;
public int[] selectedNr;
public bool selectOn;
public bool live;
public Color spalva;

public static int[] Nr;
public static bool sel;
public static bool oneObject;
public static bool mouseOn;
public static bool liveOn;
public static GameObject[] list;
public static Color[] spalvaDef;
public static Color spalvaSelected;

public static GameObject selectedTarget;
public static GameObject oldTarget;


public static int lastSelected;
public static int selected;
public static int selectedSecond;




/// <summary>
/// Written each frame by PrekiuKrepselis; while it is true, live searching stops unless selectOn is
/// set.
/// </summary>
public static bool offOn;

	void Start () {
    
sel = selectOn;
Nr = selectedNr;
oneObject = materialSelector;
liveOn = live;
lastSelected = 0;    
list = objektai;  
DefColorList();

spalvaSelected = spalva;   
    
	}
    
    void Update () {
    
     if(!offOn || selectOn){
         
    if(live){
    SearchList();
    }
     
     }
        
    }

    /// <summary>
    /// Material mode stores one default colour per material of the first object. Object mode stores
    /// the first material's colour of each object, in the same order as list.
    /// </summary>
    void DefColorList () {
        
    if(oneObject){
            // visi selectoriai yra to pacio objekto
    spalvaDef = new Color[list[0].renderer.materials.Length];

    if(spalvaDef.Length >0){
            
    for (int i = 0; i< spalvaDef.Length; i++){
    
    spalvaDef[i] = list[0].renderer.materials[i].color;
           
            }
        }
        
    }else{
            
    spalvaDef = new Color[list.Length];

    if(list.Length > 0){
    for(int i = 0; i < list.Length; i++){
    spalvaDef[i] = list[i].renderer.materials[0].color;  
	}
    }
        
    }
    }
    
	public static void SearchList () {
	
	RaycastHit hit;
	
if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit)){
    
    mouseOn = true;
    
	selectedTarget = hit.transform.gameObject;
    
    if(oneObject){
        
    if(selectedTarget == list[0]){	       

   Mesh m = GetMesh(selectedTarget);
    lastSelected = selected;
    selected = SelectedMaterial(m,hit);
        
    if(lastSelected != selected){
    ChangeMaterialColor(lastSelected, selected);
    }
        
        
    }
    
    }else{
    SearchObject();
    }
    
    }else{
    
        SelectNone();
    }
	}
    
    public static void SelectNone () {
    
    mouseOn = false;
    
			// -1 marks no selection, so repeated misses leave colours alone.
			if(selected!= -1){
    
      if(oneObject){
          list[0].renderer.materials[selected].color = spalvaDef[selected];            
      }else{             
        list[selected].renderer.material.color = spalvaDef[selected];                      
      }
      selected = -1;
            
            }
    }
    
    
    
    /// <summary>
    /// Finds the submesh that contains the hit triangle by comparing its three vertex indices with
    /// every triangle of each submesh. The last match wins, and no match yields 0.
    /// </summary>
    public static int SelectedMaterial (Mesh m, RaycastHit hit) {
    int materialSelected = 0;
    
    // triangleIndex 4 reads entries 12, 13 and 14 of m.triangles.
    int[] triangles = new[] {
      m.triangles[hit.triangleIndex * 3],
      m.triangles[hit.triangleIndex * 3 + 1],
      m.triangles[hit.triangleIndex * 3 + 2]
    };
    
    for (int i = 0; i < m.subMeshCount; i++) {
      int[] submeshTriangles = m.GetTriangles(i);
      for (int j = 0; j < submeshTriangles.Length; j += 3) {
         if (submeshTriangles[j] == triangles[0] &&
             submeshTriangles[j + 1] == triangles[1] &&
             submeshTriangles[j + 2] == triangles[2]) {
                 materialSelected = i;
         }
      }
    }
    
    return materialSelected;
    }
    
     public static void SearchObject () {
     
    bool save = false;
    
    
     for(int i = 0; i < list.Length; i++){
         
         if(selectedTarget == list[i]){
        
         
     lastSelected = selected;
		selected = i;
         selectedSecond = Selected(i);
     if(lastSelected != selected){
     ChangeColor(lastSelected,i);    
     }
         save = true; 
         }
        
     }
            
      if(!save){
     SelectNone ();
      }
    } 


    

    
    //turn object number into selected
    public static int Selected (int pazymetas) {
        
    // Maps through Nr only when selectOn was set, Nr is non-empty and the index is in range. With
    // Nr {5,7}, index 1 becomes 7 while 2 stays 2.
    if(sel && Nr.Length  != 0 && pazymetas < Nr.Length){
    pazymetas = Nr[pazymetas];
    }
        
    return pazymetas;
    
    }
    
    
    
    //material change
    public static void ChangeMaterialColor (int before, int after) {
    
    if(before != -1){    
    list[0].renderer.materials[before].color = spalvaDef[before];
    }
    
    
    list[0].renderer.materials[after].color = spalvaSelected;

    
    }
    
    public static void ChangeColor (int before, int after) {
        
    if(before != -1){    
    list[before].renderer.material.color = spalvaDef[before];
    }
    
    
    list[after].renderer.material.color = spalvaSelected;
    }
    
    //get mesh
    private static Mesh GetMesh(GameObject go){
    // Prefers the shared mesh and falls back to the instance mesh. Returns null when the object,
    // its MeshFilter or a mesh is absent.
    if(go){
    MeshFilter mf = go.GetComponent<MeshFilter>();
    if(mf){
    Mesh m = mf.sharedMesh;
    if(!m){
    m = mf.mesh;
    }
     if (m){  
     return m;    
         }
        }      
    }
    return null;
}
}
