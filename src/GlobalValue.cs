using UnityEngine;

// skirtas isjungti globalizuotjoms busenom kai naudojamas jau pasirinkimų langas
public class GlobalValue : MonoBehaviour {

	public static bool selected;
	public bool pazimetaPreke;
	public static int prekesKodas;


	/// <summary>
	/// Kept across scene loads so the static selection state stays with one live object.
	/// </summary>
	void Awake () {
		DontDestroyOnLoad(transform.gameObject);
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Mirrors the static flag into a field that shows in the inspector.
		pazimetaPreke = GlobalValue.selected;
	}
}
