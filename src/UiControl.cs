/*
 * Holds app-wide UI state as static fields that the text bar, info, audio and music components
 * read and write, and keeps a menu/level navigation history. The first UiControl to wake runs
 * Setup once, which copies the inspector scene list, start scene and offsets into the statics and
 * detects mobile platforms. LoadLevel pushes a new menu/level pair onto the loadLevel history and
 * returns the scene number to open; BackLevel walks that history back. splitText wraps text into
 * lines of a given width for paging.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiControl : MonoBehaviour {


	public bool redaguoti;
	public bool galutinisVariantas;
	public static bool fin;


	public static bool scrollbar;
	public static bool edit;
	public static bool editOn;

	public static bool textButon;
	public static bool textOn;


	/// <summary>
	/// Request flag: UiTextBarInfo sets it, and UiTextBar consumes it on the next frame by clearing
	/// it and loading voice into its source if the clip differs.
	/// </summary>
	public static bool voiceOn;
	/// <summary>
	/// Set when a new title should appear; UiTextBar clears it on its next frame whether or not the
	/// name changed.
	/// </summary>
	public static bool mapNameUpdate;
	public static bool noVoice;
	public static AudioClip voice;
	public static bool voicePush;
	public static bool voiceMute;

	public bool testMobile;
	public bool produktoInfo;
	public string id;


	public int[] startScena = new int[2];
	public int [] offSet;
	public static Vector2 atstumas=new Vector2(170,50);
	public Scenos[] scenos;
	public static Scenos[] levelList;

	/// <summary>
	/// Slot 0 is set from UiTextBarInfo.forceText in its Awake, slot 1 must also be true for
	/// UpdateForceText to run and is cleared by it, and SendIt clears slot 2.
	/// </summary>
	public static bool[]foreceText= new bool[3];//0 -ar priverstinis0, 1-ta pati siusti 2-ar mygtukas ijungtas0
	public static int selected;
	public static int itemSelected;

	public static int meniu;
	public static int meniu2;
	public static int[] offset;


	public static GameObject	loadScrean;

	public static string sceneId;

	public static string infoText = string.Empty;
	public static string infoTextPavadinimas= string.Empty;


	public static string mapName=string.Empty; 

	public static Text levelInfo;

	public static  bool setup;
	public static bool mobile;

	public static int levelLoad;
	public static int oldLevelLoad;

	/// <summary>
	/// Incremented by UiTextBarInfo.SendTxt for each new text; UiTextBar reloads its pages whenever
	/// its own copy differs.
	/// </summary>
	public static int TxtUpdateNr;
	

	public static bool meniuOn;



	public static bool meniuShow;





	//levels;
	public static int[] loadLevel= new int[9];
	/*0- meniu
	1- levelMeniu nr
	2- last meniu
	3- levelMeniu nr
	4- last meniu
	5- last meniu
	6- level
	7-lastLevel
	8-last levelMeniu*/


	public static void setMobile(GameObject objektas){
		objektas.SetActive(mobile);
	}

	public static void setDesktop(GameObject objektas){
		objektas.SetActive(!mobile);
	}

	/// <summary>
	/// Greedy word wrap: words are joined while the line stays within raidziuSkaicius characters.
	/// Example with "aa bb cc" and a width of 5: "aa bb" is exactly 5 and fits, "aa bb cc" is 8, so
	/// the result is ["aa bb", "cc"].
	/// </summary>
	public static string[] splitText(string tekstas,int raidziuSkaicius){
		string[] split= tekstas.Split(' ');

		string visasSakinys=string.Empty;
		string txtLine=string.Empty;
		int g=0;
		foreach(string zodis in split){

			string naujasTxtLine;
			if(g==0){
				naujasTxtLine=txtLine+zodis;
			}else{

				naujasTxtLine=txtLine+" "+zodis;
			}
			g++;
			
			
			
			// A word is never split; one longer than the width still gets a line of its own.
			if(naujasTxtLine.Length> raidziuSkaicius){
				visasSakinys=visasSakinys+txtLine+"\n";
				txtLine=zodis;
			}else {
				txtLine=naujasTxtLine;
			}
		}
		
		visasSakinys=visasSakinys+txtLine;
		// Trailing newlines are trimmed only when the whole text is over 20 characters.
		if(visasSakinys.Length>20){
			while(visasSakinys[visasSakinys.Length-1]=='\n') {
				visasSakinys=visasSakinys.Substring(0,visasSakinys.Length-1);}	
		}
		return visasSakinys.Split('\n');
	}

	/// <summary>
	/// testMobile forces the mobile layout even on desktop, so it can be checked in the editor.
	/// </summary>
	void checkMobile(){
		mobile=false;
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			mobile=true;
		}
		if(Application.platform== RuntimePlatform.Android){
			mobile=true;
		}
		if(testMobile){
			mobile=true;
		}

			
	}

	/// <summary>
	/// Shifts history two steps: the previous pair moves from slots 2/3 to 4/5, the current pair
	/// from 0/1 to 2/3, and the new pair goes into 0/1. The Unity scene index that is open now
	/// moves into slot 7, and the old slot 7 moves into slot 8.
	/// </summary>
	public static int LoadLevel(int meniuNr, int levelNr){
		loadLevel[4]=loadLevel[2];
		loadLevel[5]=loadLevel[3];

		loadLevel[2]=loadLevel[0];
		loadLevel[3]=loadLevel[1];
		loadLevel[0]=meniuNr;
		loadLevel[1]=levelNr;



		loadLevel[8]=loadLevel[7];
		loadLevel[7]=Application.loadedLevel;

		// Looks up the scene number for the pair; an out-of-range menu or level index throws
		// IndexOutOfRangeException. Example: menu 1, level 2 with lygis[2] = 5 gives sceneId
		// "1.2-A5".
		loadLevel[6]=levelList[meniuNr].lygis[levelNr];
		sceneId=meniuNr+"."+levelNr+"-A"+levelList[meniuNr].lygis[levelNr];

		Debug.Log ("LevelOaded, atnaujinta [3] = "+loadLevel[3] );
		return loadLevel[6];
	}

	/// <summary>
	/// Returns the scene number to open. The first two cases go forward through LoadLevel, which
	/// pushes history again; the third pops one step and returns the previously loaded Unity scene
	/// index from slot 7.
	/// </summary>
	public static int BackLevel(){
		int backNr=loadLevel[7];
		int LastLevelMeniuNR=loadLevel[2];
		int LastLevelNR=loadLevel[3];
		// At level 0 of a menu, back leads to menu 0, level 0.
		if(loadLevel[1]==0){
	
			Debug.Log("nori atgal, v1--> [3] = "+loadLevel[3]);
			backNr=LoadLevel (0, 0);//nuejti i lygmeniu scena
			Debug.Log("po [3] = "+loadLevel[3]);

		}else if(loadLevel[3]==0){
		
			// If the previous pair was a level-0 entry, it is reopened through LoadLevel.
			Debug.Log("nori atgal, v2-->"+backNr+ " [3] = "+loadLevel[3]);
			backNr=LoadLevel(LastLevelMeniuNR,LastLevelNR);//nuejti i katalog topeliu scena
			Debug.Log("po [3] = "+loadLevel[3]);

		}else{

			// Otherwise the previous pair becomes current, the older pair becomes previous, and
			// slot 5 is zeroed.
			Debug.Log("nori atgal, v3-->"+backNr+ " [3] = "+loadLevel[3]);
			loadLevel[0]=loadLevel[2];
			loadLevel[1]=loadLevel[3];

			
			loadLevel[2]=loadLevel[4];
			loadLevel[3]=loadLevel[5];
			loadLevel[5]=0;

			loadLevel[7]=loadLevel[8];
			// Slot 8 is refilled with the first level of the menu now held in slot 4.
			loadLevel[8]=levelList[loadLevel[4]].lygis[0];

			loadLevel[6]=backNr;
			Debug.Log("po [3] = "+loadLevel[3]);

		}
		// sceneId is rebuilt from whichever pair is current after the three cases.
		sceneId= loadLevel[0]+"."+loadLevel[1]+"-A"+levelList[loadLevel[0]].lygis[loadLevel[1]];
		return backNr;
	}



	void Update () {

		

		this.id=sceneId;//laikinas kintamasis

	}

	/// <summary>
	/// fin is refreshed on every Awake and before Setup, because Setup reads it.
	/// </summary>
	void Awake(){
		fin=galutinisVariantas;
		
		
		
		// setup is static, so only the first instance runs Setup; later scenes keep the first
		// scene list and offsets.
		if(!setup){
			Setup();

		
		
	
	

			}


		
		



	}

	void Start(){

	}

	/// <summary>
	/// Outside the final build, edit mode becomes available and edit follows redaguoti. The start
	/// pair seeds the loadLevel history.
	/// </summary>
	void Setup(){
		setup=true;	
		
			if(!fin){
			editOn=true;
				edit=redaguoti;
			
			
		}

		loadLevel[0]=startScena[0];
		loadLevel[1]=startScena[1];
		
	
		levelList=scenos;
		//nurodom jie meniu nr ir lygio nr



		offset=offSet;

		

		checkMobile();

	}

	/// <summary>
	/// itemSelected adds the current menu's offset. Example: menu 2 with offset[2] = 10 and
	/// pazymetas = 3 gives 13.
	/// </summary>
	public static void UpdateSelected(int pazymetas){
		selected=pazymetas;
		itemSelected=pazymetas+offset[loadLevel[0]];



	}

}
