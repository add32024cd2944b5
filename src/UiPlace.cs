/*
 * Places the children of listObject onto the apskritimas collider by clicking. Start fills
 * placeList with the children, makes child nr the target and can give their UiBodyElements to a
 * selector. A click raycasts to apskritimas and moves the target there, turned from the direction
 * toward the world origin unless flat is set. A right click first moves on to the next child, or
 * with clone spawns a copy that becomes the target.
 */
using UnityEngine;

public class UiPlace : MonoBehaviour {

	public bool clone;

	public bool lookAt;

	public GameObject listObject;
	public GameObject target;

	public int nr;
	public bool flat;

	public float wheel;

	public GameObject[] placeList;

	GameObject[] tempList;

	public GameObject apskritimas;

	public UiSelector uiselector;

	void GetList (GameObject objektas) 
	{

		// Without listObject, placeList stays as set in the inspector.
		if (!objektas)
			return;

		int kiekis = objektas.transform.childCount;

		placeList = new GameObject[kiekis];


		for (int a = 0; a < kiekis; a++)
			placeList [a] = objektas.transform.GetChild (a).gameObject;

	}

	// Use this for initialization
	void Start () 
	{
		GetList (listObject);

		// nr must index an existing child, e.g. 5 children allow 0 to 4.
		if(placeList.Length ==0)
			return;

		target = placeList [nr];

		if(uiselector)
			UiSelectorUpdate();

	}

	void UiSelectorUpdate()
	{
		uiselector.bodyObjects = new UiBodyElements[placeList.Length];

		for (int a = 0; a < placeList.Length; a++)
			uiselector.bodyObjects[a] = placeList[a].GetComponent<UiBodyElements>();

	}
	
	// Update is called once per frame
	void Update () 
	{

		if(placeList.Length ==0)
			return;

		Padididinti ();

		if(flat)
		Pasukti ();

		// A click reported by inputC moves the current target to the pointer.
		if (inputC.click)
			Search ();

		// A right click picks the next object and places it at the pointer in the same frame.
		if(Input.GetMouseButtonDown(1))
		{
			Next();
			Search ();
		}
		
	}

	void Padididinti()
	{
		//padidininam
		if(! Input.GetKey ("space") )
			return;
		
		wheel = Input.GetAxis ("Mouse ScrollWheel")/2;
		target.transform.localScale += new Vector3(wheel,wheel,wheel);
	}

	void Pasukti()
	{
		Vector3 kryptis = Vector3.zero;

		if(Input.GetKey("q"))
			kryptis += new Vector3(1,0,0);
		
		if(Input.GetKey("w"))
			kryptis += new Vector3(0,1,0);
		
		if(Input.GetKey("e"))
			kryptis += new Vector3(0,0,1);
		
		wheel = Input.GetAxis ("Mouse ScrollWheel")*100;
		target.transform.localEulerAngles += new Vector3(wheel*kryptis.x ,wheel*kryptis.y ,wheel*kryptis.z);
	}
	
	void Next()
	{
		if(clone)
		{
			nr++;
			// klonas keeps the previous object so the copy can face it; the copy starts at that
			// object's pose and then jumps to the pointer through Search.
			GameObject klonas = target;

			target = Instantiate(target, target.transform.position, target.transform.rotation) as GameObject;
			target.name = "klonas:" +nr;

			if (listObject) 
				target.transform.parent = listObject.transform;

			Search ();

			if (lookAt) 
			{
				target.transform.LookAt (klonas.transform.position);

				if (klonas.transform.position.x > target.transform.position.x)
					target.transform.localEulerAngles += new Vector3 (0, 0, 180);
			}

			
			
		}else 
		{
			nr++;
			// Without cloning, nr wraps around, e.g. with 4 children nr 3 goes back to 0; in clone
			// mode it only grows and feeds the name.
			nr = nr % placeList.Length;
			target = placeList[nr]; 
		}
	}
	
	
	void UpdatePos(Vector3 pozicija)
	{
		target.transform.localPosition = pozicija;
		//skaiciuojam pasukima

		if (flat) 
			return;


		// The forward axis points from the hit point toward the world origin, e.g. a hit at
		// (0,0,5) looks along -z, and a fixed 90 and 270 degree turn is then applied on top.
		Quaternion pasukimasToCenter = Quaternion.LookRotation (-pozicija);
		pasukimasToCenter *= Quaternion.Euler(0,90,270);

		target.transform.rotation = pasukimasToCenter;
	}


	void Search()
	{
		RaycastHit hit;

		Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition);
		
		if(  Physics.Raycast (ray, out hit) ) 
        {
			// Hits on any other collider leave the target where it is.
			if( hit.transform.gameObject == apskritimas  )
			{
				Vector3 pozicija = hit.point;
				
				UpdatePos ( hit.point);

				Debug.Log("pozicija: - "+ pozicija);


			}
		}
	}
}
