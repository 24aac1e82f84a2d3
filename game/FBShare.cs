using System;
using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;

public  static class FBShare {
	
	/// <summary>
	/// Share Callback system
	/// </summary>
	static System.Action<bool,string> shareCallbackSaved;
	
	/// <summary>
	/// Shares the brag with the game link and picture
	/// </summary>
	/// <param name="callback">Callback.</param>
	public static void ShareBrag (System.Action<bool,string> callback) {
		
		// There is only one saved callback. A second ShareBrag before the first result replaces
		// it, so only the latest caller hears back.
		shareCallbackSaved = callback;
		
		string link = null, picture = null;
		int score = 0;
		string name = null, caption = null;
		link =  SocialController.instance.gameLink;
		picture =  SocialController.instance.pictureLink;
		score = 10;
		name = "Robi Spin Challenge";
		caption = "I just scored "+score+" !";
		
		// System.Uri throws if gameLink or pictureLink is null or not a valid absolute URI.
		FB.ShareLink(new System.Uri(link), name, caption, new System.Uri(picture), ShareCallback);	// show dialog to share name and caption and picture
	}
	
	/// <summary>
	/// Raises the share callback event. (Process if the process failed or succeeded)
	/// </summary>
	/// <param name="result">Result.</param>
	static void ShareCallback (IShareResult result) {
		
		if (result.Error != null)	// if share failed
        {
			Debug.LogError (result.Error);
			if(shareCallbackSaved!=null)
			{
				// The result's text is appended so the caller can see what failed.
				shareCallbackSaved(false,"SHARE_ERROR: "+result);
			}
			return;
		}
		if(shareCallbackSaved!=null)
		{
			shareCallbackSaved(true,"SHARE_SUCCESS");
		}
	}
	
	/// <summary>
	/// Posts score to the facebook page
	/// </summary>
	/// <param name="score">Score.</param>
	/// <param name="callback">Callback.</param>
	public static void PostScore (int score, System.Action callback) {
		// Without publish permission nothing is posted until the user grants it.
		if (FBLogin.HavePublishActions) {
			Dictionary<string, string> formData = new Dictionary<string, string> ();
			formData ["score"] = score.ToString ();
			// The callback runs whether or not the POST succeeded. The full Graph chain then
			// reruns and reads the stored score back.
			FB.API("/me/scores",HttpMethod.POST, delegate(IGraphResult result) {
				if (callback != null) {
					callback ();
				}
				FBGraph.GetFBDataFromPlayerEntryPoint ();
			},formData);
		} else {
			// After the popup, the user is prompted for permission. On a grant this retries
			// with the same callback.
			PopupScript.SetPopup("Prompting for Permissions.....",SocialController.instance.popUpPrefabPath,4f, () => {
				//call this function again once we have the publish actions.
				FBLogin.PromptForPublish(() => {	// prompt for publish permission
					if(FBLogin.HavePublishActions)
					{
						PostScore(score, callback);
					}
				});
			});
		}
	}
	
	
	/// <summary>
	/// Posts score to the facebook page without callback
	/// </summary>
	/// <param name="score">Score.</param>
	public static void PostScore (int score) {

		// If permission is still missing after the prompt, nothing is posted and nothing is
		// retried.
		if (FBLogin.HavePublishActions) {
			Dictionary<string, string> formData = new Dictionary<string, string> ();
			formData ["score"] = score.ToString ();
			FB.API("/me/scores",HttpMethod.POST, delegate(IGraphResult result) {
				FBGraph.GetFBDataFromPlayerEntryPoint ();
			},formData);
		} else {
			PopupScript.SetPopup("Prompting for Permissions.....",SocialController.instance.popUpPrefabPath,4f, () => {
                //call this function again once we have the publish actions.
				FBLogin.PromptForPublish(() => {	// prompt for publish permission
					if(FBLogin.HavePublishActions)
					{
						PostScore(score);
					}
				});
			});


		}
    }
}
