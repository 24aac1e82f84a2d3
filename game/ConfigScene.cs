/*
 * Maps leaderboard XML shaped as players, then player, then no, name and score elements onto
 * objects through XmlSerializer attributes. ConfigScene.Load reads a file on disk into a list
 * holding every player, with each field kept as text.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

public class Player
{

	[XmlElement(ElementName = "no")]
	public string No { get; set; }

	[XmlElement(ElementName = "name")]
	public string Name { get; set; }

	[XmlElement(ElementName = "score")]
	public string Score { get; set; }
}

[XmlRoot(ElementName = "players")]
public class Players
{

	[XmlElement(ElementName = "player")]
	public Player player { get; set; }
}

/// <summary>
/// The leaderboard XML that SrvControl.DownloadXMLfile saves: every player element of the file.
/// </summary>
[XmlRoot(ElementName = "players")]
public class ConfigScene
{
	[XmlElement(ElementName = "player")]
	public List<Player> players = new List<Player>();

	public static ConfigScene Load(string path)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(ConfigScene));
		// FileMode.Open throws if the file is missing; the using block closes the stream once
		// deserializing returns.
		using (FileStream stream = new FileStream(path, FileMode.Open))
		{
			return serializer.Deserialize(stream) as ConfigScene;
		}
	}
}
