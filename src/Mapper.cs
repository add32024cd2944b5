/*
 * Drives a menu animator and three text labels from static fields. When updaterText is raised,
 * Update calls MapUpdate: if On is set, the menu opens at once; otherwise a timer starts and the
 * menu closes after waitTime seconds. Awake copies inspector values into the static colors,
 * colorDef and mapNumber. Every frame the static strings are written into their Text components.
 * Button clicks store the chosen action in the static veikti and pass it to the animators as the
 * integer parameter named by veiksmoPavadinimas.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mapper : MonoBehaviour {
	public float waitTime = 2f;
	public string veiksmoPavadinimas = "Veiksmas";
    public static int veikti = 0;
    private int veiktiOld;
    public static int mapNumber = 0;
    public int zemelapiuSkaicius = 0;
    public static Color[] colors;
    public Color[] spalvos;

    public static Color colorDef;
    public Color spalva;
    public static bool On = false;
	public static bool updaterText = false;
	public GameObject meniu;
	public GameObject meniuButton;
	private float startTime;
	private bool OffTimer = false;
	private bool textSwitch = false;
	private Animator meniuAnimator;
    private Animator meniuButAnimator;
    // valstybės aprašymas
    public GameObject valstybesTekstas;
	private Text valstybe;
    public static string valstybesPavadinimas;
    public GameObject aprasymoTekstas;
    private Text aprasymas;
    public static string valstybesAprasymas;
    public GameObject aprasymoTekstas2;
    private Text aprasymas2;
    public static string valstybesAprasymas2;

    public bool[] anim;
	public string[] boolName;
	private Animator animator;

    void Awake()
    {
        veikti = 0;
        mapNumber = zemelapiuSkaicius;
        colors = spalvos;
        colorDef = spalva;
    }

    void Start()
	{
		if (valstybesTekstas) valstybe = valstybesTekstas.GetComponent<Text> ();
        if (aprasymoTekstas) aprasymas = aprasymoTekstas.GetComponent<Text>();
        if (aprasymoTekstas2) aprasymas2 = aprasymoTekstas2.GetComponent<Text>();

        if (meniu) meniuAnimator = meniu.GetComponent<Animator>();
        if (meniuButton) meniuButAnimator = meniuButton.GetComponent<Animator>();
       
		animator = GetComponent<Animator>();
            veikti = 0;
    }


	void updateMeniu()
	{
		// The menu closes only once waitTime seconds have passed since MeniuOff stamped startTime;
		// for example, waitTime 2 and a stamp at 10.0 close it on the first frame after 12.0.
		if (Time.time - startTime > waitTime) 
		{
			OffTimer = false;
			textSwitch = false;

			meniuAnimator.SetBool ("OffOn", textSwitch);
		}
	}

	void MeniuOn()
	{
		OffTimer = false;
		textSwitch = true;

		if (meniu) meniuAnimator.SetBool ("OffOn", textSwitch);
		if (meniu) meniuAnimator.SetInteger (veiksmoPavadinimas, veikti);
	}

	void MeniuOff()
	{
		startTime = Time.time;
		OffTimer = true;
	}

	void MapUpdate()
	{
		// The flag is cleared first, so each request is handled once.
		updaterText = false;
		if (On) {
			MeniuOn ();
		}
		if (!On) {
			MeniuOff ();
		}
	}

	void Update()
	{
        if (veikti != veiktiOld)
        {
            veiktiOld = veikti;
        }
		if (updaterText) MapUpdate ();
		if (meniu && OffTimer) updateMeniu ();

        ZemelapioTekstas();
    }

    void ZemelapioTekstas()
    {
        // Each label is written only if its object was assigned, matching the guarded GetComponent
        // calls in Start.
        if (valstybesTekstas) valstybe.text = valstybesPavadinimas;
        if (aprasymoTekstas) aprasymas.text = valstybesAprasymas;
        if (aprasymoTekstas2) aprasymas2.text = valstybesAprasymas2;
        
    }

	public void ButtonPaspausta(int veiksmas)
	{
		veikti = veiksmas;
		animator.SetInteger(veiksmoPavadinimas, veikti);

		if (meniuButton) meniuButAnimator.SetInteger(veiksmoPavadinimas, veikti);
    }

    public void LoadLevel(int lygis)
    {
        Application.LoadLevel(lygis);
    }
}
