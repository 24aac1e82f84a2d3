using UnityEngine;

//to control time in the game - compatible with the pause controller
//currenlty just uses Time.timeScale, but this may cause problems if the game has to be paused & timed out at the same time

public class TutorialTimeController : MonoBehaviour
{
    /// <summary>
    /// Nothing in this class sets fast.
    /// </summary>
    public enum TimeState
    {
        slow, normal, fast
    }

    public static TutorialTimeController instance;
    [Range(0.0f, 1.0f)]
    public float slowDownAmount = 0.2f;

    public TimeState state = TimeState.normal;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Sets timeScale directly; calling this while paused would unpause physics time without
    /// clearing IsGamePaused.
    /// </summary>
    public void SlowDownTime()
    {
        Time.timeScale = slowDownAmount;
        state = TimeState.slow;
    }

    /// <summary>
    /// Always sets 1, dropping any slow motion in use.
    /// </summary>
    public void NormalizeTime()
    {
        Time.timeScale = 1.0f;
        state = TimeState.normal;
    }
}
