using UnityEngine;

public class loader : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Loads the scene by build index.
	/// </summary>
	public void LoadLevel(int lygis)
	{
		Application.LoadLevel (lygis);
	}
}
