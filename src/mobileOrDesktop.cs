/*
 * Sets up a scene by platform. With scale set, mobile builds switch the listed CanvasScalers to
 * scale with screen size; otherwise the desktop and mobile objects are handed to UiControl. Button
 * handlers load scenes by menu and level through UiLoader.loadLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class mobileOrDesktop : MonoBehaviour {

	public GameObject[] desktop;
	public GameObject[] mobile;
	public bool scale = false;
	public CanvasScaler[] canvasScaler;
	public int[] startScena = new int[2];
	public Vector2[] loadScene = new Vector2[1];

	void Start () {
		if (scale) {
			if (canvasScaler.Length > 0 && UiControl.mobile) {
					ChangeSize();
			}
		} else {
		
			if(desktop.Length >0 && mobile.Length > 0){
					UpdateOfOnMeniu();	
					}

		}
			
	

	}

	void ChangeSize(){
		foreach (CanvasScaler target in canvasScaler) {
			target.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
		}
	}
	
	void UpdateOfOnMeniu () {
		foreach (GameObject target in desktop) {
			if(target){
				UiControl.setDesktop(target);
			}
		}

		foreach (GameObject target in mobile) {
			if(target){
				UiControl.setMobile(target);
			}
			
		}		
	}

	/// <summary>
	/// Each loadScene entry stores the menu in x and the level in y, and an nr past the end is
	/// ignored; for example, (2,3) loads menu 2 level 3.
	/// </summary>
	public void LoadScene(int nr){
		if (nr > loadScene.Length - 1) {
						return;
				}
		int meniu =(int)loadScene [nr].x;
		int level =(int)loadScene [nr].y;
		UiLoader.loadLevel (level,meniu);
	}
	public void loadLevel(){
		// startScena holds the menu at index 0 and the level at index 1.
		UiLoader.loadLevel (startScena[1],startScena[0]);
	}


}
