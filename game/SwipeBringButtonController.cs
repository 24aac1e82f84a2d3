/*
 * Tracks presses of either mouse button and, for a press that starts inside the configured screen
 * band, sums the per-frame pointer movement. A swipe is judged either on release or once the press
 * lasts longer than duration seconds, and each judgement re-enables the pause button. Nothing runs
 * while the game is paused.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwipeBringButtonController : MonoBehaviour
{

	float timer = 0;

	public List<Vector3> deltaList = new List<Vector3>();

	public float duration = 0.4f;

	public Vector3 lastMousePos = new Vector3(0, 0, 0);

	public Vector3 startMousePos = new Vector3(0, 0, 0);

	public bool mousePositionValidFlag;

	public MousePosStartRegionForSwipe mouseStartRegionMode;

	/// <summary>
	/// These four fractions of screen size define the valid start area. y must lie strictly between
	/// the height bounds, and x must lie outside the width bounds. Example: widthMin 0.2 and
	/// widthMax 0.8 on a 1000 px screen accept x &lt; 200 or x &gt; 800 only.
	/// </summary>
	[Range(0, 1f)]
	public float heightMin;

	[Range(0, 1f)]
	public float heightMax;

	[Range(0, 1f)]
	public float widthMin;

	[Range(0, 1f)]
	public float widthMax;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (PauseResumeController.IsGamePaused)
		{
			return;
		}

		if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
		{
			deltaList.Clear();
			timer = 0;
			startMousePos = Input.mousePosition;
			mousePositionValidFlag = MousePositionValidForSwipe(startMousePos);
			mouseStartRegionMode = GetMousePositionregionForSwipe(startMousePos);
		}

		if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
		{
			if (!mousePositionValidFlag)
			{
				// This early return, like the ones below, skips the lastMousePos update at the end
				// of Update.
				return;
			}

			DecideSwipe();
			timer = 0;
			deltaList.Clear();
		}

		if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
		{
			if (!mousePositionValidFlag)
			{
				return;
			}
			timer += Time.deltaTime;
			// lastMousePos holds the pointer from the previous frame, so each entry is one frame's
			// movement.
			Vector3 delta = Input.mousePosition - lastMousePos;
			deltaList.Add(delta);
		}

		// A press held past duration is judged without waiting for release, and the timer
		// restarts.
		if (timer > duration)
		{
			if (!mousePositionValidFlag)
			{
				return;
			}

			DecideSwipe();
			timer = 0;
			deltaList.Clear();
		}

		lastMousePos = Input.mousePosition;
	}

	/// <summary>
	/// decide the swipe result
	/// </summary>
	void DecideSwipe()
	{
		Vector3 totalDelta = new Vector3();
		foreach (Vector3 v in deltaList)
		{
			totalDelta += v;
		}
		// Normalised to screen fractions. A left-side start needs rightward movement above 0.08 of
		// the width, which is more than 153.6 px on a 1920 px screen; a right-side start needs the
		// same distance leftward.
		totalDelta.z = 0;

		//normalize between 0 and 1
		totalDelta.x = totalDelta.x / Screen.width;
		totalDelta.y = totalDelta.y / Screen.height;

		bool validFlag = false;
		//condition formulation
		if (mouseStartRegionMode == MousePosStartRegionForSwipe.StartedFromLeftSide)
		{
			//started at left side< go towards right 
			if (totalDelta.x > 0.08f)
			{
				validFlag = true;
			}
			else
			{
				validFlag = false;
			}
		}
		else
		{
			//started at right side<go towards left
			if (totalDelta.x < -0.08f)
			{
				validFlag = true;
			}
			else
			{
				validFlag = false;
			}
		}

		UIcontroller.instance.pauseMenu_BTN.interactable = true;
	}

	bool MousePositionValidForSwipe(Vector3 mousePos)
	{
		float maxHeight = heightMax * Screen.height;
		float minHeight = heightMin * Screen.height;
		float maxWidth = widthMax * Screen.width;
		float minWidth = widthMin * Screen.width;

		if (mousePos.y > minHeight && mousePos.y < maxHeight)
		{
			if (mousePos.x < minWidth || mousePos.x > maxWidth)
			{
				//yep , stroke is valid
				return true;
			}
		}
		return false;
	}

	MousePosStartRegionForSwipe GetMousePositionregionForSwipe(Vector3 startPosMouse)
	{
		// Screen.width / 2 is integer division, so an odd width splits at the lower pixel.
		if (startPosMouse.x < (Screen.width / 2))
		{
			return MousePosStartRegionForSwipe.StartedFromLeftSide;
		}
		else
		{
			return MousePosStartRegionForSwipe.StartedFromRightSide;
		}
	}
}
