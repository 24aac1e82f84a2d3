/*
 * Pauses by snapshotting the listed rigidbodies, freezing them and setting the time scale to 0,
 * and resumes by restoring both. IsGamePaused is the shared flag that the swipe scripts check each
 * frame. ResumeGame relies on the snapshot and time scale saved by the last PauseGame call, so
 * calls must come in that order.
 */
using System.Collections.Generic;
using UnityEngine;

public class PauseResumeController : MonoBehaviour
{
	public static PauseResumeController instance = null;

	public static bool IsGamePaused;

	public Rigidbody[] rigidbodyTrackList;

	public TrailRenderer swipeTrail;

	List<PhysicsProperty> savedRGDstates = new List<PhysicsProperty>();

	float savedTimeScale;

	// Use this for initialization
	void Awake()
	{
		instance = this;
		IsGamePaused = false;
	}

	void Start()
	{

	}

	public void PauseGame()
	{
		SavePhysxState();
		foreach (PhysicsProperty pp in savedRGDstates)
		{
			pp.Freeze();
		}
		// The current scale is saved rather than assumed to be 1, so a slowed scale set elsewhere
		// comes back on resume.
		savedTimeScale = Time.timeScale;
		Time.timeScale = 0;
		IsGamePaused = true;
		swipeTrail.Clear();
	}

	public void ResumeGame()
	{
		foreach (PhysicsProperty pp in savedRGDstates)
		{
			pp.ResumeProperties();
		}
		IsGamePaused = false;
		Time.timeScale = savedTimeScale;
	}

	void SavePhysxState()
	{
		// Cleared first so repeated pauses do not pile up stale entries.
		savedRGDstates.Clear();
		foreach (Rigidbody rgd in rigidbodyTrackList)
		{
			PhysicsProperty pp = new PhysicsProperty();
			pp.rgd = rgd;
			pp.isKinematic = rgd.isKinematic;
			pp.useGravity = rgd.useGravity;
			pp.velocity = rgd.velocity;
			savedRGDstates.Add(pp);
		}
	}
}
