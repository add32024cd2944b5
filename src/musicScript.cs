/*
 * Background music toggle whose state survives scene loads through static fields. The first
 * instance to wake stores play into defMuzika and the source's starting volume. While defMuzika is
 * true, the source is silenced by volume 0; otherwise the stored volume is restored. Update
 * records the playback time each frame, and Start resumes from it.
 */
using UnityEngine;

public class musicScript : MonoBehaviour {
	public static bool installed;
	public static bool defMuzika;
	public static float  defVolume;
	public static float musicTime;

	public GameObject audioSuorce;
	public GameObject knopke;
	Animator botton;
	public bool play;
	public string funkcija="OffOn";

	void Awake(){
		if(!audioSuorce) {
			audioSuorce=this.gameObject;
		}
		if(!installed){
			defMuzika=play;
			defVolume=audioSuorce.audio.volume;
			installed=true;
		}
		if(defMuzika){
			audioSuorce.audio.volume=0;
		}
	}
	
	// Use this for initialization
	void Start () {


		          // Playback resumes at the time saved from the previous scene.
		          if(!defMuzika){
				          audioSuorce.audio.time=musicTime;
				          audioSuorce.audio.Play ();
		          }

		          if(knopke){
				          botton= knopke.GetComponent<Animator>();
				        
		          }
		          setup ();
	}

	void Update(){
		musicTime = audioSuorce.audio.time;
	}



	void setup(){
		if(!defMuzika){
			On ();
		} else {
			Off();
		}
		if(knopke){
			// The button Animator's OffOn bool is true when music is audible.
			botton.SetBool("OffOn",!defMuzika);
		}
	}

	void On(){
		audioSuorce.audio.volume=defVolume;
	}

	void Off(){
		audioSuorce.audio.volume=0;
	}

	public void OffOnMusic(){
		defMuzika=!defMuzika;
		setup ();

	}
}
