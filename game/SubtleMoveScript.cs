/*
 * Moves the object back and forth, drifting at 10 × (x, y) units per second and reversing every 10
 * seconds. For example, x = 1 covers 100 units each way.
 */
using UnityEngine;

public class SubtleMoveScript : MonoBehaviour {

    public int x;
    public int y;

    private bool isMoving;

	// Use this for initialization
	void Start ()
    {
        isMoving = true;
        // Repeats every 10 seconds with no initial delay and only flips the direction flag.
        InvokeRepeating("StopMoving", 0, 10);
	}

    // Update is called once per frame
    void Update()
    {
        if (isMoving == true)
        {
            transform.Translate(x * 10 * Time.deltaTime, y * 10 * Time.deltaTime, 0);
        }
        else
        {
            transform.Translate(-x * 10 * Time.deltaTime, -y * 10 * Time.deltaTime, 0);
        }

    }

    void StopMoving()
    {
        isMoving = !isMoving;
    }
}
