using UnityEngine;

/// <summary>
/// The map's mesh editor, switched on and off by uiEditor.
/// </summary>
public class MeshAnaliser : MonoBehaviour {
	public bool editMode;
}
