/*
 * While selectorObjeect holds a selection, each click passes its selectedSecond to the linked
 * infoBarAnimator to swap the bar's text.
 */
using UnityEngine;

public class InfoBarSelector : MonoBehaviour {
public GameObject infoBar;
private infoBarAnimator bar;
    
	void Start () {
    bar = infoBar.GetComponent<infoBarAnimator>();
	}
	

	void Update () {

        if(inputC.click && selectorObjeect.selected != -1){
        SelectInfoBar();
        }
	}

    void SelectInfoBar() {
    bar.PakeistiTekstaBar(selectorObjeect.selectedSecond);

    }
    
}
