using System.Xml.Serialization;

/// <summary>
/// XML shape of one player; element names must match the server tags exactly.
/// </summary>
public class Player
{

	[XmlElement(ElementName = "no")]
	public string No { get; set; }

	[XmlElement(ElementName = "name")]
	public string Name { get; set; }

	[XmlElement(ElementName = "score")]
	public string Score { get; set; }
}

/// <summary>
/// Root maps a single player element, not a list.
/// </summary>
[XmlRoot(ElementName = "players")]
public class Players
{

	[XmlElement(ElementName = "player")]
	public Player player { get; set; }
}
