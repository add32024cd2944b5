/*
 * Reads and writes an int array as XML under a MonsterCollection root, one Monster element per
 * value inside Monsters. Save creates or overwrites the file; both loaders read through
 * SafeSettings.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("MonsterCollection")]
public class MonsterContainer
{
	[XmlArray("Monsters"),XmlArrayItem("Monster")]
	public int[] Monsters;
	
	public void Save(string path)
	{
		var serializer = new XmlSerializer(typeof(MonsterContainer));
		// FileMode.Create truncates an existing file.
		using(var stream = new FileStream(path, FileMode.Create))
		{
			serializer.Serialize(stream, this);
		}
	}
	
	public static MonsterContainer Load(string path)
	{
		var serializer = new XmlSerializer(typeof(MonsterContainer));
		using(var stream = new FileStream(path, FileMode.Open))
		using(var reader = XmlReader.Create(stream, SafeSettings()))
		{
			return serializer.Deserialize(reader) as MonsterContainer;
		}
	}
	
	//Loads the xml directly from the given string. Useful in combination with www.text.
	public static MonsterContainer LoadFromText(string text) 
	{
		var serializer = new XmlSerializer(typeof(MonsterContainer));
		using(var reader = XmlReader.Create(new StringReader(text), SafeSettings()))
		{
			return serializer.Deserialize(reader) as MonsterContainer;
		}
	}

	static XmlReaderSettings SafeSettings()
	{
		var settings = new XmlReaderSettings();
		// Documents carrying a DTD fail to read, and the null resolver keeps external resources
		// from being fetched.
		settings.ProhibitDtd = true;
		settings.XmlResolver = null;
		return settings;
	}
}
