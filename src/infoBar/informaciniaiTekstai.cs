/*
 * Serializable record pairing an id with parallel arrays of titles and texts; the constructor
 * stores the given arrays as they are.
 */
using System;

namespace infoBar
{
	[Serializable]
	public class informaciniaiTekstai
	{
		public string id;
		public string[] pavadinimas;
		public string[] tekstas;

		public informaciniaiTekstai(string vardas, string[] pavadinimai, string[] textai)
		{
			id = vardas;
			pavadinimas = pavadinimai;
			tekstas = textai;
		}
	}
}
