/*
 * Keeps the last-awoken instance in a static field for other code to reach. UpdateUI copies the
 * player and friends from SocialPropertyManager into the panel. The login, share and invite
 * buttons hand ShowAnswer to SocialController, which writes the reply into answerText whether or
 * not it succeeded.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's Facebook panel: its buttons go through SocialController, and it shows the player and
/// friends that SocialPropertyManager holds.
/// </summary>
public class FBUIHandler : MonoBehaviour
{
    public static FBUIHandler instance;

    public Text playerName, playerScore, answerText;
    public RawImage playerPicture;
    public Text[] friendNames, friendScores;
    public RawImage[] friendPictures;

    void Awake()
    {
        instance = this;
    }

    public void UpdateUI()
    {
        SocialPropertyManager spm = SocialPropertyManager.instance;
        playerName.text = spm.player.nickName;
        playerScore.text = spm.player.score.ToString();
        playerPicture.texture = spm.player.profilePic;
        // Slots follow the order of spm.friends. With 5 slots and 3 friends, slots 3 and 4 get
        // empty text and no picture. friendScores and friendPictures must be at least as long as
        // friendNames, or indexing them throws.
        for (int i = 0; i < friendNames.Length; i++)
        {
            bool listed = i < spm.friends.Count;
            friendNames[i].text = listed ? spm.friends[i].nickName : string.Empty;
            friendScores[i].text = listed ? spm.friends[i].score.ToString() : string.Empty;
            friendPictures[i].texture = listed ? spm.friends[i].profilePic : null;
        }
    }

    public void PressLoginButton()
    {
        SocialController.instance.LoginFB(ShowAnswer);
    }

    public void PressShareButton()
    {
        SocialController.instance.ShareFB(ShowAnswer);
    }

    public void PressInviteButton()
    {
        SocialController.instance.InviteFriends(ShowAnswer);
    }

    /// <summary>
    /// The success flag is ignored, so failures and successes look alike apart from the text.
    /// </summary>
    void ShowAnswer(bool success, string answer)
    {
        answerText.text = answer;
    }
}
