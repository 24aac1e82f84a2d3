using UnityEngine;


public static class CricketExtensions
{
    /// <summary>
    /// Changes active state only when the hierarchy state differs.
    /// </summary>
    public static void SetActiveSWT(this GameObject obj, bool flag)
    {
        if (flag)
        {
            if (!obj.activeInHierarchy)
            {
                obj.SetActive(true);
            }
        }
        else
        {
            if (obj.activeInHierarchy)
            {
                obj.SetActive(false);
            }
        }
    }

    public static float LerpSWT(float minInterpolator, float maxInterpolator, float minValue, float maxValue, float currentInterpolator)
    {
        currentInterpolator = Mathf.Clamp(currentInterpolator, minInterpolator, maxInterpolator);

        // Maps the interpolator range onto the value range, then clamps. For example, 0..2 to
        // 0..10 at 1 gives 5.
        float lerpedValue = minValue + ((maxValue - minValue) / (maxInterpolator - minInterpolator)) * (currentInterpolator - minInterpolator);
        //clamp it between max and min
        lerpedValue = Mathf.Clamp(lerpedValue, minValue, maxValue);

        return lerpedValue;
    }
}
