using UnityEngine;

/// <summary>
/// Shows a short message in a popup made from the prefab at a Resources path; the popup fades and
/// removes itself.
/// </summary>
public static class PopupScript
{
    public static void SetPopup(string message, string prefabPath, float seconds, System.Action onDone = null)
    {
        GameObject popupObject = Object.Instantiate(Resources.Load<GameObject>(prefabPath));
        Popup popup = popupObject.GetComponent<Popup>();
        popup.messageTXT.text = message;
        popup.DestroyAfter(seconds, 10f, delegate (GameObject g)
        {
            if (onDone != null)
            {
                onDone();
            }
        });
    }
}
