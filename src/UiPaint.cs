/*
 * Places a chain of clones on the popierius object with the mouse. Search raycasts each frame and
 * keeps the hit point; a left press starts a stroke and drops a clone, and while held a new one is
 * dropped once the cursor is farther than distance from the last. Each clone copies the previous
 * one and faces it, and the newest can be scaled with space and the wheel or turned with q, w, e
 * and the wheel.
 */
using UnityEngine;

public class UiPaint : MonoBehaviour {

	public GameObject popierius;

	public GameObject listObject;

	public GameObject prefab;

	public float distance =0.15f;

	public Vector3 corect;

	bool paint;

	GameObject target;
	GameObject lastTarget;
	Vector3 mousePosition;
	bool hitObj;
	int nr;

	float wheel;

	void Update () 
	{
		wheel = Input.GetAxis ("Mouse ScrollWheel");

		// Holding r changes the spacing by the raw wheel delta, with no lower limit.
		if (Input.GetKey ("r"))
			distance += wheel;


		Search ();

		if (Input.GetMouseButtonUp (0)) 
			paint = false;

		// Painting waits for the ray to hit popierius, but letting go anywhere ends it; a ray that
		// hits nothing keeps the last result.
		if (!hitObj)
			return;

		if(Input.GetMouseButtonDown(0))
		{
			paint =true;
			SukurtiObjekta();
		}


		if (! target )
			return;

		Padididinti ();

		Pasukti ();



		// A right click outside a stroke moves the newest clone to the cursor instead of adding
		// one.
		if (Input.GetMouseButtonDown (1) && !paint) 
			UpdatePos (mousePosition);

		if (distance < Vector3.Distance(mousePosition,target.transform.position) && paint)
			SukurtiObjekta ();

	}

	void Padididinti()
	{
		//padidininam
		if(! Input.GetKey ("space") )
			return;
		
		// The wheel delta is halved and added to all three axes, e.g. a delta of 0.1 adds 0.05 to
		// each.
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
		
		// The wheel delta becomes degrees times 100 and turns only the axes whose keys are held; q
		// and e together turn around x and z at once.
		wheel = Input.GetAxis ("Mouse ScrollWheel")*100;
		target.transform.localEulerAngles += new Vector3(wheel*kryptis.x ,wheel*kryptis.y ,wheel*kryptis.z);
	}
	void SukurtiObjekta()
	{
		nr ++;

		// The previous clone becomes the one the new clone faces; for the first clone popierius is
		// used.
		lastTarget = target;

		if (!lastTarget)
			lastTarget = popierius;

		// Copying the current clone carries its scale over; the prefab is used only while no clone
		// exists yet.
		GameObject klonas = target;

		if (!klonas)
			klonas = prefab;


		target = Instantiate(klonas, Vector3.zero, Quaternion.identity) as GameObject;
		target.name = "klonas:" +nr;

		target.transform.localEulerAngles += new Vector3 (0, 270, 0);
	
		UpdatePos (mousePosition);
			
		// The parent is set after placement, and Unity keeps the world position when reparenting,
		// so the clone stays on the hit point.
		if (listObject) 
			target.transform.parent = listObject.transform;

	
		target.transform.LookAt (lastTarget.transform.position);

		target.transform.localEulerAngles += corect;

		// When the previous clone lies to the right, the new one is rolled 180 degrees about z,
		// which flips clones on strokes drawn right to left.
		if (lastTarget.transform.position.x > target.transform.position.x)
			target.transform.localEulerAngles += new Vector3 (0, 0, 180);
		
	}
	
	
	void UpdatePos(Vector3 pozicija)
	{
		target.transform.localPosition = pozicija;
	}
	
	
	void Search()
	{

		RaycastHit hit;
		
		
		Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition);
		
		if(  Physics.Raycast (ray, out hit) ) 
		{
			// Only hits on popierius update the point; hitting another collider clears hitObj, and
			// hitting nothing changes neither.
			if( hit.transform.gameObject == popierius  )
			{

				mousePosition = hit.point;
				
				hitObj = true;
				
			}else hitObj = false;
		}
	}
}
