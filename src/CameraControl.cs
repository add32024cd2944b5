/*
 * Each frame while cameraCut is on, sets the camera's far clip plane to the camera-to-target
 * distance plus atstumoKorekcija, so anything farther than the target is not drawn.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
    public float atstumoKorekcija;
    public Transform target;
    public Camera camera;
    public bool cameraCut = true;
	// Use this for initialization
	void Start () {
        // Falls back to this object and the main camera, so CameraCut always has both references.
        if (!target)
            target = transform;
        if (!camera)
            camera = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {
        if (cameraCut)
            CameraCut();
	}

    private void CameraCut()
    {
        float distance = Vector3.Distance(target.position, camera.transform.position);
        camera.farClipPlane = distance + atstumoKorekcija;
    }
}
