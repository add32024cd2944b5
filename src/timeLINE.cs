/*
 * Builds a row of timeline entries and follows a slider along it. Install clones startObj once per
 * aprasymas entry, generatorDistance apart along z, and destroys the template. UpdateTimeInfo then
 * hands each clone its texts, sprite and colour through timeTab. Each frame with a slider, value
 * takes the slider position, and tikslasVienoduAtstumu moves the action index one step when value
 * nears the neighbouring entry. show then writes that entry's texts and opens the info menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class timeLINE : MonoBehaviour {
	
	public GameObject startObj;
	public GameObject[] timeObject;
	
	public string[] metai;
	public string[] aprasymas;

	public Sprite[] paveikslelis;
	public Color[] spalvos;
	public GameObject metaiTextObect;
	public GameObject[] timeObjektas;
	private Text metaiTextCont;

	public GameObject aprasymasTextObect;
	private Text aprasymasTextCont;
	
	
	private Animator meniuButAnimator;
	public GameObject meniu;
	public Transform sliderTarget;
	private Slider slider;
	/// <summary>
	/// Slider position, in the same units as the generatorDistance spacing.
	/// </summary>
	public float value;
	public int action;
	
	public float generatorDistance = 15;
	
	public float next;
	public bool info = true;
	
	public float distanceNext = 1;
	public float distancePrev = 5;
	public float distanceMax = 50;
	
	public float prev = -1000;
	
	/// <summary>
	/// tikslasVienoduAtstumu uses only its length, as the upper bound for action.
	/// </summary>
	public float[] laikoJuosta;
	public bool[] fadeList;
	
	void Install()
	{
		//reiksmiu kiekis
		
		timeObject = new GameObject[aprasymas.Length];

		
		for(int i = aprasymas.Length-1; i>-1; i--)
		{
			// Entry i sits at generatorDistance times i; with 15, entry 3 is 45 ahead of startObj.
			Vector3 poz = new Vector3(startObj.transform.position.x, startObj.transform.position.y, startObj.transform.position.z + (generatorDistance * i));
			
			GameObject clone = Instantiate(startObj, poz , startObj.transform.rotation) as GameObject;
			clone.transform.parent = transform;
			timeObject[i] = clone;
			
		}
		Destroy(startObj);
	}
	
	void UpdateTimeInfo()
	{
		//aprasymo atnaujinimas
		for(int i = 0; i < timeObject.Length; i++)
		{
			
			// metai, paveikslelis and spalvos need at least as many entries as aprasymas.
			timeObject[i].GetComponent<timeTab>().updateInfo(aprasymas[i],metai[i],paveikslelis[i],spalvos[i]);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		
		if(sliderTarget)
		{
			slider = sliderTarget.GetComponent<Slider>();
		}
		
		if(meniu)
		{
			meniuButAnimator = meniu.GetComponent<Animator>();
		}
		
		if(metaiTextObect)
		{
			metaiTextCont = metaiTextObect.GetComponent<Text>();
		}
		if(aprasymasTextObect)
		{
			aprasymasTextCont = aprasymasTextObect.GetComponent<Text>();
		}
		// Install must run first, as it fills timeObject.
		Install();
		UpdateTimeInfo();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(sliderTarget)
		{
			value = slider.value;
			tikslasVienoduAtstumu();
		}
	}
	
	void tikslasVienoduAtstumu()
	{
		// Steps forward when value comes within distanceNext of the next entry; at action 2 with
		// spacing 15 and distanceNext 1, that happens once value passes 44.
		if(action < laikoJuosta.Length-1 && generatorDistance * (action + 1) - value < distanceNext)
		{
			Next();
		}
		// Steps back when value falls within distancePrev of the previous entry; at action 3 that
		// means below 35, so a value just past 44 does not step straight back.
		if(action > 0 && value - generatorDistance * (action - 1) < distancePrev)
		{
			Prev();
		}
	}
	
	void FadeList()
	{
		for(int i = 0; i < fadeList.Length;i++)
		{
			float distance = generatorDistance * 2;
			float pos = i * distance;
			
			bool isOn;
			
			if(pos - distance < value && pos+distance*4  > value)
			{
				isOn = true;
			}
			else
			{
				isOn = false;
			}
			
			if(isOn != timeObject[i].GetComponent<Animator>().GetBool("OffOn"))
			{
				timeObject[i].GetComponent<Animator>().SetBool("OffOn",isOn);
				
				fadeList[i] = isOn;
			}
		}
	}
	
	
	void tikslas()
	{
		if(action < laikoJuosta.Length-1 && laikoJuosta[action+1] - value < distanceNext)
		{
			Next();
		}
		if(action > 0 && value - laikoJuosta[action-1] < distancePrev)
		{
			Prev();
		}
		
		if(Mathf.Abs(value - laikoJuosta[action]) > distanceMax)
		{
			hide();
		}
		if(Mathf.Abs(value - laikoJuosta[action]) < distanceMax)
		{
			show();
		}
	}
	
	void Next()
	{
		action ++;
		
		
		show();
		
		
		
	}
	
	void Prev()
	{
		
		action --;
		
		show();
		
	}
	
	void show()
	{
		info = true;
		if(aprasymasTextObect)
		{
			// Indexes aprasymas and metai by action, so both need more than action entries.
			aprasymasTextCont.text =  aprasymas[action];
		}
		if(metaiTextObect)
		{
			metaiTextCont.text = metai[action];
		}
		//info lango
		if(meniu)
		{
			meniuButAnimator.SetBool("OffOn", info);
		}
		
	}
	
	void hide()
	{
		info = false;
		
		if(aprasymasTextObect)
		{
			aprasymasTextCont.text = string.Empty;
		}
		if(metaiTextObect)
		{
			metaiTextCont.text = string.Empty;
		}
		//info lango
		if(meniu)
		{
			meniuButAnimator.SetBool("OffOn", info);
		}
	}
}
