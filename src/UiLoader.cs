/*
 * A persistent UI controller that survives scene loads. The first instance registers its load
 * screen and level label in UiControl, and later copies destroy themselves. load starts a scene
 * change and sets loading. Update then polls until the loaded level matches UiControl.loadLevel[6]
 * and calls LevelLoaded, which hides the load screen and refreshes the menus. Next and Prev step
 * through UiControl.levelList, wrapping at the ends. Update also handles Tab, F1, F2 or
 * KeypadPlus, and, outside the editor, Escape or Backspace.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiLoader : MonoBehaviour {
	public Text pazymetaPreke;
	public bool debug;
	public GameObject end;
	public bool meniuShow = true;
	private bool meniuShowState;

	public GameObject[] controlButton;
	public GameObject[] infoBarText;
	public GameObject infoTekstas;
	private bool infoBar;
	private bool infoShow;
	public GameObject loadScrean;

	public GameObject desktopMeniu;
	public GameObject mobileMeniu;
	public static GameObject defMeniu;
	public Text levelInfo;
	public static bool setup;
	public static bool loading;

	public float laukimoLaikas = 0.5f;
	private static float time;

	public static float waitTime;
	

	void LevelLoaded(){
		if (pazymetaPreke) {
			pazymetaPreke.text = UiControl.selected+string.Empty;
		}
		Debug.Log ("užkrautas lygis"+Application.loadedLevel);
		
		// waitTime is a deadline in Time.time seconds; with laukimoLaikas 0.5 at Time.time 10 it
		// is 10.5.
		waitTime = Time.time + laukimoLaikas;
		
		if(UiControl.loadScrean){
			UiControl.loadScrean.SetActive(false);
		}
		
		if(UiControl.levelInfo){
			UiControl.levelInfo.text = UiControl.sceneId;
		}
		
		updateTime ();
		
		
		UdateMeniu ();		
		loading = false;
	
	}

	
	

	/// <summary>
	/// Static so any component can start a scene change. loading stays true until LevelLoading sees
	/// the target level, and while it is true Update skips InfoBarSetup.
	/// </summary>
	public static void load(int level){
		 OffOnMeniu ();
		console.print = "teksto nėra";
		loading = true;
		if(UiControl.loadScrean){
			UiControl.loadScrean.SetActive(true);
		}
		Application.LoadLevel (level);
		UiControl.textButon = false;
		UiControl.scrollbar = false;
		
	}
	
	

	/// <summary>
	/// Copies end's world x and y into UiControl.atstumas every frame.
	/// </summary>
	void ApskaiciuotiMeniuAtstuma(){
		float x = end.transform.position.x;
		float y = end.transform.position.y;
		UiControl.atstumas = new Vector2( x, y );
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Tab)) {
			UiControl.editOn = !UiControl.editOn;
		}
		
		if (Input.GetKeyDown (KeyCode.KeypadPlus) ||Input.GetKeyDown (KeyCode.F2)) {
			UiKrepselis.AddAllItem();
		}

		if (Input.GetKeyDown (KeyCode.F1) && !UiControl.fin) {
			InfoText();
		}
		if (end) {
			ApskaiciuotiMeniuAtstuma();
		}

		// The check is polled each frame until Application.loadedLevel equals
		// UiControl.loadLevel[6].
		if (loading) {
			LevelLoading ();
		}

		if(meniuShowState != UiControl.meniuShow){
			ShowHideMeniu();
		}

		if (infoBar != UiControl.textButon && !loading) {
			InfoBarSetup();		
		}


		// Back keys are handled only in builds; at the root menu (loadLevel[0] and [1] both 0)
		// they quit instead of going back.
		if (Application.isEditor) {
			return;
		} else {

			if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Backspace)) {
				if (UiControl.loadLevel [0] == 0 && UiControl.loadLevel [1] == 0) {
					Application.Quit ();
				} else {
					BackButon ();
				}
			}
		}
	}

	void UdateMeniu(){
		UpdateKnopkes ();
		InfoBarSetup ();
		OffOnMeniu();
		ShowHideMeniu ();
	}

	void InfoBarSetup(){
		infoBar = UiControl.textButon;

		for (int i = 0; i < infoBarText.Length; i++) {
			if(infoBarText[i]){
				infoBarText[i].SetActive(UiControl.textButon);
			}
			
		}	
	}

	void UpdateKnopkes(){
		if (UiControl.loadLevel [0] == 0 && UiControl.loadLevel [1] == 0 && controlButton.Length>1) {
			controlButton[0].SetActive(true);
			controlButton[1].SetActive(false);
		} else {
			controlButton[0].SetActive(false);
			controlButton[1].SetActive(true);
		}
	}

	public static void OffOnMeniu(){
		// The menu is shown only on level 0 of a non-root menu.
		if (UiControl.loadLevel [0] > 0 && UiControl.loadLevel [1] == 0) {
			UiControl.meniuShow = true;
		} else {
		
			UiControl.meniuShow = false;
		}
		
		
	}
	
 public void OffOnInfoBar(){
		// When foreceText[0] is set, foreceText[2] holds the forced text state and is flipped
		// together with textOn; otherwise textOn simply flips.
		if (UiControl.foreceText[0]) {
			if(UiControl.foreceText[2]){
						Debug.Log ("1 --> Textas ijungtas ir nori isjungti O--> 2:"+ UiControl.foreceText[2]);
				UiControl.textOn = false;
				UiControl.foreceText[2] = false;
						} else {
							Debug.Log ("2 --> Textas isjungtas ir nori ijungti X--> 2:"+ UiControl.foreceText[2]);
				UiControl.foreceText[1] = true;
				UiControl.foreceText[2] = true;
				UiControl.textOn = true;
						}
				} else {
			
					UiControl.textOn = !UiControl.textOn;
				}
		
		
	}
	
	/// <summary>
	/// Records the shown state so Update stops calling this until UiControl.meniuShow changes. If
	/// defMeniu is null, nothing is recorded and Update retries. Each call while shown spawns a new
	/// copy of defMeniu.
	/// </summary>
	void ShowHideMeniu(){
		if (defMeniu == null)
			return;

		meniuShowState = UiControl.meniuShow;
		if (UiControl.meniuShow) {
			GameObject meniu = Instantiate (defMeniu, Vector3.zero, Quaternion.identity)as GameObject;
			meniu.SetActive(true);
				}
	}

	void Awake(){
		// setup is static: the first instance is kept across scene loads and runs Setup, and any
		// later instance destroys its own GameObject.
		if (setup) {
			Destroy(gameObject);
		} else {
			//save across scenes  
			DontDestroyOnLoad(transform.gameObject);//make Persistent
			Setup();	
			setup = true;
				}

		if (debug)
			infoShow = true;

		if (infoTekstas)
			infoTekstas.SetActive (infoShow);
	}

	void Start(){
		MeniuType ();
		UdateMeniu ();
	}

	/// <summary>
	/// defMeniu is static, so the menu picked here serves every later scene.
	/// </summary>
	void MeniuType(){
		if (UiControl.mobile) {
			defMeniu = mobileMeniu;
				} else {
			defMeniu = desktopMeniu;
				}
		ShowHideMeniu ();
	}

	void Setup(){
				time = laukimoLaikas;

		if (levelInfo) {
			UiControl.levelInfo = levelInfo;
				} 
		if(loadScrean){
			UiControl.loadScrean = loadScrean;

				}
	}
	void InfoText(){
		Debug.Log ("INFO TEXTAS JUNGIAMAS");
		if (infoTekstas == null)
			return;
		infoShow = !infoShow;
		infoTekstas.SetActive (infoShow);
	}
	

	void LevelLoading(){
		if (Application.loadedLevel == UiControl.loadLevel [6]) {
			LevelLoaded ();
		} 
	}
	public void KrepselioEditorius(){
		InfoText ();
		int level = UiControl.LoadLevel (0, 2);
		load (level);
		
	}

	/// <summary>
	/// Reads the selection back from the label that LevelLoaded wrote, then reloads the current
	/// scene; int.Parse throws if the label is not a whole number.
	/// </summary>
	public void AtnaujintiPreke(){
		if (pazymetaPreke) {
			UiControl.selected = int.Parse (pazymetaPreke.text);
				}
		Application.LoadLevel (Application.loadedLevel);
	}

	/// <summary>
	/// Uses the static time that Setup captured from the first instance's laukimoLaikas.
	/// </summary>
	public static void updateTime(){
		waitTime = Time.time + time;
	}

	/// <summary>
	/// Steps back one level, and from menu 1 level 0 goes to the root (0,0). Below level 0 it moves
	/// to the previous menu's last level, wrapping from menu 0 to the last menu. For example, at
	/// (2,0) the level becomes -1, so it goes to menu 1 at its last level.
	/// </summary>
	public void Prev(){
		UiControl.selected = 0;
		UiControl.meniuOn = false;
		selectorObjeect.offOn = false;
		int meniu = UiControl.loadLevel [0];
		int level = UiControl.loadLevel [1];
		if (meniu == 1 && level == 0) {
			meniu = 0;
			level = 0;
		} else {
			level = level - 1;
		}
		if (level < 0) {
			meniu = meniu - 1;
			if (meniu < 0) {
				meniu = UiControl.levelList.Length - 1;
			}
			level = UiControl.levelList [meniu].lygis.Length - 1;
		}

		loadLevel (level, meniu);
	}


	/// <summary>
	/// From the root it jumps to menu 1 level 0. Past a menu's last level it goes to level 0 of the
	/// next menu, wrapping by modulo. For example, with 3 menus, the last level of menu 2 leads to
	/// (0,0).
	/// </summary>
	public void Next(){
		UiControl.selected = 0;
		UiControl.meniuOn = false;
		selectorObjeect.offOn = false;
		int meniu = UiControl.loadLevel [0];
		int level = UiControl.loadLevel [1];
		if (meniu == 0) {
			meniu = 1;
			level = 0;
				} else {
			level++;
				}
		int total = UiControl.levelList [meniu].lygis.Length;
		if (level > total - 1) {
			level = 0;
			meniu++;
			meniu = meniu % UiControl.levelList.Length;
				}
		          
		
		loadLevel (level, meniu);
	}

	public void BackButon(){
		updateTime ();
		// With the menu overlay open on a level-0 screen, Back only closes the overlay; otherwise
		// UiControl.BackLevel picks the scene to load.
		if (UiControl.meniuOn && UiControl.loadLevel [1] == 0) {
			UiControl.meniuOn = false;
			selectorObjeect.offOn = false;
							return;
				} 
		int level = UiControl.BackLevel ();
		load (level);
	}

	/// <summary>
	/// The arguments are level then menu, while UiControl.LoadLevel takes the menu first.
	/// </summary>
	public static void loadLevel(int level, int meniu){
		level = UiControl.LoadLevel (meniu, level);
		load (level);
	}
}
