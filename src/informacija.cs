/*
 * Loads info-bar records from a bundled text asset, then replaces them with a downloaded copy, and
 * can write records back to disk in the same text format. Awake parses the asset into both the
 * instance array and the static info before Start runs. Start then fetches the remote file and
 * overwrites both only when the download succeeds. TextLoader and SaveText form a round trip over
 * '@'-separated entries.
 */
using UnityEngine;
using System.Collections;

public class informacija : MonoBehaviour
{
    public TextAsset infoBar; //nuoroda į info bar.txt


    public infoBar.informaciniaiTekstai[] infoTekstas; //nuoroda i gauta info
    public static infoBar.informaciniaiTekstai[] info; //info, kuri rodo UI Text paspaudus klausimo ženkliuką

    public static bool updated;

    public string url = "http://content.example/files/";
    public string name = "infobar.txt";

    public static string path = "text/visas/"; //teksto failai

    void Awake()
    {
        infoTekstas = TextLoader(infoBar.text); //nuskaito visą tekstą iš info bar.txt 

        info = infoTekstas;

        updated = true;
    }

    // Use this for initialization
    IEnumerator Start()
    {
        console.print = "conecting...";
        string linkas = url + name;
        // Web player builds request the bare file name instead of url plus name.
        if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            linkas = name;
        }
        WWW www = new WWW(linkas);
        // Suspends the coroutine until the download ends; on error the records parsed from the
        // asset stay in place.
        yield return www;
        if (www.error == null)
        {
            info = TextLoader(www.text);
            console.print = "www OK: " + info.Length + " / " + linkas;
            infoTekstas = info;
        }
        else
        {
            console.print = "www Error: " + linkas;
        }
    }

    public static infoBar.informaciniaiTekstai[] TextLoader(string txtFile)
    {
        // Each entry is an id line followed by pairs written as '&title' and '$text'; every '&'
        // part must contain a '$', since index 1 of its split is read.
        string[] irasai = txtFile.Split('@');
        infoBar.informaciniaiTekstai[] _info = new infoBar.informaciniaiTekstai[irasai.Length];

        for (int i = 0; i < irasai.Length; i++)
        {
            string[] tekstoSplit = irasai[i].Split('&');
            string id = tekstoSplit[0].Replace("\n", string.Empty);
            id = id.TrimEnd('\r', '\n');

            string[] pavadinimas = new string[tekstoSplit.Length - 1];
            string[] tekstas = new string[tekstoSplit.Length - 1];
            for (int j = 1; j < tekstoSplit.Length; j++)
            {
                string[] pavadinimasIrTekstas = tekstoSplit[j].Split('$');
                pavadinimas[j - 1] = pavadinimasIrTekstas[0].TrimEnd('\r', '\n');
                tekstas[j - 1] = pavadinimasIrTekstas[1].TrimEnd('\r', '\n');
            }

            _info[i] = new infoBar.informaciniaiTekstai(id, pavadinimas, tekstas);
        }

        return _info;
    }

    public static infoBar.informaciniaiTekstai GetInfoBarData(GameObject infoBaras)
    {
        UiTextBarInfo scr = infoBaras.GetComponent<UiTextBarInfo>();
        // Builds a record from the component's saveName, infoTextPavadinimas and infoTextAprasymas
        // fields.
        return new infoBar.informaciniaiTekstai(scr.saveName, scr.infoTextPavadinimas, scr.infoTextAprasymas);
    }

    //išsaugo visą infobar lentelę. - Savaime suprantamas dalykas..
    public static void SaveText(infoBar.informaciniaiTekstai[] saveInfo)
    {
        string metodoTekstas = string.Empty;

        for (int i = 0; i < saveInfo.Length; i++)
        {
            string irasymas = string.Empty;
            if (i > 0)
            { irasymas += '@'; }

            // Example: id A with the single pair T, X writes A\n&T\n$X\n\n, which TextLoader reads
            // back as A, T, X once trailing newlines are trimmed.
            irasymas += saveInfo[i].id.TrimEnd('\r', '\n') + '\n';

            for (int j = 0; j < saveInfo[i].pavadinimas.Length; j++)
            {
                irasymas += "&" + saveInfo[i].pavadinimas[j].TrimEnd('\r', '\n') + '\n';
                irasymas += "$" + saveInfo[i].tekstas[j].TrimEnd('\r', '\n') + '\n' + '\n';
            }

            metodoTekstas += irasymas;
        }

        // Always writes to path plus infobar.txt, a relative path, whatever the name field holds.
        System.IO.StreamWriter writeTxt = new System.IO.StreamWriter(path + "infobar.txt");
        writeTxt.WriteLine(metodoTekstas);

        writeTxt.Close();

        Debug.Log("išsaugotas visas info bar");
    }
} //klasės pabaiga
