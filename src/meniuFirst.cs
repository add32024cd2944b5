using UnityEngine;

public class meniuFirst : MonoBehaviour {

	public GameObject targetAnim;
	private Animator anim;
	public bool meniuOn;
	// Use this for initialization
	void Start () 
	{
		anim = targetAnim.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void MeniuOfOn()
	{
		meniuOn = !meniuOn;
		// Flips the Animator bool on each call, so one button opens and closes the menu.
		anim.SetBool("meniuOn",meniuOn);
	}
}
