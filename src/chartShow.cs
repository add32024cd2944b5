/*
 * Builds a twelve-column chart inside the lentele panel from chartData.statistika. Start measures
 * the panel once, draws the grid, creates a bar, a point and a joining segment for each month,
 * then fills them with series seleced. Update compares seleced with lastSelected and, on a change,
 * resizes bars, moves points, redraws segments, refreshes texts and toggles the animator. Objects
 * are created only once and later just reshaped, so DataLines must run before any UpdateData.
 */
using UnityEngine;
using UnityEngine.UI;

// demonstracinis duomens chartData
// 12 menesiu
// iortuoju, mm

public class chartShow : MonoBehaviour {

	public Animator animacija;
	public int seleced;
	private int lastSelected;

	public GameObject[] linePrefab;

	public RectTransform lentele;
	/// <summary>
	/// The absolute x and y values are added to get the temperature span; with -50..50 and a
	/// 400-high panel, each degree is 4 units.
	/// </summary>
	public Vector2 cMax = new Vector2 (-50, 50); // temperaturos intervalas
	/// <summary>
	/// Same idea for water: 0..400 on a 400-high panel gives one unit per mm.
	/// </summary>
	public Vector2 mmMax = new Vector2 (0, 400);  // liku vandens kiekio intervalas
	public Color linijosSpalva = Color.black;
	public float linijosStoris = 1;
	public int linijos2Kiekis = 10;

	public GameObject mmLinePrefab;
	public float mmLineStoris =10;
	public Color mmLineSpalva = Color.blue;

	public GameObject cLinePrefab;
	public float cLineStoris = 10;
	public Color cLineSpalva= Color.red;
	public float lineWidth = 1f;

	Vector2 ekranoDydis;

	/// <summary>
	/// One slot per month; statistikaCLine fills only the first eleven, one segment between each
	/// pair of neighbouring points.
	/// </summary>
	GameObject [] statistikaMM = new GameObject[12];
	GameObject [] statistikaC = new GameObject[12];
	GameObject [] statistikaCLine = new GameObject[12]; 

	// temperaturu, mm text
	public Text[] Ctext;
	public Text[] MMtext;

	// atvaizduoja sarkatyrkeje
	public Text pavadinimas;

	void Start () {
		if (!lentele) {
			return;
		}
		// The size is read only here, so every later position and height uses the panel's size at
		// Start.
		ekranoDydis = new Vector2 (lentele.rect.width, lentele.rect.height);
		Lines ();
		DataLines ();
		UpdateData (seleced);
	}
	void Update () {
		if (seleced != lastSelected) {
			UpdateData(seleced);
			setAnimation();
		}
	}

	void setAnimation () {
		// A closed panel is opened with restart cleared; while it is open, each later change just
		// flips restart.
		bool state = animacija.GetBool ("OffOn");
		if (!state) {
			// atidarys
			animacija.SetBool("OffOn", true);
			animacija.SetBool("restart", false);
		}else{
			// atnaujins
			state = animacija.GetBool ("restart");
			animacija.SetBool ("restart", !state);
		}
	}
	public void offAnimacija() {
		animacija.SetBool("OffOn", false);
		// lastSelected is synced with the reset value so Update does not see the reset as a new
		// selection and reopen the panel.
		seleced=0;
		lastSelected=seleced;
	}

	void UpdateData(int nr) {
		lastSelected = seleced;
		UpdateMM(nr);
		UpdateC (nr);
		UpdateText (nr);
	}
	void UpdateText(int nr) {
		if (!pavadinimas) {
			return;
		}
		pavadinimas.text = chartData.statistika [nr].pavadiniams;
		
		// Each text array needs 13 entries: 0–11 for months and 12 for the yearly figure;
		// otherwise only the name is shown.
		if (Ctext.Length!=13 || MMtext.Length!=13) {
			return;
		}
		float sum1=0;
		float sum2=0;
		for (int i=0; i<12; i++) {
			Ctext[i].text = chartData.statistika[nr].c[i] + string.Empty;
			MMtext[i].text = chartData.statistika[nr].mm[i]+ string.Empty;

			sum1+=chartData.statistika[nr].c[i];
			sum2+=chartData.statistika[nr].mm[i];

		}
		// Temperature becomes a monthly mean rounded to one decimal: a sum of 61 gives 5.083,
		// times 10 is 50.83, rounds to 51, shown as 5.1. Water stays a plain yearly total.
		sum1 = Mathf.Round(sum1/12f*10)/ 10f;
		Ctext [12].text = sum1 + string.Empty;
		MMtext [12].text = sum2 + string.Empty;
	}

	/// <summary>
	/// Updates the MM based in the nr
	/// </summary>
	/// <param name="nr">Nr.</param>
	void UpdateMM(int nr) {
		for (int i=0; i<12; i++) {
			// Height is panel height divided by the mmMax span, times the value: panel 300, span
			// 400, 80 mm gives 60.
			float y = ekranoDydis.y/(Mathf.Abs(mmMax.x)+Mathf.Abs(mmMax.y))*chartData.statistika[nr].mm[i];
			RectTransform image = statistikaMM[i].GetComponent<RectTransform>();
			SetSize (image, new Vector2 (mmLineStoris, y));
		}
	}

	/// <summary>
	/// Updates the C.
	/// </summary>
	/// <param name="nr">Nr.</param>
	void UpdateC(int nr) {
		// Zero degrees sits at mid-height. With a 400 panel and a span of 100, each degree is 4
		// units, so -10 lands at 160; with width 600, month 0 is centred at 25 and month 11 at
		// 575.
		float pradZeroY = ekranoDydis.y/2;
		float tempVert = ekranoDydis.y/(Mathf.Abs(cMax.x)+Mathf.Abs(cMax.y));
		float tempHori = ekranoDydis.x/12;

		for (int i=0; i<12; i++) {
			float CLine = pradZeroY+chartData.statistika[nr].c[i]*tempVert;
			statistikaC[i].transform.localPosition = new Vector3(tempHori/2+i*tempHori, CLine,0);
		}
		for (int i=0; i<11; i++) {
			RectTransform image = statistikaCLine[i].GetComponent<RectTransform>();
			// Segments are rebuilt after the points move, so this loop must follow the one above.
			DrawLine(statistikaC[i].transform.position, statistikaC[i+1].transform.position, image);
		}
	}



	/// <summary>
	/// datos linijos lenteleje
	/// </summary>
	void DataLines() {
		GameObject g;

		float partintBx = ekranoDydis.x/12;
		float zeromas = ekranoDydis.y/2;
		// sukuriam linijas ppag kiekvieno menesio
		for (int i=0; i<12; i++) {
			
			if (mmLinePrefab) {
				g = Instantiate(mmLinePrefab) as GameObject;
			}else {
				g = new GameObject();
			}
			statistikaMM[i]= g;
			RectTransform rect = g.AddComponent<RectTransform>();
			Image im = g.AddComponent<Image>();
			im.color = mmLineSpalva; // mm linijos
			g.name = "drekningumas"+i;
			
			g.transform.SetParent(lentele.transform);
			// A bottom-centre pivot keeps the bar on the baseline, so SetSize grows it upward
			// only.
			rect.pivot = new Vector2(0.5f, 0f);
			g.transform.localPosition = new Vector3(partintBx/2+i*partintBx,0,0);
			// Full height is temporary; UpdateMM replaces it in Start.
			SetSize(rect, new Vector2(mmLineStoris, ekranoDydis.y));
		}
		// sukuriam linijas ppag kiekvieno menesio
		for (int i=0; i<12; i++) {
			
			if (cLinePrefab) {
				g = Instantiate(cLinePrefab) as GameObject;
			}else {
				g = new GameObject();
			}
			statistikaC[i]= g;
			// spauda daug taskeliu langa
			RectTransform rect = g.AddComponent<RectTransform>();
			Image im = g.AddComponent<Image>();
			im.color = cLineSpalva; // mm linijos
			g.name = "temperatura"+i;
			g.transform.SetParent(lentele.transform);
			g.transform.localPosition = new Vector3(partintBx/2+i*partintBx,zeromas,0);
			SetSize(rect, new Vector2(cLineStoris, cLineStoris));
		}

		for (int i=0; i<11; i++) {
			statistikaCLine[i] = new GameObject();
			g= statistikaCLine[i];
			
			RectTransform rect = g.AddComponent<RectTransform>();
			Image im = g.AddComponent<Image>();
			im.color = cLineSpalva; // mm linijos
			g.name = "temperaturaLinija"+i;
			g.transform.SetParent(lentele.transform);
			// UpdateC reshapes these segments once the points have real data.
			DrawLine(statistikaC[i].transform.localPosition, statistikaC[i+1].transform.localPosition, rect);
		}

	}

	/// <summary>
	/// linktaskus sujungia toje vietoje pagal skaiciuotus parametrus i kur daryt linija
	/// </summary>
	/// <param name="pointA">Point a.</param>
	/// <param name="pointB">Point b.</param>
	/// <param name="imageRectTransform">Image rect transform.</param>
	void DrawLine(Vector3 pointA, Vector3 pointB, RectTransform imageRectTransform) {
		Vector3 differenceVector = pointB - pointA;
		
		// Width equals the distance, and with a left-middle pivot placed on pointA the image
		// reaches pointB after rotating by the atan2 angle: A(0,0), B(30,40) gives width 50 and
		// about 53.13 degrees.
		imageRectTransform.sizeDelta = new Vector2(differenceVector.magnitude, lineWidth);
		imageRectTransform.pivot  = new Vector2(0, .5f);
		imageRectTransform.position = pointA;
		float angle = Mathf.Atan2(differenceVector.y, differenceVector.x)*Mathf.Rad2Deg;
		imageRectTransform.rotation = Quaternion.Euler(0, 0, angle);
	}

	/// <summary>
	/// sugeneruoja lenteles linijas pabrezimui ir kitiems
	/// </summary>
	void Lines() {
		GameObject g;
		float partintBx = ekranoDydis.x / 12;
		float partintBy = ekranoDydis.y / linijos2Kiekis;

		for (int i=0; i<11; i++) {
			// Vertikalios
			if (linePrefab.Length>1) {
				g= Instantiate(linePrefab[0]) as GameObject;
			}else {
				g= new GameObject();
			}
			RectTransform rect = g.AddComponent<RectTransform>();
			Image im = g.AddComponent<Image>();
			im.color = linijosSpalva; // linijos spalva
			g.name="linijaV"+i;
			g.transform.SetParent(lentele.transform);
			rect.pivot = new Vector2(0f, 0f);
			// Eleven verticals mark the borders between the twelve columns.
			g.transform.localPosition = new Vector3((i+1)*partintBx,0,0);
			SetSize(rect, new Vector2(linijosStoris, ekranoDydis.y));
		}
		
		for (int i=0; i<linijos2Kiekis-1; i++) {
			// Horizontalios
			if (linePrefab.Length>1) {
				g= Instantiate(linePrefab[1]) as GameObject;
			}else {
				g= new GameObject();
			}
			float storisMult = linijosStoris;
			// With 10 lines, i=4 sits at 5/10 of the height, the midline where UpdateC puts zero
			// degrees, and is drawn three times thicker.
			if (linijos2Kiekis/2-1==i) {
				storisMult = storisMult*3;
			}
			RectTransform rect = g.AddComponent<RectTransform>();
			Image im = g.AddComponent<Image>();
			im.color = linijosSpalva; // linijos spalva
			g.name="linijaH"+i;
			g.transform.SetParent(lentele.transform);
			rect.pivot = new Vector2(0f, 0f);
			g.transform.localPosition = new Vector3(0,(i+1)*partintBy,0);
			SetSize(rect, new Vector2(ekranoDydis.x, storisMult));
		}
	}

	/// <summary>
	/// naudojamas atkurti panelio dydi
	/// </summary>
	/// <param name="trans">Trans.</param>
	/// <param name="newSize">New size.</param>
	void SetSize(RectTransform trans, Vector2 newSize)
	{
		Vector2 oldSize = trans.rect.size;
		Vector2 deltaSize = newSize - oldSize;
		// The size change is split between offsetMin and offsetMax by pivot fraction so the pivot
		// stays put: with pivot (0.5,0), adding 20 height goes all to the top, and adding 10 width
		// puts 5 on each side.
		trans.offsetMin = trans.offsetMin - new Vector2(deltaSize.x * trans.pivot.x, deltaSize.y * trans.pivot.y);
		trans.offsetMax = trans.offsetMax + new Vector2(deltaSize.x * (1f - trans.pivot.x), deltaSize.y * (1f - trans.pivot.y));
	}
	private void SetWidth(RectTransform trans, float newSize)
	{
		SetSize(trans, new Vector2(newSize, trans.rect.size.y));
	}
	private void SetHeight(RectTransform trans, float newSize)
	{
		SetSize(trans, new Vector2(trans.rect.size.x, newSize));
	}
}
