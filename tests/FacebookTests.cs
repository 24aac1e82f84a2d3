/*
 * Drives the Facebook features of the menu through SocialGraph, whose friends, scores and
 * dialog-cancel setting each test arranges before logging in. The constructor seeds two friends
 * and two scores. LogIn opens the menu, picks a leaderboard mode, clicks the Facebook button and
 * waits for the login to settle; the tests then read the FBAnswer and popup texts,
 * SocialPropertyManager and PlayerPrefs. Score tests call SocialController and FBShare directly
 * and compare the locally stored high score with the score held in SocialGraph.
 */
using System.Linq;
using Facebook.Unity;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FacebookTests : GameTest
{
    public FacebookTests()
    {
        SocialGraph.AddFriend("2001", "Rafi Ahmed");
        SocialGraph.AddFriend("2002", "Mita Khan");
        // Only one friend gets a score, so the login test can check that this 120 reaches that
        // friend while the player's own 40 shows in FBPlayerScore and HighScoreFB.
        SocialGraph.Scores["2001"] = 120;
        SocialGraph.Scores[SocialGraph.Me.id] = 40;
        // An empty value lets every dialog go through; tests that need a cancellation overwrite it
        // before logging in.
        SocialGraph.CancelDialogs = string.Empty;
    }

    void LogIn(SocialController.LeaderboardType mode = SocialController.LeaderboardType.nonRealtimeLeaderboard)
    {
        Start(Scenes.Menu);
        // The menu scene must already be running for SocialController.instance to be set, and the
        // mode has to be in place before the click that logs in.
        SocialController.instance.leaderboardPermission = mode;
        // The 0.2 second wait gives the login time to finish before any assert reads its results.
        Run("click FacebookButton", "wait 0.2");
    }

    [Theory]
    [InlineData(SocialController.LeaderboardType.nonRealtimeLeaderboard)]
    [InlineData(SocialController.LeaderboardType.realtimeLeaderboard)]
    public void LoginBringsThePlayerAndFriendsWithTheirScoresAndPictures(SocialController.LeaderboardType mode)
    {
        LogIn(mode);
        Assert.Equal("LOGIN_SUCCESS", Named<Text>("FBAnswer").text);
        SocialPropertyManager spm = SocialPropertyManager.instance;
        Assert.Equal("Player", spm.player.nickName);
        Assert.Equal(40, spm.player.score);
        Assert.Equal(120, spm.friends.First(f => f.userID == "2001").score);
        Assert.All(spm.friends, f => Assert.NotNull(f.profilePic));
        Assert.Contains(spm.player, spm.friends);
        // Friend text slots are numbered from 1, so the friend's index in spm.friends plus one
        // picks its FBFriendNName text, which is expected to hold only the last word of the
        // friend's name.
        Assert.Equal("Ahmed", Named<Text>("FBFriend" + (spm.friends.FindIndex(f => f.userID == "2001") + 1) + "Name").text);
        Assert.Equal("40", Named<Text>("FBPlayerScore").text);
        Assert.Equal(40, PlayerPrefs.GetInt("HighScoreFB"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ThePlayersScoreIsFetchedWithNoFriendsAndPastAFriendsFailedPicture(bool noFriends)
    {
        if (noFriends) SocialGraph.Friends.Clear();
        else SocialGraph.Friends[0].picture = new System.Uri(System.IO.Path.Combine(dataDir, "missing.png")).AbsoluteUri;
        LogIn();
        Assert.Equal(40, SocialPropertyManager.instance.player.score);
        Assert.All(SocialPropertyManager.instance.friends, f => Assert.NotNull(f.profilePic));
    }

    [Fact]
    public void ACancelledLoginShowsItsPopupAndFails()
    {
        // With CancelDialogs set to "1" the login is expected to fail, and it must show both as
        // LOGIN_FAILED and as the popup text.
        SocialGraph.CancelDialogs = "1";
        LogIn();
        Assert.Equal("LOGIN_FAILED", Named<Text>("FBAnswer").text);
        Assert.Equal("Login failed...", Named<Text>("PopupText").text);
    }

    [Fact]
    public void ShareAndInviteAnswerByLoginAndDialog()
    {
        // Only the invite is cancelled, so the share after login succeeds while the invite reports
        // its cancellation; both report NOT_LOGGED_IN before login.
        SocialGraph.CancelDialogs = "invite";
        Start(Scenes.Menu);
        Run("click ShareButton");
        Assert.Equal("NOT_LOGGED_IN", Named<Text>("FBAnswer").text);
        Run("click InviteButton");
        Assert.Equal("NOT_LOGGED_IN", Named<Text>("FBAnswer").text);
        Run("click FacebookButton", "wait 0.2", "click ShareButton");
        Assert.Equal("SHARE_SUCCESS", Named<Text>("FBAnswer").text);
        Assert.Single(SocialGraph.Shares);
        Run("click InviteButton");
        Assert.Equal("INVTIE_CANCELLED", Named<Text>("FBAnswer").text);
    }

    [Fact]
    public void AbsoluteRaisesPostEveryCycleAfterThePublishPrompt()
    {
        LogIn(SocialController.LeaderboardType.realtimeLeaderboard);
        SocialController.instance.scoreMode = SocialController.GameMode.absolute;
        // Worked numbers: ten raises of 5 lift the local high score from 40 to 90 while
        // SocialGraph still holds 40; the eleventh raise, to 95, brings up the publish prompt, and
        // after the 4.5 second wait 95 has been posted and publish_actions granted.
        for (int i = 0; i < 10; i++) SocialController.RaiseScore(5);
        Assert.Equal(90, PlayerPrefs.GetInt("HighScoreFB"));
        Assert.Equal(40, SocialGraph.Scores[SocialGraph.Me.id]);
        SocialController.RaiseScore(5);
        Assert.Equal("Prompting for Permissions.....", Named<Text>("PopupText").text);
        Run("wait 4.5");
        Assert.Equal(95, SocialGraph.Scores[SocialGraph.Me.id]);
        Assert.Contains("publish_actions", AccessToken.CurrentAccessToken.Permissions);
    }

    [Fact]
    public void APostThatWaitsForThePublishPromptStillRunsItsCallback()
    {
        LogIn();
        int posted = -1;
        // The callback reads the posted score at the moment it runs, so getting 70 proves it ran
        // after the post that waited on the publish prompt.
        FBShare.PostScore(70, () => posted = SocialGraph.Scores[SocialGraph.Me.id]);
        Run("wait 4.5");
        Assert.Equal(70, posted);
    }

    [Fact]
    public void MatchBasedKeepsTheBestMatchAndEndGamePostsIt()
    {
        LogIn();
        SocialController.instance.scoreMode = SocialController.GameMode.matchBased;
        // Publish permission is asked for up front, and the asserts right after each EndGame
        // expect the post with no wait.
        FBLogin.PromptForPublish(null);
        SocialController.RaiseScore(30);
        SocialController.RaiseScore(25);
        Assert.Equal(55, PlayerPrefs.GetInt("HighScoreFB"));
        Assert.Equal(40, SocialGraph.Scores[SocialGraph.Me.id]);
        // Worked numbers: raises of 30 and 25 make a match score of 55, stored as HighScoreFB but
        // not posted until EndGame posts it. The next match scores only 10, so after its EndGame
        // the high score stays 55 and the match score is back to 0.
        SocialController.EndGame();
        Assert.Equal(55, SocialGraph.Scores[SocialGraph.Me.id]);
        SocialController.RaiseScore(10);
        SocialController.EndGame();
        Assert.Equal(55, PlayerPrefs.GetInt("HighScoreFB"));
        Assert.Equal(0, SocialPropertyManager.FBuserScoreThisMatch);
    }

    [Fact]
    public void EachExampleMenuButtonRunsItsCall()
    {
        LogIn();
        // Each gui command presses an example menu button by its label; the checks read that
        // menu's Status text, the last LogView line, or the app events SocialGraph recorded.
        Run("gui Refresh Access Token");
        Assert.Equal("Success - Check log for details", UnityEngine.Object.FindObjectOfType<AccessTokenMenu>().Status);
        Assert.Contains("access_token", LogView.Lines.Last());
        Run("gui Log FB App Event");
        Assert.Equal("Logged FB.AppEvent", UnityEngine.Object.FindObjectOfType<AppEvents>().Status);
        Assert.Contains(AppEventName.UnlockedAchievement, SocialGraph.AppEvents);
        Run("gui Get App Link");
        Assert.Contains("fb" + FB.AppId + "://", LogView.Lines.Last());
        Run("gui Fetch Deferred App Link");
        Assert.Contains("did_complete", LogView.Lines.Last());
    }
}
