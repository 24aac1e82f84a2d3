/*
 * Switches the global Time.timeScale between slowDownAmount and 1 and records which one is active
 * in state; with 0.2, everything runs at a fifth of normal speed.
 */
using UnityEngine;

public class TimeController : MonoBehaviour
{

	public static TimeController instance;

	[Range(0f, 1f)]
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

	public void SlowDownTime()
	{
		Time.timeScale = slowDownAmount;
		state = TimeState.slow;
	}

	public void NormalizeTime()
	{
		Time.timeScale = 1f;
		state = TimeState.normal;
	}

	public enum TimeState
	{
		slow,
		normal,
		fast
	}
}
