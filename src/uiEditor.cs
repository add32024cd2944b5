/*
 * Switches the scene between edit and view mode. Awake reads edit from UiControl, then either
 * enables the mesh editor and editorList while hiding hideList, or does the reverse; when the edit
 * feature is off and edit is false, the object deactivates itself. Update reloads the scene when
 * UiControl.editOn changes.
 */
using UnityEngine;

public class uiEditor : MonoBehaviour {

	public bool edit;

	public MeshAnaliser editor;

	public GameObject[] editorList;

	public MapReader reader;

	public GameObject[] hideList;

	// Use this for initialization
	
	void Awake () 
	{
	

		Editor ();

		if (edit == true)
			EditMode ();

		else if(UiControl.edit ==false)
			gameObject.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () 
	{

		if(UiControl.edit && edit != UiControl.editOn)
		{
			edit =UiControl.editOn;

			// The reload creates fresh objects, whose Awake then applies the new mode.
			Application.LoadLevel( Application.loadedLevel);
		}

	}

	void Editor()
	{
		if (UiControl.edit == true)
			edit = UiControl.editOn;


		// View mode is applied here only when the edit feature is on; otherwise the inspector
		// value of edit decides in Awake.
		if(UiControl.edit == true && UiControl.editOn == false)
			EditModeOff();

	}

	void EditModeOff()
	{

		if(editor)
		{
			editor.editMode = false;
			editor.enabled = false;
		}

		if(reader)
			reader.enabled = true;

		foreach (GameObject go in editorList)
			go.SetActive(false);

		
		foreach (GameObject go in hideList)
			go.SetActive(true);
	
	}

	void EditMode()
	{
	
		if(editor)
		{
			editor.editMode = true;
			editor.enabled = true;
		}

		if(reader)
			reader.enabled = false;

		
		foreach (GameObject go in editorList)
			go.SetActive(true);
		
		foreach (GameObject go in hideList)
			go.SetActive(false);
	
	}
}
