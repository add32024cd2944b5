using UnityEngine;

/// <summary>
/// Holds a globe's label objects, one per region; MeshLocator fills it and WorldRotate reads it.
/// </summary>
public class LabelId : MonoBehaviour {
	public GameObject[] label;
}
