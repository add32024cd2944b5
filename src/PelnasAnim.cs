/*
 * Toggles one animator bool per button. The button's index picks both the stored flag in anim and
 * the parameter name in boolName, so the two arrays must line up index for index.
 */
using UnityEngine;

public class PelnasAnim : MonoBehaviour {
    public bool[] anim;
    public string[] boolName;
    private Animator animator;

    // Use this for initialization
    void Start () {
        animator = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
	}

    public void ButtonPaspausta(int veiksmas)
    {
        anim[veiksmas] = !anim[veiksmas];
        animator.SetBool(boolName[veiksmas], anim[veiksmas]);
    }

    public void LoadLevel(int lygis)
    {
        Application.LoadLevel(lygis);
    }
}
