/*
 * Places, moves and resizes label objects, one per submesh number from MeshId, driven by public
 * flags checked each frame. Generate clones kubas at each submesh's approximate centre under the
 * laikytojas holder; edit mode moves the selected label to a clicked point and scales it with the
 * right and middle buttons; placeObject does the same for judinamasObjektas; swap rebuilds every
 * label as a fresh clone under a new holder. Labels are indexed by MeshId.ObjectToNr, and objektai
 * is taken from MeshId in Start, after MeshId's Awake has filled it.
 */
using UnityEngine;

public class MeshLocator : MonoBehaviour {
	public bool generate=false;
	public bool edit=false;
	public bool placeObject=false;
	public bool swap=false;
	public GameObject judinamasObjektas;

	public GameObject kubas;
	private GameObject[] label;
	public GameObject laikytojasPrefab;
	public Transform laikytojas;
	private GameObject[] objektai;
	public static int[] targetNumbers;
	public int selected=0;

	void Awake(){
		// With an existing holder its label array is reused; otherwise a new holder is cloned and
		// label stays unset until Generate fills it.
		if(laikytojas){
			label=laikytojas.GetComponent<LabelId>().label;
		}
		else{
			GameObject clone = Instantiate(laikytojasPrefab, transform.position,transform.rotation) as GameObject;
			laikytojas=clone.transform;
		}
	}
	void  Start (){
		objektai=MeshId.objektai;

	}
	// Update is called once per frame
	void  Update ()
	{
		// generate and swap act once, since their methods clear the flag; edit is ignored while
		// placeObject is set.
		if(generate){
			Generate();
		}
		if(edit && !placeObject){
			Edit();
		}
		if(placeObject && judinamasObjektas){
			PlaceObject();
		}	
		if(swap && laikytojas){
			Swap();
		}
	}

	void Swap(){
		GameObject clone = Instantiate(laikytojasPrefab, transform.position,transform.rotation) as GameObject;
		Transform tempLaikytojas=clone.transform;
		// Each new clone copies the old label's position, rotation and scale and replaces it in
		// label, then the new holder receives the array.
		for(int i=0; i<MeshId.valstybiuSkaicius; i++){
			GameObject tempKubas = Instantiate(kubas, label[i].transform.position, label[i].transform.localRotation) as GameObject;
			tempKubas.transform.localScale=label[i].transform.localScale;
			tempKubas.transform.parent=tempLaikytojas;
			label[i]=tempKubas;
		}
		laikytojas=tempLaikytojas;
		laikytojas.GetComponent<LabelId>().label=label;
		swap=false;
	}

	void PlaceObject(){
		// Clears edit so clicks move judinamasObjektas rather than a label.
		edit=false;
		if (inputC.click) {
			Search();		
		}
		if(Input.GetMouseButtonDown(1)){
			// Uniform rescale by 0.1 based on the x scale: button 1 shrinks, button 2 grows.
			float dydis=judinamasObjektas.transform.localScale.x;
			dydis-=0.1f;
			Vector3 resize=new Vector3(dydis, dydis, dydis);
			judinamasObjektas.transform.localScale=resize;
			Debug.Log( "Pressed right click." );
		}
		if(Input.GetMouseButtonDown(2)){
			float dydis=judinamasObjektas.transform.localScale.x;
			dydis+=0.1f;
			Vector3 resize=new Vector3(dydis, dydis, dydis);
			judinamasObjektas.transform.localScale=resize;
			Debug.Log( "Pressed right click.");
		}
	}

	void Generate(){
		DrawAll();
		if(laikytojas){
			laikytojas.GetComponent<LabelId>().label=label;
		}
		generate=false;
	}

	void Edit(){
		if (inputC.click) {
			Search();		
		}
		if(Input.GetMouseButtonDown(1)){
			float dydis=label[selected].transform.localScale.x;
			dydis-=0.1f;
			Vector3 resize=new Vector3(dydis, dydis, dydis);
			label[selected].transform.localScale=resize;
			Debug.Log( "Pressed right click." );
		}
		if(Input.GetMouseButtonDown(2)){
			float dydis=label[selected].transform.localScale.x;
			dydis+=0.1f;
			Vector3 resize=new Vector3(dydis, dydis, dydis);
			label[selected].transform.localScale=resize;
			Debug.Log( "Pressed right click.");
		}
	}


	void DrawAll(){
		// Every running number gets a slot, and each object's submeshes fill the slots given by
		// ObjectToNr.
		label=new GameObject[MeshId.valstybiuSkaicius];
		for (int i=0; i<objektai.Length; i++){
			Mesh localMesh = GetMesh(objektai[i] );
			for( int j = 0 ; j <  localMesh.subMeshCount ; j++){
				//padarom kubus uzrasymui
				label[MeshId.ObjectToNr(i, j)]=Centras(j,i);
			}
		}
	}
	void UpdatePos(Vector3 pozicija) {
		if(placeObject){
			judinamasObjektas.transform.localPosition=pozicija;
			// LookRotation of the negated position points the forward axis toward the origin.
			judinamasObjektas.transform.rotation=Quaternion.LookRotation(-pozicija); //orientuojam i tasko vidu
		}
		else{
			label[selected].transform.localPosition=pozicija;
			label[selected].transform.rotation=Quaternion.LookRotation(-pozicija); //orientuojam i tasko vidu
		}
	}
	GameObject Centras(int submesh, int o){
		Mesh localMesh = GetMesh(objektai[o] );
		
		int[] tris=localMesh.GetTriangles( submesh );
		// Samples every sixth index; above 60 indices the step becomes a fifteenth of the length,
		// so 300 indices step by 20 for 15 samples.
		int zingsnis=6;
		if(tris.Length>60){//dideliam trikampiu kiekiui skaiciuojam ne visu tasku vidurki, bet tik dali taskelei sumazinti lagus
			zingsnis=tris.Length/15;
		}
		Vector3 suradimas=Vector3.zero;
		Vector3 min= localMesh.vertices[tris[0]];
		Vector3 max= localMesh.vertices[tris[0]];

		// The label radius is the first vertex's distance from the origin; the bounding-box
		// midpoint is later pushed along its own direction onto that radius.
		float zemes_spindys=Vector3.Distance(min, Vector3.zero);//pagal pirma taska atstumas iki sferos nuliu
		for(int ts=0; ts<tris.Length; ts+=zingsnis){
			Vector3 temp=localMesh.vertices[tris[ts]];
			min=Vector3.Min(temp, min);//paskaiciuojam minima ir maxima skirtą aplink trikampi
			max=Vector3.Max(temp, max);
		}
		suradimas=Vector3.Lerp(min, max, 0.5f);//randam vidurki min ir max skirtumo ir pridedam ji prie trikampio pozicijos, kad esant tolimam meshui nuo objekto, kubai nesimestu
		suradimas=(suradimas-Vector3.zero).normalized*zemes_spindys + Vector3.zero;
		//randam min ir max atstuma tarpusavyje - naudosim kubu isplestumui paskaiciuoti
		float dydis=Vector3.Distance(min, max);
		GameObject uzrasymui = Instantiate(kubas, suradimas, Quaternion.LookRotation(-suradimas)) as GameObject;
		//skaiciuojam kubu isplestuma
		dydis/=4;
		// With dydis already a quarter of the box diagonal, values above 1 grow only a fifth as
		// fast and the floor is 0.2: a diagonal of 14 gives 1.5, one of 0.4 gives 0.2.
		if(dydis>1){
			dydis=1+(dydis-1)/5;
		}
		if(dydis<0.2f){
			dydis=0.2f;
		}
		uzrasymui.transform.localScale=new Vector3(dydis, dydis, dydis);
		uzrasymui.transform.parent=laikytojas;
		return uzrasymui; //grazinam kubo transforma
	}

	void Search(){
		//susirandam ant kokio mesho spaudziam
		int objectoNumeris=0;
		GameObject objectoGameObject = objektai[objectoNumeris];
		// Same hit test as MeshId.SearchNr, but a match selects that label number and moves the
		// target to the exact hit point.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit rayhit;
		if (Physics.Raycast(ray, out rayhit))
		{ 
			bool visi=false;
			for (int i = 0; i <objektai.Length; i++){
				if(rayhit.transform.gameObject == objektai[i]){
					objectoNumeris=i;
					visi=true;
					objectoGameObject= objektai[objectoNumeris];
				}
			}
			if(visi){
			Mesh localMesh = GetMesh( objectoGameObject );
			if( localMesh )
			{
				int[] hitTri = new int[3];
				hitTri[0]= localMesh.triangles[rayhit.triangleIndex*3];
				hitTri[1]= localMesh.triangles[rayhit.triangleIndex*3+1];
				hitTri[2]= localMesh.triangles[rayhit.triangleIndex*3+2];
				for( int subMeshIndex = 0 ; subMeshIndex < localMesh.subMeshCount ; subMeshIndex++ )
				{
					int[] tris=localMesh.GetTriangles( subMeshIndex );
					for(int i=0; i<tris.Length; i+=3){
						if(tris[i]==hitTri[0] && tris[i+1]==hitTri[1] &&tris[i+2]==hitTri[2])//jeigu sub meshe randu reikiama trikampi
						{							

							selected=MeshId.ObjectToNr(objectoNumeris, subMeshIndex);

							Vector3 labelPos=rayhit.point;

							UpdatePos(labelPos);
							Debug.Log("pozicija: - "+labelPos+" viso trikampiu: "+tris.Length);
								
						}
					}
				}
			}
			}
		}
	}


	static Mesh GetMesh( GameObject go ){
		if( go )
		{
			MeshFilter mf = go.GetComponent<MeshFilter>();
			if( mf )
			{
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
