/*
 * Exposes the ShotTriggers group through a static instance set in Awake.
 */
using UnityEngine;

public class TutorialShotTriggerController : MonoBehaviour
{

    public Transform ShotTriggers;
    public static TutorialShotTriggerController instance;

    void Awake()
    {
        instance = this;
    }
}
