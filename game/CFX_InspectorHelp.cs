using UnityEngine;

/// <summary>
/// Helpful info for the inspector
/// </summary>
public class CFX_InspectorHelp : MonoBehaviour
{
	#region PUBLIC FIELDS

	/// <summary>
	/// The instance is locked, so that the message gets always shown
	/// </summary>
	public bool Locked;

	public string Title;
	public string HelpText;

	public int MsgType;

	#endregion

	/// <summary>
	/// Unlocks editing. Make any changes and don't forget to turn it back off!
	/// </summary>
	[ContextMenu("Unlock editing")]
	void Unlock()
	{
		// Reachable only from the Inspector context menu; nothing in this class sets Locked back
		// to true.
		Locked = false;
	}
}
