/*
 * Numbers the submeshes of several scene objects one after another and maps between that number
 * and an (object index, local index) pair. Awake copies the inspector array into static fields,
 * storing each object's material count and their sum, so other scripts must read these statics
 * only after it has run. SearchNr raycasts from the mouse and returns the number of the listed
 * object's submesh under the cursor.
 */
using UnityEngine;

public class MeshId : MonoBehaviour {
	public int visoValstybiu=0;
	public static int valstybiuSkaicius=0;
	public GameObject[] target;
	public static GameObject[] objektai;
	public static int[] targetNumbers;

	// Use this for initialization
	void  Awake ()
	{
		objektai=target;
		targetNumbers=new int[target.Length];
		for(int i=0; i<target.Length; i++ ){
			// Each object's share of the numbering is its renderer's material count.
			targetNumbers[i]=target[i].renderer.materials.Length;
			visoValstybiu+=targetNumbers[i];
			Debug.Log("map: "+ i+ "valstybiu kiekis"+ targetNumbers[i]);
		}
		valstybiuSkaicius=visoValstybiu;
	}
	void  Start (){}
	// Update is called once per frame
	void  Update (){

		}


	//padaro submeshus vienu sveiku kad butu vienetai
	public static int[] NrToObject(int nr){
		// Subtracts object counts until nr fits inside one, then the flag stops any further
		// subtraction; with counts {3,5}, nr 4 gives {1,1}.
		int[] rezultatas=new int[]{0, 0};
		int objektoNr=0;
		bool objektoNuskaitymas=true;
		for(int j=0; j<objektai.Length; j++){
			if(nr>targetNumbers[j]-1 && objektoNuskaitymas){
				nr-=targetNumbers[j];
				objektoNr++;
			}
			else{
				objektoNuskaitymas=false;
			}
		}
		rezultatas[0]=objektoNr;
		rezultatas[1]=nr;
		return rezultatas;
		}

	/// <summary>
	/// Adds the counts of all earlier objects, so (1,1) with counts {3,5} gives 4.
	/// </summary>
	public static int ObjectToNr(int objectoNumeris, int numeris){
		int valstybesNr=numeris;
		for(int i=0; i<objectoNumeris; i++){
			valstybesNr+=targetNumbers[i];
		}		
		return valstybesNr;
	}

	public static GameObject NrToGameObject(int nr){
		return objektai[NrToObject(nr)[0]];
	}

	//Suranda valstybe ant mesho
	public static int[] SearchNr(){
		// Stays {-1,0} unless a listed object is hit; a match stores its number and 1.
		int[] rezultatas=new int[]{-1, 0};
		
		int objectoNumeris=0;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit rayhit;
		if (Physics.Raycast(ray, out rayhit))
		{ 
			bool visi=false;
			for (int i = 0; i <objektai.Length; i++){
				if(rayhit.transform.gameObject == objektai[i]){
					objectoNumeris=i;
					visi=true;
				}
			}
			if(visi){
			Mesh localMesh = GetMesh( objektai[objectoNumeris] );
			if( localMesh )
			{
				int[] hitTri = new int[3];
				// The hit triangle's vertex indices are matched against each submesh's index list
				// to find the submesh that owns it.
				hitTri[0]= localMesh.triangles[rayhit.triangleIndex*3];
				hitTri[1]= localMesh.triangles[rayhit.triangleIndex*3+1];
				hitTri[2]= localMesh.triangles[rayhit.triangleIndex*3+2];
				for( int subMeshIndex = 0 ; subMeshIndex < localMesh.subMeshCount ; ++subMeshIndex )
				{
					int[] tris=localMesh.GetTriangles( subMeshIndex );
					for(int i=0; i<tris.Length; i+=3){
						if(tris[i]==hitTri[0] && tris[i+1]==hitTri[1] &&tris[i+2]==hitTri[2])//jeigu sub meshe randu reikiama trikampi
						{
							rezultatas[0]=ObjectToNr(objectoNumeris, subMeshIndex);
							rezultatas[1]=1;
						}
					}
				}
			}
			}
		}
		return rezultatas;
	}


	static Mesh GetMesh( GameObject go )
	{
		if( go )
		{
			MeshFilter mf = go.GetComponent<MeshFilter>();
			if( mf )
			{
				// Falls back to mesh when sharedMesh is missing; returns null if the object,
				// filter or mesh is absent.
				Mesh mesh = mf.sharedMesh;
				if( !mesh )
				{
					mesh = mf.mesh;
				}
				if( mesh )
				{
					return mesh;
				}
			}
		}
		return null;
	}
}
