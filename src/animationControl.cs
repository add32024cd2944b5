/*
 * UI event handlers for panels and animators. ShowHide activates one object of shwoHideObjektai
 * and deactivates the rest. SetVeiksmas forwards an action number to the "veiksmas" parameter. The
 * OffOn methods flip or set the "OffOn" bool on the Animator of offOn.
 */
using UnityEngine;

public class animationControl : MonoBehaviour {
    public GameObject[] shwoHideObjektai;
    public GameObject offOn;
    public GameObject veiksmoAnimacija;

	// Use this for initialization
	void Start () {
	
	}
    /// <summary>
    /// parodo nurodyta objekta is masyvo, paslepia visus kitus
    /// </summary>
    /// <param name="rodomasObjektas">daiktas is masyvo 0 paslepia viska</param>
    public void ShowHide(int rodomasObjektas)
    {
        // An index at or past the array end returns before anything is hidden, so every object
        // keeps its state; null entries are skipped.
        if (shwoHideObjektai.Length <= rodomasObjektas) return;
        for(int i = 0;i< shwoHideObjektai.Length;i++)
        {
            if (shwoHideObjektai[i]) shwoHideObjektai[i].SetActive( false);
        }
        if (shwoHideObjektai[rodomasObjektas]) shwoHideObjektai[rodomasObjektas].SetActive(true);

    }

    public void SetVeiksmas(int veiksmas)
    {
        if(veiksmoAnimacija) veiksmoAnimacija.GetComponent<Animator>().SetInteger("veiksmas", veiksmas);
    }

    public void OffOn()
    {
        if (offOn)
        {
            bool busena = offOn.GetComponent<Animator>().GetBool("OffOn");
            offOn.GetComponent<Animator>().SetBool("OffOn", !busena);
        }
    }

    // stabdo kamerą kai užeina į meniu ekraą ar išeina
    public void OffOnMap()
    {
        if (offOn)
        {
            bool busena = offOn.GetComponent<Animator>().GetBool("OffOn");
            offOn.GetComponent<Animator>().SetBool("OffOn", !busena);
            // Both static flags are set to false whichever way the animator bool flipped.
            UiControl.meniuOn = false;
            selectorObjeect.offOn = false;
        }
    }

    public void SetOffOn(bool OnOFF)
    {
        if (offOn)  offOn.GetComponent<Animator>().SetBool("OffOn", OnOFF);
    }
}
