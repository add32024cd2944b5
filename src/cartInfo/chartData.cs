/*
 * Holds named temperature and water series per item and, on Awake, copies the inspector list into
 * a static table that chartShow reads.
 */
using UnityEngine;

namespace cartInfo {
	[System.Serializable]
	public class chart {
		public string pavadiniams;
		public float[] c;
		public float[] mm;
		public chart(string vardas,float[] laipsniai, float[] vanduo) {
			pavadiniams = vardas;
			c= laipsniai;
			mm=vanduo;
		}
	}
}

public class chartData : MonoBehaviour {

	public static cartInfo.chart[] statistika;
	public cartInfo.chart[] duomenys;
		
	void Awake () {
		statistika = duomenys;
	}
}
