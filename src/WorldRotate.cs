/*
 * Turns kamera to face a chosen entry of valstybesPosicija. Start builds those positions from the
 * label objects if none were set and aims at startId. When Id changes, or goTo is set,
 * UpdateTarget aims the helper target, disables kamerosJudintojas and starts Pasisukti, which
 * blends kamera toward target each frame and then hands control back with matching angles.
 */
using UnityEngine;

public class WorldRotate : MonoBehaviour {

    public bool pazymeti;
	public bool naujaVieta;
    public bool selector;
    public moverPos kamerosJudintojas;
	public bool search;

	public MapReader zemelapis;
	
	public int Id;
	   int lastId;

    public int startId = 113;

	public bool goTo = true;
	
	public Transform target;
	public Transform kamera;

    public LabelId label;
	
	public Vector3[] valstybesPosicija;
	
	float startTime;
	public float speed = 0.1f;

    public void Nuspalvinti()
    {
        zemelapis.inValstybe[0] = Id;
        zemelapis.UpdateMap();
    }
	
	// Use this for initialization
	void Start () 
	{
		if (valstybesPosicija.Length == 0)
			ConvertLabel ();

        StartPosition(startId);
        
	}
    
    void StartPosition(int Nr)
    {
        Id = startId ;
        // The camera is aimed at the mirrored point -p rather than the label position p itself.
        kamera.LookAt(-valstybesPosicija[Nr]);
        search = false;
        kamerosJudintojas.enabled = true;
        // Feeding the current yaw and pitch back as inputRot lets the mover carry on from where
        // the camera now points.
        kamerosJudintojas.inputRot = new Vector3(kamera.eulerAngles.y, kamera.eulerAngles.x, 0);
	}	

	
	// Update is called once per frame
	void Update () 
	{
		if (selector && !goTo) 
		{
			// With selector on and no goTo pending, the map selection drives Id.
			Id = zemelapis.selected;

			if(Id != lastId)
				naujaVieta = true;

		}



		// A goTo to the country already faced takes the same short turn, so goTo is cleared.
		if (Id != lastId || goTo && !search) 
		{
			UpdateTarget ();
		}

		
		
		if(search)
			Pasisukti ();
		
	
	}
	
	
	void UpdateTarget()
	{
		Debug.Log ("naujina new: " + Id + "old: " + lastId);
		
		target.LookAt (-valstybesPosicija [Id]);
		startTime = Time.time;
		
		if (pazymeti)
			Nuspalvinti();
		
		lastId = Id;

		Debug.Log ("atnaujina new: " + Id + "old: " + lastId);
        kamerosJudintojas.enabled = false;

		search = true;
	}
	
	void Pasisukti()
	{
		
		// The blend factor grows with elapsed time, and the turn ends once it passes 0.1, which
		// takes one second at the default speed 0.1; since each frame lerps from the already moved
		// rotation, most of the gap is closed by then.
		kamera.rotation = Quaternion.Lerp(kamera.rotation, target.rotation, ((Time.time - startTime) * speed));
		
		if (((Time.time - startTime) * speed) > 0.1f) 
        {

            search =false;

            kamerosJudintojas.enabled = true;




            // Euler x comes back in 0 to 360, so pitches above 90 become negative, e.g. 350
            // becomes -10.
            float x = kamera.eulerAngles.x >90? kamera.eulerAngles.x-360:kamera.eulerAngles.x;

            kamerosJudintojas.inputRot = new Vector3( kamera.eulerAngles.y,x , 0);

			// After a goTo, lastId takes the map selection so the next Update starts no second
			// turn for it.
			if(goTo)
				lastId = zemelapis.selected;


			goTo = false;
			naujaVieta = false;

		}
		
		
	}
	
	
	void ConvertLabel()
	{
		
		// Positions are read in label order, so index a here matches label.label[a].
		valstybesPosicija = new Vector3[label.label.Length];
		
		for (int a = 0; a < label.label.Length; a++) 
		{
			
			valstybesPosicija [a] = label.label[a].transform.position;
		}
	}
}
