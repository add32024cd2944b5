/*
 * Highlights chosen material slots of this object while the pointer is over it, and loads a level
 * when it is clicked. selectIntesive is the lerp weight from each slot's starting color to
 * selectColor; hovering raises it and leaving lowers it. With animateOnStart set, the weight
 * pulses for animationTimes seconds instead. A click reported by inputC while the object is
 * hovered triggers the load.
 */
using UnityEngine;

[RequireComponent (typeof (MeshCollider))]

[RequireComponent(typeof(BoxCollider))]

public class SelectGo : MonoBehaviour {
    public int animationTimes = 2;
	public bool select = true;
	public bool newUi;
	public float changeColorSpeed = 1f;
	public int[] colorNumbers = new int[1];
	public Color selectColor = new Color(0.996f, 0.86f, 0.363f, 0f);
	public bool animateOnStart = false;
	public int[] startScena = new int[2];
	private float selectIntesive;
	private bool selected;
	public int zaidimoLygis;
	private Color[] defColor;
	private float startTime;

	// Use this for initialization
	void Start () {
		// ChangeColor lerps from defColor, so it is filled whether or not select is set.
		defColor = new Color[colorNumbers.Length];
            for (int i = 0; i<colorNumbers.Length; i++)
            {
                defColor[i] = renderer.materials[colorNumbers[i]].color;
            }
	}

	// Update is called once per frame
	void Update ()
    {
        // Stamped on the first Update rather than in Start, so the pulse length counts from the
        // first frame.
        if (startTime == 0)startTime = Time.time;
        // The weight moves at four times changeColorSpeed per second; with speed 1 a full fade
        // takes a quarter second.
        if (select && !animateOnStart && selected && selectIntesive < 1f)selectIntesive += Time.deltaTime * changeColorSpeed * 4f;
		if (select && !animateOnStart && !selected && selectIntesive > 0f)	selectIntesive -= Time.deltaTime * changeColorSpeed * 4f;
		if (animateOnStart) Animate();
		ChangeColor();
        if (inputC.click && selected) Cliked();
	}

	void ChangeColor()
	{
		for (int i = 0; i<colorNumbers.Length; i++)
		{
			renderer.materials[colorNumbers[i]].color = Color.Lerp(defColor[i],selectColor,selectIntesive);
		}
	}

	void Animate()
	{
		// With speed 1, PingPong takes the weight from 0 to 1 in half a second and back again.
		selectIntesive = Mathf.PingPong(Time.time * changeColorSpeed * 2f, 1f);
        if (Time.time > animationTimes + startTime) animateOnStart = false; 
	}
    
	void Cliked()
	{
		// A zaidimoLygis of zero or less disables loading; with newUi, loading goes through
		// UiLoader with startScena[1] and then startScena[0].
		if (zaidimoLygis > 0 && selected)
		{
			if (newUi) 
			{
                UiLoader.loadLevel(startScena[1], startScena[0]);
            }
            else Application.LoadLevel(zaidimoLygis);
		}
	}

    void OnMouseEnter() 
	{
	    // Hover is not picked up while inputC reports a mouse drag.
	    if (!selected && !inputC.peleJuda) selected = true;}

	void OnMouseExit() 
	{if (selected) selected = false;
	}
}
