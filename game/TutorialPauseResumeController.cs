/*
 * Pauses the tutorial by storing each tracked Rigidbody's kinematic flag, gravity and velocity,
 * freezing the bodies and setting Time.timeScale to 0. ResumeGame restores both. Other tutorial
 * scripts poll the static IsGamePaused flag to skip their updates.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialPauseResumeController : MonoBehaviour
{
    private List<PhysicsProperty> savedRGDstates = new List<PhysicsProperty>();
    public Rigidbody[] rigidbodyTrackList;
    private float savedTimeScale;
    public TrailRenderer swipeTrail;

    public static bool IsGamePaused;

    public static TutorialPauseResumeController instance = null;

    void Awake()
    {
        instance = this;
        IsGamePaused = false;
    }

    // Use this for initialization
    void Start()
    {
    }

    public void PauseGame()
    {
        // Saving must come before Freeze so the stored values are the moving state, not the frozen
        // one.
        SavePhysxState();
        foreach (PhysicsProperty rgdProp in savedRGDstates)
        {
            rgdProp.Freeze();
        }
        savedTimeScale = Time.timeScale;
        Time.timeScale = 0.0f;
        IsGamePaused = true;

        swipeTrail.Clear();
    }

    public void ResumeGame()
    {
        foreach (PhysicsProperty rgdProp in savedRGDstates)
        {
            rgdProp.ResumeProperties();
        }
        IsGamePaused = false;
        // Relies on PauseGame having stored savedTimeScale first.
        Time.timeScale = savedTimeScale;
    }

    void SavePhysxState()
    {
        savedRGDstates.Clear();
        PhysicsProperty prop;
        foreach (Rigidbody rgd in rigidbodyTrackList)
        {
            prop = new PhysicsProperty();

            prop.rgd = rgd;
            prop.isKinematic = rgd.isKinematic;
            prop.useGravity = rgd.useGravity;
            prop.velocity = rgd.velocity;

            this.savedRGDstates.Add(prop);
        }
    }
}
