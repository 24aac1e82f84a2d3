/*
 * Opens the Facebook app request dialog to invite or challenge friends, and reports the outcome
 * through AppRequestCallback. RequestChallenge2 stores its caller's callback in
 * inviteCallbackSaved, the static field that AppRequestCallback reads. RequestChallenge leaves
 * that field unchanged, so its result goes to whatever callback was last stored, or to none. The
 * outcome is a success flag plus a status string.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;


public static class FBRequest 
{
	/// <summary>
	/// The Invite / Friend Request callback
	/// </summary>
    private static System.Action<bool, string> inviteCallbackSaved;

    /// <summary>
    /// Requests challenge with friends based.
    /// When no score, it opens the window to invite for a new game, when the score is greater than 0, you can invite for a challenge
    /// </summary>
    public static void RequestChallenge ()
    {
		List<string> toUsers= null;
		string message , title;
        string data = string.Empty;
		// A nonzero score sends an empty recipient list and a challenge_score payload; a zero
		// score sends null recipients and empty data.
		if(SocialPropertyManager.instance.player.score!=0)
		{
			title = "Play Robi Spin Challenge!";
			message = "Spin the ball and drop wicket!";
			toUsers = new List<string>();
			data = "{\"challenge_score\":"+10+"}";
		}
		else
		{
			title = "Play Robi Spin Challenge!";
			message = "Spin the ball and drop wicket!";
		}
        FB.AppRequest(message, toUsers, null, null, null, data, title, AppRequestCallback);
    }

    public static void RequestChallenge2(System.Action<bool,string> callback)
    {
        inviteCallbackSaved = callback;

		List<string> toUsers= null;
		string message , title;
		string data = string.Empty;
		title = "Robi spin challenge!";
		message = "I just scored "+10+"! Can you beat me?";
		toUsers = new List<string>();
		toUsers.Add("");
		data = "{\"challenge_score\":"+10+"}";
		FB.AppRequest(message, null, null, null, null, data, title, AppRequestCallback);
    }

    private static void AppRequestCallback (IAppRequestResult result) {
        if(result.Error != null)
        {
            Debug.LogError(result.Error);
            if (inviteCallbackSaved != null)
            {
                inviteCallbackSaved(false, "INVTIE_FAILED");
            }
            return;
        }
        object obj = null;
        // An error reports false; a cancelled key reports true with the cancelled status; a
        // request key shows a three-second popup and reports success. A result with neither key
        // calls nothing.
        if (result.ResultDictionary.TryGetValue("cancelled", out obj))
        {
            if (inviteCallbackSaved != null)
            {
                inviteCallbackSaved(true,"INVTIE_CANCELLED");
            }
        }
        else if (result.ResultDictionary.TryGetValue("request", out obj))
        {
			PopupScript.SetPopup("Request Sent",SocialController.instance.popUpPrefabPath,3f);
			if (inviteCallbackSaved != null)
            {
                inviteCallbackSaved(true, "INVTIE_SUCCESS");
            }
        }
    }
}
