/*
 * Moves the main camera sideways along a row of stadiums, either gliding to one chosen through
 * SetTarget or following a mouse drag while no glide is running. SetTarget reads positions from
 * ProgressionManager.instance.AllStadiums, so that array must be filled before a stadium is
 * selected. A drag of more than 2 pixels in a frame hides the stadium button panel. Level numbers
 * are also sent to analytics when the app pauses or quits.
 */
using UnityEngine;

public class CameraPosition : MonoBehaviour {

    public StadiumHightlightController highlightController;

    public Transform cameraTransoform;
    private Vector3 targetPosition;
    private bool moveCamera;

    public float lastX;
    private float swipeTime;
    private float deltaX;

    private Vector3 newPostion = new Vector3(0, 0, 0);

    void OnApplicationQuit()
    {
        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("CurrentLevel", "LevelPlayed", "Levels", GameManager.GetCurrentRoundNumber());
            GoogleAnalyticsV4.instance.LogEvent("UnlockedLevel", "LevelUnlocked", "Levels", GameManager.GetUnlockedLevelNumber());
            // Only the quit path disposes the analytics instance; the pause handler sends the same
            // events and keeps it alive.
            GoogleAnalyticsV4.instance.Dispose();
        }

        UnityEngine.Analytics.Analytics.CustomEvent("gameOver", new System.Collections.Generic.Dictionary<string, object>
        {
          { "Current Level", GameManager.GetCurrentRoundNumber() },
          { "Unlocked Level", GameManager.GetUnlockedLevelNumber() }
        });
    }

    void OnApplicationPause()
    {

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("CurrentLevel", "LevelPlayed", "Levels", GameManager.GetCurrentRoundNumber());
            GoogleAnalyticsV4.instance.LogEvent("UnlockedLevel", "LevelUnlocked", "Levels", GameManager.GetUnlockedLevelNumber());
        }

        UnityEngine.Analytics.Analytics.CustomEvent("gameOver", new System.Collections.Generic.Dictionary<string, object>
        {
          { "Current Level", GameManager.GetCurrentRoundNumber() },
          { "Unlocked Level", GameManager.GetUnlockedLevelNumber() }
        });
    }

    // Use this for initialization
    void Start () {
        moveCamera = false;
        // Replaces any Inspector value, so the script always drives the main camera.
        cameraTransoform = Camera.main.transform;

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogScreen(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }

    public void SetTarget(int TargetCountry)
    {
        targetPosition = ProgressionManager.instance.AllStadiums[TargetCountry].transform.position;
        moveCamera = true;
    }

    void Update()
    {
        if(moveCamera == true) //if the gm sets move camera to TRUE
        {
            // Only x follows the target, so y and z are kept and the glide is purely horizontal.
            newPostion = new Vector3(targetPosition.x, cameraTransoform.position.y, cameraTransoform.position.z);
            // Moves at most 50 units per second, so a 100-unit gap takes about two seconds.
            cameraTransoform.position = Vector3.MoveTowards(cameraTransoform.position, newPostion, Time.deltaTime * 50); //move camera to the target position
        }
        else
        {
            SwipeDetection();
        }
        
        // Ends the glide once the camera is within 0.1 units of the target x. This check also runs
        // while dragging, against the last glide target.
        if (CloseEnough(cameraTransoform.position.x, newPostion.x))
        {
            moveCamera = false;
        }

    }

    private bool CloseEnough(float valueA, float ValueB)
    {
        if (Mathf.Abs(valueA - ValueB) < 0.1f)
        {
            return true;
        }
        return false;
    }
    //mouse move detection
    private void SwipeDetection()
    {
        if (Input.GetMouseButtonDown(0))
        {
            
            // Resets the reference at the press so the first drag frame does not jump from an old
            // mouse position.
            lastX = Input.mousePosition.x;
        }

        if (Input.GetMouseButton(0))
        {
            float swipeX = Input.mousePosition.x;
            // deltaX is the mouse movement in pixels since the previous frame.
            deltaX = swipeX - lastX;

            if (Mathf.Abs(deltaX) > 2.0f)
            {
                highlightController.HideButtonPanel();
            }
            
            // The camera moves opposite to the drag: 10 pixels to the right in a 0.02 s frame
            // moves it 1 unit left.
            cameraTransoform.Translate(Vector3.left * Time.deltaTime * deltaX * 5);

            //clamp camera
            if(cameraTransoform.position.x > 60)
            {
                // The drag keeps camera x between -85 and 60. The SetTarget glide is not clamped.
                cameraTransoform.position = new Vector3(60, cameraTransoform.position.y, cameraTransoform.position.z);
            }
            if (cameraTransoform.position.x < -85)
            {
                cameraTransoform.position = new Vector3(-85, cameraTransoform.position.y, cameraTransoform.position.z);
            }

            // Storing the current position makes the next frame's delta relative to this one.
            lastX = swipeX;
        }
    }
}
