/*
 * Turns its children once to a fixed 180-degree base plus offset, then turns itself each frame
 * toward the main camera with its up axis flipped.
 */
using UnityEngine;

public class lookAtCamera : MonoBehaviour {

	public Vector3 offset;	

	// Use this for initialization
	void Start () 
	{
		foreach (Transform obj in this.transform) 
			obj.eulerAngles = new Vector3(0+offset.x, 180+offset.y, 180+offset.z);

	}

	void LateUpdate()
	{
		transform.LookAt(	Camera.main.transform.position,-Vector3.up);
	}

}
