/*
 * Runs the game's menu, loading and leaderboard scenes against an in-process GameServer that each
 * test instance starts and reaches through the http_proxy environment variable. The constructor
 * seeds two users, Karim with 300 and Nadia with 450. Tests then drive the UI with scripted Run
 * commands and check the scene, PlayerPrefs and the server's recorded users and requests. Dispose
 * stops the server and clears both variables so they do not carry into later tests.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game against the server stand-in, reached as its http_proxy.</summary>
public class ServerTests : GameTest, IDisposable
{
    readonly GameServer server = new GameServer(0);

    public ServerTests()
    {
        // Set before any scene starts, so the game's requests go to this server.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
        server.Add("Karim", "01712345678", 300);
        server.Add("Nadia", "01912345678", 450);
    }

    void Register(string name, string mobile)
    {
        Start(Scenes.Menu);
        // The trailing wait gives the server time to answer before the caller asserts.
        Run("click PlayButton", "type NameInput " + name, "type MobileInput " + mobile, "click SubmitButton", "wait 0.1");
    }

    [Fact]
    public void ANewPlayerIsRegisteredAndSaved()
    {
        Register("Rahim", "01812345678");
        Assert.Equal(Scenes.Loading, Scene);
        Assert.Equal("Rahim", PlayerPrefs.GetString("playerName"));
        Assert.Equal("01812345678", PlayerPrefs.GetString("playerMobileNo"));
        // The -1 default tells a missing key apart from a stored score of 0.
        Assert.Equal(0, PlayerPrefs.GetInt("playerScore", -1));
        Assert.Contains(server.Users, u => u.name == "Rahim");
    }

    [Fact]
    public void AKnownMobileTakesThatPlayersDetails()
    {
        Register("Somebody", "01712345678");
        Assert.Equal(Scenes.Loading, Scene);
        Assert.Equal("Karim", PlayerPrefs.GetString("playerName"));
        // Still two users, so a known mobile adds no new entry.
        Assert.Equal(2, server.Users.Count);
    }

    [Fact]
    public void AnInvalidNameOrMobileShowsItsNoticeAndSendsNothing()
    {
        Register("Al", "0181");
        Assert.True(Active("NameError") && Active("MobileError"));
        // No recorded requests shows that validation stops the submit before any network call.
        Assert.Empty(server.Requests);
    }

    [Fact]
    public void WithTheServerStoppedTheNetworkNoticeShowsAndLoadingFollows()
    {
        server.Stop();
        Register("Rahim", "01812345678");
        Assert.True(Active("NetworkError"));
        // The network notice stays up for a while before loading follows, so the test waits past
        // it.
        Run("wait 4.1");
        Assert.Equal(Scenes.Loading, Scene);
    }

    [Theory]
    [InlineData("normal")]
    [InlineData("xml")]
    [InlineData("json")]
    public void TheLeaderboardShowsTheServersPlayersBestFirst(string format)
    {
        Environment.SetEnvironmentVariable("LEADERBOARD_FORMAT", format);
        Start(Scenes.Menu);
        Run("click LeaderboardButton", "wait 0.1");
        // Nadia's 450 ranks above Karim's 300, and the empty third slot shows there are only two
        // entries.
        Assert.Equal("1 Nadia", Named<Text>("Name1").text);
        Assert.Equal("300", Named<Text>("Score2").text);
        Assert.Equal(string.Empty, Named<Text>("Name3").text);
    }

    [Fact]
    public void WithTheServerStoppedTheLeaderboardLoaderCloses()
    {
        server.Stop();
        Start(Scenes.Menu);
        Run("click LeaderboardButton", "wait 0.1");
        Assert.False(Active("Loader"));
    }

    [Fact]
    public void AWonRoundsScoreIsUploadedOnTheNextLoading()
    {
        PlayerPrefs.SetString("playerMobileNo", "01712345678");
        StartGameplay(0);
        Run("hit Stumps", "wait 3.5", "hit Stumps", "wait 3.5");
        // "yes" marks a score still waiting to be uploaded; the next loading scene sends it and
        // resets the flag.
        Assert.Equal("yes", PlayerPrefs.GetString("scoreUp"));
        Start(Scenes.Loading);
        Run("wait 0.1");
        Assert.Equal("no", PlayerPrefs.GetString("scoreUp"));
        Assert.Equal(214, server.Users[0].score);
    }

    void IDisposable.Dispose()
    {
        server.Stop();
        Environment.SetEnvironmentVariable("http_proxy", null);
        Environment.SetEnvironmentVariable("LEADERBOARD_FORMAT", null);
        // The unqualified call does not reach this explicit interface method, so it runs the
        // inherited cleanup.
        Dispose();
    }
}
