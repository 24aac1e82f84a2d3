using UnityEngine;

public class SwipeTrailController : MonoBehaviour
{
	public Transform target;

	public Camera uiCam;

	public float aheadDist = 0.8f;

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

		// Projected at aheadDist beyond the near clip plane so the trail sits in front of the UI
		// camera.
		Vector3 mousePointvec = new Vector3(Input.mousePosition.x, Input.mousePosition.y, uiCam.nearClipPlane + aheadDist);
		Vector3 trailWorld = uiCam.ScreenToWorldPoint(mousePointvec);
		target.position = trailWorld;
	}
}
