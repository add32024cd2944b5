/*
 * Shows cart buttons with the item count from UiKrepselis.prekes, and drives a swap set of objects
 * opposite to them. Each frame SpecMeniu decides the state. It is false when the cart is empty
 * (with netrodytiTuscio), when UiControl.loadLevel[1] is above zero (unless rodytiAntrameLange is
 * set), or when loadLevel[1] is 1 and loadLevel[0] is 0. OffOnPrekes acts only on changes, tracked
 * by stateLast. It either sets Button.interactable (with neveiksnus) or activates and deactivates
 * the objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiKrepselioControl : MonoBehaviour {
    public bool rodytiAntrameLange = false;
    public GameObject[] krepselis;
    public GameObject[] krepselisSwap;
    public bool showHideKrepselis = true;
    public bool netrodytiTuscio = true;
    public bool neveiksnus = true;
    public Text[] krepselisPrekes;
    int prekes;
    bool state = false;
    bool stateLast = false;
    // Use this for initialization
    void Awake()
    {
        // Starts with the cart off; stateLast is then false, so later hidden frames do nothing.
        OffOnPrekes(false);
    }

    // Update is called once per frame
    void Update()
    {
        SpecMeniu();
        SwapButon(!state);
    }

    void SpecMeniu()
    {
         prekes = UiKrepselis.prekes.Count;
        if (netrodytiTuscio)
        if (prekes == 0)
        {
            False();
            // neramodytimygtuko jei tuscia
            return;
        }

        if (!rodytiAntrameLange && UiControl.loadLevel[1] > 0)
        {
            False();
            return;
        }
        else if (UiControl.loadLevel[1] == 1 && UiControl.loadLevel[0] == 0)
        {
            False();
            return;
        }

        UpdateText();
        state = true;

        if (stateLast != state) OffOnPrekes(state);
    }

    void False()
    {
        state = false;
        if (stateLast != state) OffOnPrekes(state);
    }

    public void KrepselisLevel()
    {
        UiLoader.loadLevel(1,0);
    }

    void UpdateText()
    {
        foreach (Text text in krepselisPrekes)
        {
            text.text = prekes.ToString();
        }
    }

    void SwapButon(bool busena)
    {
        // Does nothing unless both arrays have the same length. On the screens SpecMeniu rejects,
        // the same level checks force the swap objects off.
        if (krepselisSwap.Length != this.krepselis.Length)
        {
            return;
        }
        if (busena)
        {
            if (!rodytiAntrameLange && UiControl.loadLevel[1] > 0)
                busena = false;
            else if (UiControl.loadLevel[1] == 1 && UiControl.loadLevel[0] == 0)
                busena = false;
        }

        foreach (GameObject go in krepselisSwap)
        {
            go.SetActive(busena);
        }
    }

    void OffOnPrekes(bool busena)
    {
        if (!showHideKrepselis) return;

        foreach (GameObject go in krepselis)
        {
            if (neveiksnus)
                go.GetComponent<Button>().interactable = busena;
            else
            {
                go.SetActive(busena);
                SwapButon(!busena);
            }
        }
        stateLast = state;
    }
}
