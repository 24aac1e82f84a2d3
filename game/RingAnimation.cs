/*
 * Pulses a UI element by easing its scale toward 1 each frame, then snapping it back to zero once
 * it passes 0.7.
 */
using UnityEngine;

public class RingAnimation : MonoBehaviour
{
    float scaleValue;
    void Start()
    {
        scaleValue = 0;
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<RectTransform>().localScale = Vector3.Lerp(GetComponent<RectTransform>().localScale, new Vector3(1, 1, 1), Time.deltaTime);
        if (GetComponent<RectTransform>().localScale.x > 0.7f)
            GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);

    }
}
