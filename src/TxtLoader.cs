/*
 * Static helpers that save and load string lists and single strings as text files, plus parsers
 * for TextAsset contents. There are two list formats: the methods ending in 2 join elements with
 * '#' and split on it, while SaveList and LoadList write one element per line. Each file method
 * builds its name as path + name + ".txt" and logs that path after reading or writing.
 */
using System;
using UnityEngine;
using System.IO;

public class TxtLoader : MonoBehaviour
{
	public static string path = "text/";

	public static string[] LoadListFromTxtFile2(TextAsset txt)
	{
		return txt.text.Split ('#');
	}

	public static void SaveList2(string[] tekstai, string name)
	{
		StreamWriter w = new StreamWriter(path + name + ".txt");
		string input = string.Empty;
		for (int i = 0; i < tekstai.Length; i++)
		{
			// No '#' follows the last element and no line end closes the file, so it round-trips
			// with LoadList2. An empty array writes an empty file.
			if (i < tekstai.Length - 1)
			{
				// For example, {"a","b","c"} becomes "a#b#c".
				input = input + tekstai[i] + "#";
			}
			else
			{
				input += tekstai[i];
			}
		}
		w.Write(input);
		w.Close();
		Debug.Log("failas išsaugotas: " + path + name + ".txt");
	}

	public static string[] LoadList2(string name, int stringSize)
	{
		StreamReader r = new StreamReader(path + name + ".txt");
		string inp = r.ReadToEnd();
		// The length comes from the file, not from stringSize.
		string[] listToSend = inp.Split('#');
		Debug.Log("failas ikeltas: " + path + name + ".txt");
		r.Close();
		return listToSend;
	}

    public static void SaveList(string[] tekstai, string name)
    {
        StreamWriter w = new StreamWriter(path + name + ".txt");

        
        for (int i = 0; i < tekstai.Length; i++)
        {
            w.WriteLine(tekstai[i]);
        }
        w.Close();
        Debug.Log("failas išsaugotas: " + path + name + ".txt");
    }

    public static string[] LoadList(string name, int stringSize)
    {
        // Exactly stringSize lines are read. Slots past the end of the file are left null, and any
        // extra lines stay unread.
        string[] listToSend = new string[stringSize];
        StreamReader r = new StreamReader(path + name + ".txt");
        for (int i = 0; i < stringSize; i++)
        {
            listToSend[i] = r.ReadLine();
        }

        Debug.Log("failas ikeltas: " + path + name + ".txt");
        r.Close();
        return listToSend;
    }

	public static string[] LoadListFromTxtFile(TextAsset txt)
	{
		// Splitting on '\n' alone leaves any '\r' from Windows line ends at the end of each
		// element.
		return txt.text.Split ('\n');
	}

    // --------------------------------------------------------------teskstai-----------------------------------
    public static void SaveTxt(string tekstas, string name)
    {
        StreamWriter w = new StreamWriter(path + name + ".txt");

        // LoadTxt reads back only the first line, so this round-trips only single-line text.
        w.WriteLine(tekstas);
        w.Close();
        Debug.Log("failas išsaugotas: " + path + name + ".txt");
    }

    public static string LoadTxt(string name)
    {
        string listToSend;
        StreamReader r = new StreamReader(path + name + ".txt");
        listToSend = r.ReadLine();
        Debug.Log("failas ikeltas: " + path + name + ".txt");
        r.Close();
        return listToSend;
    }
		
	public static string LoadTxtFromTxtFile(TextAsset txt)
	{
		return txt.text;
	}
}
