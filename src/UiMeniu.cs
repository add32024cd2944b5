/*
 * Shop menu view that polls static state in UiControl and UiKrepselis each frame and redraws only
 * what changed. The static meniuNr, preke and prekiuNr hold the last shown menu, item and cart
 * count, and Update compares them with the live values to pick UpdateMeniu, UpdateItem or
 * UpdateKrepselis. Item image and texts come from the visosPrekes arrays, indexed by the selected
 * item.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiMeniu : MonoBehaviour 
{

	public bool test;

	public int prekesTestas;
	public int meniuTestas;
	public bool offOnTest;

	private bool offOnOld;

	public GameObject meniu;

	public GameObject krepselis;

	public Text krepselisPrekes;
	public Text krepselisPinigai;

	private bool krepselInput;

    private Animator meniuAnimator;

    public UiButton meniuText;

    public GameObject prefab;

	public Image prekesPaveikslelis;

	public Text prekesPavadinimas;

	public Text prekesAprasymas;

	public Text prekesKaina;

	public static int meniuNr;
	public static int preke;

	public static int prekiuNr;


	

	void Awake()
	{
		// Awake passes the prefab to the menu button before Start calls UpdateMeniu, so UpdateUI
		// can already use it.
		if(prefab)
			meniuText.prefab = prefab;
	
		if(meniu)
		meniuAnimator = meniu.GetComponent<Animator>();
	}
	
	// Use this for initialization
	void Start () 
	{

        UpdateMeniu();
		UpdateKrepselis();
	
	}

    public void PirktiPreke()
    {
       
		UiKrepselis.AddItem ();
		UpdateKrepselis ();
    }
	
	void Test()
	{
		// A zero meniuTestas leaves the loaded level untouched; the selection is pushed every
		// frame while test is on.
		if(meniuTestas != 0)
			UiControl.loadLevel[0] = meniuTestas;

		UiControl.UpdateSelected(prekesTestas);


		// offOnOld makes the toggle act only when the inspector value changes, so meniuOn can
		// still be set elsewhere in between.
		if(offOnOld != offOnTest)
		{
			UiControl.meniuOn = offOnTest;
			offOnOld = offOnTest;
		}
	}
	

	public void KrepselisLevel() 
	{
		UiLoader.loadLevel(1, 0);
	}

	void UpdateKrepselis()
	{
		prekiuNr = UiKrepselis.prekes.Count;

		// Each cart update flips krepselInput, so the OffOn animator bool toggles on every change
		// in item count, up or down.
		krepselInput = !krepselInput;

		if( krepselis) 
			krepselis.GetComponent<Animator>().SetBool("OffOn", krepselInput); 

		
		if(krepselisPrekes)
			krepselisPrekes.text = UiKrepselis.prekes.Count.ToString();

		if (krepselisPinigai)
			krepselisPinigai.text = UiKrepselis.money.ToString()+ "€";

	}
	// Update is called once per frame
	void Update () 
	{

		if (test)
			Test ();
		

		// Only the count is compared, so swapping one item for another leaves the cart display as
		// it is.
		if (prekiuNr != UiKrepselis.prekes.Count)
			UpdateKrepselis ();

		if (meniuNr != UiControl.loadLevel[0])
			UpdateMeniu ();

		if (preke != UiControl.itemSelected)
        {
            // Menus flagged IndvidualusMeniu are rebuilt on a new selection; other menus refresh
            // only the item fields.
            if (UiControl.levelList[UiControl.loadLevel[0]].IndvidualusMeniu)
                UpdateMeniu();

            else
                UpdateItem();
        }

        if (meniuAnimator) meniuAnimator.SetBool("OffOn", UiControl.meniuOn);

	}

   

    /// <summary>
    /// The menu object is shown only for a level above 0 while meniu2 is below 1.
    /// </summary>
    void OffOnMeniu()
    {
        if (UiControl.loadLevel[0] > 0 && UiControl.meniu2 < 1)
            meniu.SetActive(true);
        else
            meniu.SetActive(false);
    }
    void UpdateMeniu()
    {
        meniuNr = UiControl.loadLevel[0];


        if(meniuText)
        meniuText.UpdateUI(meniuNr);

        UpdateItem();
    }

	void UpdateItem()
	{
        // On level 0 this returns before storing preke, so Update keeps calling it each frame
        // while the selection differs.
        if(UiControl.loadLevel[0] == 0)
            return;

        preke = UiControl.itemSelected;


		// A field is written only when its UI element exists and the array has an entry at preke,
		// e.g. with 3 images a selection of 3 keeps the old sprite.
		if(prekesPaveikslelis)
		if(visosPrekes.itemsImage.Length > preke)
			prekesPaveikslelis.sprite = visosPrekes.itemsImage[preke];


		if(prekesPavadinimas)
			if(visosPrekes.itemsPavadinimas.Length > preke)
			prekesPavadinimas.text = visosPrekes.itemsPavadinimas[preke];

		
		if(prekesAprasymas)
			if(visosPrekes.itemsAprasymas.Length > preke)
			prekesAprasymas.text = visosPrekes.itemsAprasymas[preke];

		
		if(prekesKaina)
			if(visosPrekes.itemsKaina.Length > preke)
			prekesKaina.text = visosPrekes.itemsKaina[preke] + "€";



	}


   

}
