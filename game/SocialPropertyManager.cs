using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;


/// <summary>
/// Social identity. The sub-definition of SPM - only thing SPM does is containing, keeping an array of these structures.
/// Each identity data contains variables: score, profile pic -texture type pic data required to be minimized and seen (replicated for size down...)
/// full name, nickname, and ID (ID is the key for all to store. since scripts is working with this IDs for identatication and storage, it is better not to change it BTW)
/// </summary>
[System.Serializable]
public class SocialIdentity
{
	/// <summary>
	/// This is -99 until a score is loaded.
	/// </summary>
	public int score;
	public Texture profilePic;
	public string fullName;
	public string nickName;
	/// <summary>
	/// userID is the key for every lookup in SocialPropertyManager. The "NONE" defaults mark fields
	/// not yet loaded.
	/// </summary>
	public string userID;
	
	public SocialIdentity()
	{
		score = -99; //default error -99, this is not an fatal error!,never has effect, you may use this!
		profilePic = null;
		fullName = "NONE";
		nickName = "NONE";
		userID = "NONE";
	}
}

/// <summary>
/// Social property manager - In layman's terms, archieving for data. Mostly used transparently and automatically within coded. 
/// </summary>
public class SocialPropertyManager : MonoBehaviour
{

	/// <summary>
	/// The instance - singleton call for static caller scripts
	/// </summary>
	public static SocialPropertyManager instance;

	/// <summary>
	/// The player property. A player designated variables, this structure contains data which is unique not valid for the total archive
	/// </summary>
	public SocialIdentity player = new SocialIdentity(); //player is the a SPC

	/// <summary>
	/// the friends have purpose for listing well... friends (with FB registering)
	/// </summary>
	public List<SocialIdentity> friends = new List<SocialIdentity>();
	public SocialIdentity rivalFriend = new SocialIdentity();

	/// <summary>
	/// The ** is actually a temp variable. you should/can not, do not even attempt to save this static int. its automatically saved whenever there is an end defined at the SPC script...
	/// </summary>
	public static int FBuserScoreThisMatch = 0;

	/// <summary>
	/// The highscore - this is also temp. will be saved at back-end (SPC script) automatically
	/// </summary>
	public static int FBuserHighscore = 0;

	/// <summary>
	/// compare function. this is a sorter in ascending order within this script. Sorted the playerprop based at the scores. Will be called everytime a smaller/bigger etc change occurs at SPC
	/// </summary>
	private void SortByScore()
	{


		// Ascending order with null entries first, so the highest score ends up last. This is
		// called only when the player is appended.
		friends.Sort(delegate(SocialIdentity x, SocialIdentity y)
		          {
			if (x == null && y == null) return 0;
			else if (x == null) return -1;
			else if (y == null) return 1;
			else return x.score.CompareTo(y.score);
		}
		);
	}
	
	
	/// <summary>
	/// Awake this instance - default singleton parameters.
	/// </summary>
	void Awake()
	{
		// The kept instance stays when a copy comes with its scene again.
		if (instance == null)
			instance = this;
		
	}
	
	/// <summary>
	/// Start this instance. every time called, new match and saving this nefore the function is being used
	/// </summary>
	void Start()
	{
		FBuserScoreThisMatch = 0;
		
	}
	
	/// <summary>
	/// I cant even remember why I put update here BUT its anyway...
	/// </summary>
	void Update()
	{
		
	}
	

	// -------------------------EXPORTED FUNCTIONS WHICH VALID FROM OUTSIDE!!!




	/// <summary>
	/// Hases the user found by the ID. This function is always called with 'foreach' identity type array foreach type declaration.
	/// Checks the everyuser and tries to seek.
	/// </summary>
	/// <returns><c>true</c>, if user found by I was hased, <c>false</c> otherwise.</returns>
	/// <param name="ID">ID.</param>
	public bool HasUserFoundByID(string ID)
	{
		bool found = false;
		// This is a linear scan that stops at the first match. An empty list gives false.
		foreach (SocialIdentity si in friends)
		{
			if (si.userID == ID)
			{
				found = true;
				break;
			}
		}
		return found;
	}

	/// <summary>
	/// Hases the user profile pic by the ID. This function is used as an encapsulation of HasUSerFoundByID
	/// </summary>
	/// <returns><c>true</c>, if user has profile pic by I was hased, <c>false</c> otherwise.</returns>
	/// <param name="ID">ID.</param>
	public bool HasUserHasProfilePicByID(string ID)
	{
		// This returns false both when no entry has this ID and when the first entry with it has
		// no picture.
		bool hasPicture = false;
		foreach (SocialIdentity si in friends)
		{
			if (si.userID == ID)
			{
				if (si.profilePic == null)
				{
					hasPicture = false;
				}
				else
				{
					hasPicture = true;
				}
				break;
			}
		}
		return hasPicture;
	}

	/// <summary>
	/// Updates the profile p iby the ID. This function changes/updated the profile picture texture of people who are exsists within the socialpropertyArray via their ID as keyboard :D
	/// </summary>
	/// <param name="ID">ID.</param>
	/// <param name="tex">Tex.</param>
	public void UpdateProfilePICbyID(string ID, Texture tex)
	{

		// Only the first entry with this ID is changed. An unknown ID is ignored without notice.
		foreach (SocialIdentity si in friends)
		{
			if (si.userID == ID)
			{
				si.profilePic = tex;
					break;
			}
		}

	}

	/// <summary>
	/// Updates the score ofthis I d. This function is simply a GETSCORE OF A USER in more spec way, You just store a data, no return back, so indirect storage and read is there to use.
	/// Still, this is better method to let game know about number when player lost or won etc.
	/// </summary>
	/// <param name="ID">ID.</param>
	/// <param name="score">Score.</param>
	public void UpdateScoreOfThisID(string ID, int score)
	{

		// Only the first matching entry is updated, and the list is not re-sorted, so the order
		// can go stale until the next sort.
		foreach (SocialIdentity si in friends)
		{
			if (si.userID == ID)
			{
				si.score = score;
				break;
			}
		}
	}



	/// <summary>
	/// Players the friend join. Yeah weird name but there is no harm in using directly since it IS USED all FUNCTION SEPARATELY IN OWN-CLASS,
	/// and called from SPC's public function at the bottom.
	/// This simple effects player states in leaderboard - updates after every init-sequencer for the leaderboards...
	/// </summary>
	public void PlayerFriendJoin()
	{
		bool playerListed = false;
		foreach (SocialIdentity si in friends)
		{
			// If the player is already listed, the player's fields are copied into that entry.
			if (si.userID == player.userID)
			{
				
				
				si.fullName = player.fullName;
				si.nickName = player.nickName;
				si.profilePic = player.profilePic;
				si.score = player.score;
				si.userID = player.userID;
				playerListed = true;
				break;
			}
			else continue;
			
		}
		if (!playerListed)
		{
			// Otherwise the player object itself is added, not a copy, so later changes to player
			// show through this entry. The list is sorted only on this add.
			friends.Add(player);
			SortByScore();
		}
		
		
	}




}
