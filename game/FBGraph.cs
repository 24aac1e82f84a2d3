using System;
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Runs in a fixed order: player info, then player picture, then friends, then friend pictures,
/// then scores. Each Graph query is retried once on error, and the second callback gives up.
/// </summary>
public static class FBGraph {

	/// <summary>
	/// Gets facebook data of user logged in
	/// </summary>
	public static void GetFBDataFromPlayerEntryPoint ()
	{
		// The player picture size comes from SocialController. Friend pictures are always
		// requested at 128x128.
		string query = "/me?fields=id,first_name,picture.width("+SocialController.instance.thisPlayerProfilePICx+").height("+SocialController.instance.thisPlayerProfilePICy+")";
		FB.API (query, HttpMethod.GET, GetPlayerInfoCallbackSequental);
	}
		
	//More error hacky
	static void GetPlayerInfoCallbackSequental (IGraphResult result)
	{
		// On the first error the same query is sent once more.
		// GetPlayerInfoSecondCallbackSequental logs and stops on a repeat error.
		if (result.Error != null) {
			Debug.LogError (result.Error);
			string query = "/me?fields=id,first_name,picture.width("+SocialController.instance.thisPlayerProfilePICx+").height("+SocialController.instance.thisPlayerProfilePICy+")";
			FB.API (query, HttpMethod.GET, GetPlayerInfoSecondCallbackSequental);
			return;
		}
		ProcessNonErrorResult(result);
	}

	static void GetPlayerInfoSecondCallbackSequental (IGraphResult result)
	{
		if (result.Error != null) {
			Debug.LogError (result.Error);
			return;
		}
		ProcessNonErrorResult(result);
	}

	//This does everything after the query
	static void ProcessNonErrorResult (IGraphResult result)
	{
		string tempFirstNameStorage = string.Empty;
		if(Utilities.TryGetValue<string>(result.ResultDictionary, "first_name", out tempFirstNameStorage))	
		{
			SocialPropertyManager.instance.player.fullName = tempFirstNameStorage;
			// The nickname rule is the same as for friends. One word gives that word, two to four
			// words give the last one, and five or more give the first. For example, "Ana Maria
			// Lopez" becomes "Lopez".
			string[] splitName = tempFirstNameStorage.Split(" "[0]);
			if(splitName.Length>0)
			{
                if (splitName.Length == 1)
                {
                    SocialPropertyManager.instance.player.nickName = splitName[0];
                }else if (splitName.Length == 2)
                {
                    SocialPropertyManager.instance.player.nickName = splitName[1];
                }
                else if (splitName.Length == 3)
                {
                    SocialPropertyManager.instance.player.nickName = splitName[2];
                }
                else if (splitName.Length == 4)
                {
                    SocialPropertyManager.instance.player.nickName = splitName[3];
                }
                else
                {
                    SocialPropertyManager.instance.player.nickName = splitName[0];
                }

            }
		}

		string tempID = string.Empty;
		if(Utilities.TryGetValue<string>(result.ResultDictionary, "id", out tempID))	// Get the user id
		{
			SocialPropertyManager.instance.player.userID = tempID;
		}
		
		// The picture is tried twice. The friends query starts only after a picture has loaded, so
		// if both tries fail the chain stops here.
		string playerImgUrl = GraphUtil.DeserializePictureURL (result.ResultDictionary);
		GraphUtil.LoadImgFromURL(playerImgUrl,delegate (Texture pictureTexture) {
			if(pictureTexture != null)
			{
				//We have the users FB name, nickname, ID, and ProfilePic
				SocialPropertyManager.instance.player.profilePic = pictureTexture;
				SocialController.instance.UpdateGUI(SocialController.FBdataUpdateType.playerDetailsWithoutScore);
				//Get User's Friends (if using a scoreboard)
				if(SocialController.instance.leaderboardPermission!=SocialController.LeaderboardType.fullPlayerDetailsLoginShareNoScore)
					{	// if the user has a scoreboard in the game, it's going to
	                    
						// The friends request is skipped when leaderboardPermission is
						// fullPlayerDetailsLoginShareNoScore. The limit caps the number of friends
						// returned.
						string query = "/me/friends?fields=id,first_name,picture.width(128).height(128)&limit="+ SocialController.instance.totalNumberOfFriendsAllowed;	// get friends data of the user
						FB.API(query, HttpMethod.GET, GetFriendsCallbackSequental);
					}
					
			}
			else{
				//try a second time to load the image
				GraphUtil.LoadImgFromURL(playerImgUrl, delegate (Texture pictureTexture2) {
					if(pictureTexture2 != null)
					{
						//We have the users FB name, nickname, ID, and ProfilePic
						SocialPropertyManager.instance.player.profilePic = pictureTexture2;
						SocialController.instance.UpdateGUI(SocialController.FBdataUpdateType.playerDetailsWithoutScore);
					//Get User's Friends (if using a scoreboard)
						if(SocialController.instance.leaderboardPermission!=SocialController.LeaderboardType.fullPlayerDetailsLoginShareNoScore)
						{	// if the user has a scoreboard in the game, it's going to

							string query = "/me/friends?fields=id,first_name,picture.width(128).height(128)&limit="+ SocialController.instance.totalNumberOfFriendsAllowed;	// get friends data of the user
							FB.API(query, HttpMethod.GET, GetFriendsCallbackSequental);
						}
					}
				});
			}
		});
	}
	
	//Hacky: callback functions for getting data sequentially (avoid error: from calling FB functions within the callback of another function)
    //gets friends, quick
	static void GetFriendsCallbackSequental (IGraphResult result) {	// callback function for getting friends data
		if (result.Error != null) {
			Debug.LogError (result.Error);
			string query = "/me/friends?fields=id,first_name,picture.width(128).height(128)&limit="+ SocialController.instance.totalNumberOfFriendsAllowed;
			FB.API(query, HttpMethod.GET, GetFriendsSecondCallbackSequental);
			return;
		}

		object outResults;
		if(result.ResultDictionary.TryGetValue("data", out outResults))
		{
			List<object> friends = (List<object>) outResults;
			ProcessFriendObjectsSequental(friends);
		}
	}
	
	static void GetFriendsSecondCallbackSequental (IGraphResult result) {	// callback function for getting friends data
		if (result.Error != null) {
			Debug.LogError (result.Error);
			return;
		}
		object outResults;
		if(result.ResultDictionary.TryGetValue("data", out outResults))
		{
			List<object> friends = (List<object>)  outResults;
			ProcessFriendObjectsSequental(friends);
		}
	}
	
	//Get all the images of the user's friends on fb
    //Decided to call this in sequence to the gathering of their profile pictures
	static void ProcessFriendObjectsSequental (List<object> friendObjectsList) {
		// The list and both counters are reset before any image is requested, so the count starts
		// from zero for this batch.
		SocialPropertyManager.instance.friends.Clear ();
		// The scores query fires when processRecord reaches this count, that is, once every
		// friend picture has loaded or failed twice; an empty list goes on to the scores at once.
		totalRecord = friendObjectsList.Count;
		processRecord = 0;
		if(totalRecord == 0)
		{
			SocialController.instance.UpdateGUI(SocialController.FBdataUpdateType.friendsDetailsWithoutScore);
			FB.API("/app/scores?fields=score,user.limit("+SocialController.instance.scoreQueryMaxFriendNumber+")", HttpMethod.GET, GetScoresCallbackSequental);
		}
		//create friends using the friendList count
		foreach (object entry in friendObjectsList) {
			SocialIdentity friendIdentity = new SocialIdentity();

			var dictionary = entry as Dictionary<string, object>;
			
			friendIdentity.fullName = dictionary ["first_name"] as string;
			string[] splitName = friendIdentity.fullName.Split(" "[0]);
			if(splitName.Length>0)
			{
                if (splitName.Length == 1)
                {
                    friendIdentity.nickName = splitName[0];
                }else if (splitName.Length == 2)
                {
                    friendIdentity.nickName = splitName[1];
                }
                else if (splitName.Length == 3)
                {
                    friendIdentity.nickName = splitName[2];
                }
                else if (splitName.Length == 4)
                {
                    friendIdentity.nickName = splitName[3];
                }
                else
                {
                    friendIdentity.nickName = splitName[0];
                }

            }
			string staticID = dictionary ["id"] as string;
			friendIdentity.userID = staticID;
			
			//Load the Image
			string friendImgUrl = GraphUtil.DeserializePictureURL (dictionary);
			// friendIdentity is passed through, so the picture lands on the same object that is
			// added to the list below.
			GraphUtil.LoadImgFromURL(friendImgUrl,friendIdentity, delegate (Texture pictureTexture, SocialIdentity idTrial1) {
				if(pictureTexture != null)
				{
					idTrial1.profilePic = pictureTexture;
					processRecord++;
					if(processRecord == totalRecord)
					{
						SocialController.instance.UpdateGUI(SocialController.FBdataUpdateType.friendsDetailsWithoutScore);
						//Go on to the scores
						string query = "/app/scores?fields=score,user.limit("+SocialController.instance.scoreQueryMaxFriendNumber+")";
						FB.API(query, HttpMethod.GET, GetScoresCallbackSequental);// get score of users and their friends
					}
				}
				else
				{
					GraphUtil.LoadImgFromURL(friendImgUrl,friendIdentity,  delegate (Texture pictureTexture2, SocialIdentity idTrial2) {
						if(pictureTexture2 != null)
						{
							idTrial2.profilePic = pictureTexture2;
						}
						// A picture that failed twice still counts; the scores phase tries it again by ID.
						processRecord++;
						if(processRecord == totalRecord)
						{
							SocialController.instance.UpdateGUI(SocialController.FBdataUpdateType.friendsDetailsWithoutScore);
							//Go on to the scores
							string query = "/app/scores?fields=score,user.limit("+SocialController.instance.scoreQueryMaxFriendNumber+")";
							FB.API(query, HttpMethod.GET, GetScoresCallbackSequental);// get score of users and their friends
						}
					});
				}
			});
			// The friend is added whether or not the picture load succeeds.
			SocialPropertyManager.instance.friends.Add(friendIdentity);
		}
	}
	
    //Call this a second time if the scores have an error
	static void GetScoresCallbackSequental (IGraphResult result) {	// callback function for getting scores of users' friends
		if (result.Error != null) {
			Debug.LogError (result.Error);
			string query = "/app/scores?fields=score,user.limit("+SocialController.instance.scoreQueryMaxFriendNumber+")";
			FB.API(query, HttpMethod.GET, GetScoresSecondCallbackSequental);
			return;
		}

		// If there is no "data" key this stays empty, ParseScoresData does nothing, and the GUI is
		// still refreshed.
		List<object> scoresResponses = new List<object>();
		object outResults;
		if(result.ResultDictionary.TryGetValue("data", out outResults))
		{
			scoresResponses = (List<object>) outResults;
		}
		
		ParseScoresData (scoresResponses);
        
        //refresh GUI
        SocialController.instance.UpdateGUI (SocialController.FBdataUpdateType.fullDataGotAparent);
	}
	
	static void GetScoresSecondCallbackSequental (IGraphResult result) {	// callback function for getting scores of users' friends
		if (result.Error != null) {
			Debug.LogError (result.Error);
			return;
		}
		List<object> scoresResponses = new List<object>();
		
		object outResults;
		if(result.ResultDictionary.TryGetValue("data", out outResults))
		{
			scoresResponses = (List<object>) outResults;
		}
		
		ParseScoresData (scoresResponses);
		
		//refresh
		SocialController.instance.UpdateGUI (SocialController.FBdataUpdateType.fullDataGotAparent);
	}
	
	static void ParseScoresData(List<object> scoresResponse) {	// make structure to handle score responses
		foreach (object data in scoresResponse) {
	
			var dictionary = (Dictionary<string, object>)data;
			var subDictionary = (Dictionary<string, object> ) dictionary ["user"];
			string Id_USR = (string)subDictionary ["id"];
			int scoreTemp = GraphUtil.GetScoreFromEntry(dictionary);
			//Hacky section: If the ID is that of the user, save to local Field instead of a user's score as well
			//Also Make sure the user fb Score is the highest
			if(Equals(Id_USR, AccessToken.CurrentAccessToken.UserId))
			{
				//Save the new Highscore to facebook
				int tempHigh = GraphUtil.GetScoreFromEntry(dictionary);
				// The local best wins. For example, if Graph has 40 and the local best is 55, then
				// 55 is posted. If Graph has 70 and the local best is 55, the local best becomes
				// 70. Posting reruns the whole chain, which stops posting once the two are equal.
				if(tempHigh < SocialPropertyManager.FBuserHighscore)
				{
					FBShare.PostScore(SocialPropertyManager.FBuserHighscore);
				}else if(tempHigh > SocialPropertyManager.FBuserHighscore){
					SocialPropertyManager.FBuserHighscore = tempHigh;
				}
				//Save to Playerpref
				SocialController.UpdatePlayerPref();
				// The player's displayed score is always the local best, never the raw Graph
				// value.
				SocialPropertyManager.instance.player.score = SocialPropertyManager.FBuserHighscore;
			}
			else
            {
                // Every other ID updates its matching entry in the friends list.
                SocialPropertyManager.instance.UpdateScoreOfThisID(Id_USR, scoreTemp);
            }
			//finally check if it has a profile pic, if not, add it
			if(!SocialPropertyManager.instance.HasUserHasProfilePicByID(Id_USR))
			{
				// This covers IDs whose picture failed earlier or that are missing from the
				// friends list. The picture is fetched by ID, and every success refreshes the GUI.
				LoadFriendImgFromID(Id_USR, 
					delegate (Texture pictureTexture) {
						if(pictureTexture != null)
						{
							SocialPropertyManager.instance.UpdateProfilePICbyID(Id_USR, pictureTexture);
							SocialController.instance.UpdateGUI(SocialController.FBdataUpdateType.fullDataGotAparent);
						}
						else{
							LoadFriendImgFromID(Id_USR, 
								delegate(Texture pictureTexture2) 
								{
									if(pictureTexture2 != null)
									{
										SocialPropertyManager.instance.UpdateProfilePICbyID(Id_USR, pictureTexture2);
										SocialController.instance.UpdateGUI(SocialController.FBdataUpdateType.fullDataGotAparent);
									}
								});
						}
				});
			}
		}

        // This is written once after all entries, so it holds the best value seen across the whole
        // response.
        UnityEngine.PlayerPrefs.SetInt("HighScoreFB", SocialPropertyManager.FBuserHighscore);
    }

	//Loads the profile picture of a user directly by their ID
	static void LoadFriendImgFromID(string userID, System.Action<Texture> callback)
	{
		// On an error or a missing texture the callback gets null.
		FB.API(GraphUtil.GetPictureQuery(userID,128,128), HttpMethod.GET,
            (IGraphResult result) =>
            {
                if (result.Error != null)
                {
                    Debug.LogError(result.Error + ": for friend " + userID);
                    callback(null);
                    return;
                }

                if (result.Texture == null)
                {
                    callback(null);
                    return;
                }
                callback(result.Texture);
            });
    }

    //All the Hacky sequental variables for collecting data
    static int totalRecord = 0;
    /// <summary>
    /// These counters are shared by every run. ProcessFriendObjectsSequental resets them, so only
    /// one friend load should be in flight at a time.
    /// </summary>
    static int processRecord = 0;
}
