/*
 * Each frame, also in the editor, finds every box and mesh collider on this object and its
 * children and disables it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class uiColizionRemove : MonoBehaviour {

	public MeshCollider[] mesh;
	public BoxCollider[] box;

	// Update is called once per frame
	void Update () {
		RemoveC ();
	}

	void RemoveC () {
		mesh = GetComponentsInChildren<MeshCollider>();
		box = GetComponentsInChildren<BoxCollider>();

		foreach (BoxCollider b in box) {
			b.enabled = false;
		}
		foreach (MeshCollider m in mesh) {
			m.enabled = false;
		}
	}
}
