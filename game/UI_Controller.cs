/*
 * Keeps the last-awoken instance for other code, which calls BringRegistrationPanel to activate
 * the registration panel.
 */
using UnityEngine;

/// <summary>
/// Main menu panels.
/// </summary>
public class UI_Controller : MonoBehaviour
{
    public static UI_Controller instance;

    public GameObject registrationPanel;

    void Awake()
    {
        instance = this;
    }

    public void BringRegistrationPanel()
    {
        registrationPanel.SetActive(true);
    }
}
