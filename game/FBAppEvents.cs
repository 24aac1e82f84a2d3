using Facebook.Unity;

public static class FBAppEvents
{
    /// <summary>
    /// Logs the app's launch to Facebook's analytics.
    /// </summary>
    public static void LaunchEvent()
    {
        FB.LogAppEvent(AppEventName.ActivatedApp);
    }
}
