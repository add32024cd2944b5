/*
 * Shows one map region for the data set picked by Mapper.veikti, which indexes value, aprasymas,
 * aprasymasAntra and Mapper.colors. At rest the height is value times two plus animationSize, and
 * the colour lies between Mapper.colorDef and the set's colour. A zero value turns the collider
 * off. Hovering recolours the colorNumbers materials and, for a positive value, raises the region
 * and publishes its texts to Mapper. Leaving restores the rest look, and a click while hovered
 * loads zaidimoLygis.
 */
using UnityEngine;



[RequireComponent(typeof(MeshCollider))]
public class map : MonoBehaviour {
	public bool selected;
	int veikti;
	public static bool atnaujinti;
	public string pavadinimas;
	public string[] aprasymas;
	public string[] aprasymasAntra;
	public bool peleJuda;
	public int zaidimoLygis;
	
	/// <summary>
	/// One entry per data set; value 0.4 with animationSize 1.5 gives a rest height of 0.8 plus
	/// 1.5, so 2.3.
	/// </summary>
	public float[] value = new float[4];
	private Color[] defColor;
	public float animationSize = 1.5f;
	public bool select = true;
	/// <summary>
	/// True at rest, false while hovered; OnMouseUpAsButton loads a scene only when false.
	/// </summary>
	bool arDef = true;
	public int[] colorNumbers = new int[1];
	
	public Color selectColor = new Color (0.996f,0.860f,0.363f,0.0f);



	// Use this for initialization
	void Start () {
		peleJuda = inputC.peleJuda;
		defColor = new Color[colorNumbers.Length];

		if(value[Mapper.veikti] > 0)
		{
			SpalvaDef();
		}

		if(aprasymas.Length < value.Length)
		{
			// Pads the text arrays with null entries so indexing by Mapper.veikti stays in range.
			System.Array.Resize(ref aprasymas, value.Length);
		}
		if(aprasymasAntra.Length < value.Length)
		{
			System.Array.Resize(ref aprasymasAntra, value.Length);
		}

		if(select)
		{
			for(int i = 0; i<colorNumbers.Length;i++)
			{
				defColor[i] = renderer.materials[colorNumbers[i]].color;
			}
			
		}
	}

	Color MapColor()
	{
		Color c;
		
		// A value of 0 gives colorDef, 1 gives the set's colour, and 0.5 gives halfway between.
		c = Color.Lerp(Mapper.colorDef, Mapper.colors[Mapper.veikti], value[Mapper.veikti]);
		
		return c;
	}
	
	// Update is called once per frame
	void Update () {
		if(value[Mapper.veikti] > 0)
		{
			gameObject.collider.enabled = true;
			// Acts only when inputC.peleJuda changes; if it turns true while highlighted, the rest
			// look is restored.
			if(peleJuda != inputC.peleJuda)
			{
				if(inputC.peleJuda && !arDef)
				{				
					SpalvaDef();
				}
				
				peleJuda = inputC.peleJuda;
			}
		}
		else 
		{
			// Without a collider, zero-value regions receive no mouse events.
			gameObject.collider.enabled = false;
			if(renderer.materials[0].color != Mapper.colorDef)
			{
				renderer.materials[0].color = Mapper.colorDef;
			}
		}
		// A data-set switch rebuilds height and colour for the new value.
		if(Mapper.veikti != veikti)
		{
			veikti = Mapper.veikti;
			SpalvaDef();
			atnaujinti = false;
		}
	}

	void MeniuOn()
	{
		Mapper.valstybesPavadinimas = pavadinimas;
		Mapper.valstybesAprasymas = aprasymas[Mapper.veikti];
		Mapper.valstybesAprasymas2 = aprasymasAntra[Mapper.veikti];
		// The raise stacks on the rest height, so 2.3 becomes 3.8 with animationSize 1.5.
		transform.localScale += new Vector3(0,animationSize,0);
		Mapper.On = true;
		Mapper.updaterText = true;
		
		selected = true;
	}

	void MeniuOff()
	{
		// Back to the rest height, twice the value plus animationSize, dropping the raise added by
		// MeniuOn.
		transform.localScale = new Vector3(1,1*value[Mapper.veikti] * 2,1);
		transform.localScale += new Vector3(0,animationSize,0);
		
		Mapper.updaterText = true;
		Mapper.On = false;
		selected = false;
	}

	void SpalvaDef()
	{
		transform.localScale = new Vector3(1,1*value[Mapper.veikti] * 2,1);
		// Regions sit raised by animationSize at rest; MeniuOff keeps that height.
		transform.localScale += new Vector3(0,animationSize,0);
		if(selected){MeniuOff();}
		
		renderer.materials[0].color = MapColor();
		arDef = true;
	}
	
	void SpalvaSelect()
	{
		if(value[Mapper.veikti] > 0)
		{
			MeniuOn();
		}
		for(int i = 0; i<colorNumbers.Length;i++)
		{
			renderer.materials[colorNumbers[i]].color = selectColor;
		}
		arDef = false;
	}
	
	void OnMouseEnter()
	{
		if(select && !inputC.peleJuda)
		{
			SpalvaSelect();
		}
	}

	void OnMouseExit()
	{
		if(select)
		{
			SpalvaDef();
		}
	}

	void OnMouseUpAsButton()
	{
		if(zaidimoLygis > 0 && !arDef)
		{
			Application.LoadLevel(zaidimoLygis);
		}
	}

}
