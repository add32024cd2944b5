/*
 * Finds which submesh of target the mouse ray hits and recolors its material. The newly hovered
 * submesh gets mouseColor, and the previously hovered one goes back to defColor. Search runs every
 * frame. MouseNext runs only when the hovered index has changed, the ray is on target and no mouse
 * drag is under way.
 */
using UnityEngine;

public class Selector : MonoBehaviour {
    public GameObject target;
    public Color defColor;
    public Color mouseColor;
    private bool mouseOnObject;
    private int mousePos;
    private int lastMousePos;
	
	
// Use this for initialization
    void Start () {
	}
	
// Update is called once per frame
 void Update () {
  Search();
		if (lastMousePos != mousePos && mouseOnObject && !inputC.peleJuda) {
			MouseNext ();
		}
	}
	
	void MouseNext()
	{
		target.renderer.materials [lastMousePos].color = SpalvaSelected (lastMousePos);
		lastMousePos = mousePos;
		target.renderer.materials [lastMousePos].color = SpalvaMouse (lastMousePos);
	}
	
	Color SpalvaSelected (int valstybesNr)
	{
		return defColor;
	}
	
	Color SpalvaMouse (int valstybesNr)
	{
		return mouseColor;
	}
	
	
 void Search()
 {
		RaycastHit hit;
 if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
        // A hit on another object returns early, leaving mouseOnObject and mousePos unchanged.
        if (hit.transform.gameObject != target) return;
   mouseOnObject = true;
   Mesh mesh = GetMesh(target);
   if (mesh){
    // Takes the three vertex indices of the hit triangle and scans every submesh for the same
    // triple. The matching submesh index becomes mousePos, which MouseNext also uses as the
    // material index.
    int[] triangles = new int[]{ mesh.triangles[hit.triangleIndex*3], mesh.triangles[hit.triangleIndex*3+1], mesh.triangles[hit.triangleIndex*3+2]};
    for(int i = 0; i<mesh.subMeshCount;i++){
     int[] submeshTriangles = mesh.GetTriangles(i);
     for(int j = 0; j < submeshTriangles.Length; j+=3){
      if( submeshTriangles[j]==triangles[0] && submeshTriangles[j+1]==triangles[1] && submeshTriangles[j+2]==triangles[2]){
       mousePos = i;
      }}}}
  }
  else
	{
		mouseOnObject = false;
	}
}
 private static Mesh GetMesh(GameObject go) {
  if (go) {
   MeshFilter mf = go.GetComponent<MeshFilter>();
   if (mf) {
    Mesh mesh = mf.sharedMesh;
    if (!mesh) mesh = mf.mesh;
    if (mesh) return mesh;
   }
  }
  return null;
 }
}
