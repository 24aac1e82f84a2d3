/*
 * Spins the object about its Y axis at yRotationValue degrees per second, and stops while the
 * tutorial is paused.
 */
using UnityEngine;

public class TutorialMarkerRotator : MonoBehaviour
{
    public float yRotationValue = 3.0f;
    // Use this for initialization
    void Awake()
    {

    }
    void Start()
    {

    }

    void Update()
    {
        if (TutorialPauseResumeController.IsGamePaused)
        {
            return;
        }
        this.transform.Rotate(0.0f, yRotationValue * Time.deltaTime, 0.0f);
    }
}
