using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;

/// <summary>
/// Asks Facebook for the read permissions the leaderboard needs, or for the publish permission that
/// posting a score needs, then calls back whatever the user answered.
/// </summary>
public static class FBLogin
{
    private static readonly List<string> readPermissions = new List<string> { "public_profile", "user_friends" };
    private static readonly List<string> publishPermissions = new List<string> { "publish_actions" };

    public static bool HavePublishActions
    {
        get { return FB.IsLoggedIn && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"); }
    }

    public static void PromptForLogin(Action callback)
    {
        FB.LogInWithReadPermissions(readPermissions, delegate (ILoginResult result)
        {
            if (callback != null)
            {
                callback();
            }
        });
    }

    public static void PromptForPublish(Action callback)
    {
        FB.LogInWithPublishPermissions(publishPermissions, delegate (ILoginResult result)
        {
            if (callback != null)
            {
                callback();
            }
        });
    }
}
