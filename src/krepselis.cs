/*
 * Runs a selection screen for a mesh whose submeshes are the pickable entries. While no menu is
 * open, hovering over target highlights the submesh under the mouse. A click, found by raycast or
 * through selectorObjeect, stores its index in the static selected, fills the panels via SetupUI
 * and sets the static offOn, which Update feeds to the menu Animator. PirktiPreke then charges the
 * price to the static money and records the pick in static lists. Statics keep their values across
 * Application.LoadLevel, and nustatyta lets the starting pinigai be added only once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


[RequireComponent(typeof(selectorObjeect))]
public class krepselis : MonoBehaviour
{
	public bool selector;
	public bool debug;
	public GameObject target;
	private GameObject lastTarget;
	public GameObject targetImage;

	public Color mouseColor;
	/// <summary>
	/// Maps a selection index to a position in prekesAprasymas, prekesPavadinimas and prekesKaina;
	/// with selected 2 and prekesNr[2] 5, the panels show entry 5.
	/// </summary>
	public int[] prekesNr;
	public Sprite[] prekesImage;
	private Color defColor;
	private bool mouseOnObject;
	public int mousePos;
	public int lastMousePos;
	public static int selected;
	/// <summary>
	/// MouseUpdate runs only after Time.time passes this; BackButton pushes it half a second ahead
	/// when it closes the menu.
	/// </summary>
	private float waitTime;

	public GameObject meniu;
	public GameObject pavadinimas;
	public GameObject aprasymas;
	public GameObject kaina;

	private Animator meniuAnimator;
	public static bool offOn;
	public static float money;
	private static bool nustatyta;
	public bool setupMoney;

	public static string[] itemsAprasymas;
	public static string[] itemsPavadinimas;
	/// <summary>
	/// UpdateData fills these with references to this instance's arrays, and PirktiPreke reads
	/// prices from itemKaina, so an instance with setupMoney must have run Start first.
	/// </summary>
	public static float[] itemKaina;

	public string[] prekesAprasymas;
	public string[] prekesPavadinimas;
	public float[] prekesKaina;

	/// <summary>
	/// Its Count is shown in prekiuTextObect; PirktiPreke adds here and to prekesTipas in step,
	/// while AddMoney adds to this list only.
	/// </summary>
	public static List<int> prekes = new List<int>();
	public static List<int> prekesTipas = new List<int>();

	public GameObject krepselObjektas;
	private bool krepselInput;

	public GameObject prekiuTextObect;
	private Text prekiuTextCont;
	public GameObject piniguTextObect;
	private Text piniguTextCont;
	public float pinigai = 50f;
	
	private void Selector()
	{
		Debug.Log ("mmm2");
		if(!selectorObjeect.liveOn) selectorObjeect.SearchList();

		if(selectorObjeect.mouseOn)
		{
			Click(selectorObjeect.selected);
		}
	}

	void Start()
	{
		if(GlobalValue.selected) Debug.Log("OOFF ");
		SetupUI();

		if(setupMoney && !nustatyta)
		{
			SetMoney(pinigai);
			UpdateData();
			nustatyta = true;
		}

		waitTime = Time.time;

		if(meniu)
		{
			meniuAnimator = meniu.GetComponent<Animator>();
		}
		if(prekiuTextObect)
		{
			prekiuTextCont = prekiuTextObect.GetComponent<Text>();
		}
		if(piniguTextObect)
		{
			piniguTextCont = piniguTextObect.GetComponent<Text>();
		}


		if(target)
		{
			defColor = target.renderer.materials[0].color;
		}
	}

	private void UpdateData()
	{
		itemsPavadinimas = prekesPavadinimas;
		itemKaina = prekesKaina;
	}

	private void SetupUI()
	{
		// Only prekesImage is bounds-checked; the text lines need selected inside prekesNr and
		// prekesNr[selected] inside the three prekes arrays.
		if(selected < prekesImage.Length && targetImage) targetImage.GetComponent<Image>().sprite = prekesImage[selected];
		if(debug)Debug.Log("pazymetas: "+ selected);
		if(aprasymas)aprasymas.GetComponent<Text>().text = prekesAprasymas[prekesNr[selected]];
		if(pavadinimas)pavadinimas.GetComponent<Text>().text = prekesPavadinimas[prekesNr[selected]];
		if(kaina)kaina.GetComponent<Text>().text = prekesKaina[prekesNr[selected]] + "€";
		
	}

	void Update()
	{
		if(meniu)
		{
			meniuAnimator.SetBool("OffOn", offOn);
		}


		if(prekiuTextObect)
		{
			prekiuTextCont.text = prekes.Count.ToString();
		}
		if(piniguTextObect)
		{
			piniguTextCont.text = money.ToString() +"€";
		}
		
		if(inputC.click && selector)
		{
				Selector();
		}

		if(target && !offOn)
		{
			if(waitTime < Time.time)
			MouseUpdate();
		}

	}
	public void LoadLevel(int lygis)
	{
		Application.LoadLevel (lygis);
	}
	public void BackButton(int lygis)
	{
		if(offOn)
		{
			offOn = false;
			waitTime = Time.time + 0.5f;
		}
		else Application.LoadLevel (lygis);
	}
	public void PirktiPreke()
	{
		krepselInput = !krepselInput;
		if(krepselObjektas)
		{
			krepselObjektas.GetComponent<Animator>().SetBool("OffOn", krepselInput);
		}

		// The price is passed negated; with money 50 and price 12.5, money becomes 37.5.
		SetMoney(-itemKaina[prekesNr[selected]]);

		prekes.Add(prekesNr[selected]);
		prekesTipas.Add(selected);

	}
	public void AddMoney(float suma)
	{
		SetMoney(suma);
		prekes.Add(1);
	}
	public void SetMoney(float suma)
	{
		money += suma;
		// Rounds to cents: 0.1 plus 0.2 gives about 0.30000001, times 100 rounds to 30, stored as
		// 0.3.
		money = Mathf.Round(money*100f)/100f;
	}


	void MouseUpdate()
	{
		print ("zzzzzzzzzzzzzzzzz");
		if(selector)
		{
			Selector();
		}
		else
		{
			Search();
			
			// The highlight moves only when the submesh changed, the last raycast hit target, and
			// inputC.peleJuda is false.
			if(lastMousePos != mousePos && mouseOnObject && !inputC.peleJuda)
			{
				MouseNext();
			}
		}

	}

	void Click(int objektoNr)
	{
		selected = objektoNr;
		SetupUI();

	
		offOn = true;
	}

	void MouseNext()
	{
		if(selector)
		{

		}
		else
		{
			// Material index equals submesh index, so the previous submesh gets defColor back
			// before the new one gets mouseColor.
			target.renderer.materials[lastMousePos].color = SpalvaSelected(lastMousePos);
			lastMousePos = mousePos;
			target.renderer.materials[lastMousePos].color = SpalvaMouse(lastMousePos);
		}

		
	}

	Color SpalvaSelected(int valstybesNr)
	{
		return defColor;
	}

	Color SpalvaMouse(int valstybesNr)
	{
		return mouseColor;
	}

	void Search()
	{
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);


		if (Physics.Raycast(ray,out hit))
		{
			// A hit on another object returns without touching mouseOnObject; only a full miss
			// clears it.
			if(hit.transform.gameObject != target) return;
			
			mouseOnObject = true;
			
			Mesh mesh = GetMesh(target);
			
			if(mesh)
			{
				// triangleIndex counts triangles over the whole mesh, so triangle 7 reads its
				// vertex indices from entries 21, 22 and 23.
				int[] triangles = new int[]{mesh.triangles[hit.triangleIndex*3],
					mesh.triangles[hit.triangleIndex*3+1],
					mesh.triangles[hit.triangleIndex*3+2]
				};
				
				
				// Finds the owning submesh by matching the same vertex-index triple in each
				// submesh list; a match sets mousePos and, with inputC.click set, selects it. A
				// triple found in several submeshes ends on the last.
				for (int i = 0; i< mesh.subMeshCount; i++)
				{
					int[] submeshTriangles = mesh.GetTriangles(i);
					
					
					
					
					for(int j = 0 ; j<submeshTriangles.Length; j+=3)
					{
						if(submeshTriangles[j] == triangles[0] && submeshTriangles[j+1] == triangles[1] && submeshTriangles[j+2] == triangles[2])
						{
							mousePos = i;
							if(inputC.click) 
							{
								Click(i);
							}
						}
					}
				}
				
				
				
				
			}
		}
		else
			mouseOnObject = false;
		
		
		
	}
	
	
	private static Mesh GetMesh(GameObject go)
	{
		if (go)
		{
			MeshFilter mf = go.GetComponent<MeshFilter>();
			if (mf)
			{
				// Prefers sharedMesh, falls back to mf.mesh, and returns null when the object, its
				// MeshFilter or a mesh is absent.
				Mesh mesh = mf.sharedMesh;
				if (!mesh) mesh = mf.mesh;
				if (mesh)  return mesh;
			}
		}
		
		return null;
	}
}
