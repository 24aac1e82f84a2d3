/*
 * Spins the object about its Y axis at 100 degrees per second, and halts while the game is paused.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{

    Vector3 angle;
    void Start()
    {
        angle = transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        if (PauseResumeController.IsGamePaused == true)
            return;
        angle.y += Time.deltaTime * 100;
        transform.eulerAngles = angle;
    }
}
