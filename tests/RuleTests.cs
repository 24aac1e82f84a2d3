/*
 * Covers three self-contained pieces: parsing server replies into RegisteredUserDetails, the
 * leaderboard fetch of SrvControl in its plain, XML and JSON formats, and the play modes of the
 * tween components. The leaderboard tests write the reply to a file in the test folder and point
 * SrvControl at its file URI, so the fetch runs through Host frames without a network. The tween
 * tests build components with Make and advance time with Host.Wait or Host.Frame.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ServerReplyParsingTests
{
    [Fact]
    public void CheckReplyGivesNamePhoneAndScore()
    {
        // The check reply is five comma-separated fields; the second, third and fifth become the
        // name, phone number and score.
        RegisteredUserDetails d = CricketUtility.GetUserDetailsOnCheckURL("7,Ava,01812345678,ava@x.com,120");
        Assert.Equal("Ava", d.userName);
        Assert.Equal("01812345678", d.phoneNumber);
        Assert.Equal(120, d.score);
    }

    [Fact]
    public void CheckReplyRejectsNoUserAndBadFields()
    {
        // Null comes back for replies without fields and for two five-field replies, one whose
        // name carries a digit and one whose score is not a number.
        Assert.Null(CricketUtility.GetUserDetailsOnCheckURL("No user found"));
        Assert.Null(CricketUtility.GetUserDetailsOnCheckURL("7,Ava2,01812345678,a,120"));
        Assert.Null(CricketUtility.GetUserDetailsOnCheckURL("7,Ava,01812345678,a,many"));
        Assert.Null(CricketUtility.GetUserDetailsOnCheckURL("Server busy"));
    }

    [Fact]
    public void RegistrationRepliesSetTheirType()
    {
        // The type starts as networkError so each assert shows that the call overwrote it.
        RegistrationResponseType type = RegistrationResponseType.networkError;
        RegisteredUserDetails d = CricketUtility.GetUserDetailsOnRegistrationURL("Ava,01812345678,ava@x.com", ref type);
        Assert.Equal(RegistrationResponseType.registered, type);
        Assert.Equal("Ava", d.userName);

        // A reply led by the "User exists!!" line still yields the details on the line after it,
        // with the type set to alreadyExists.
        d = CricketUtility.GetUserDetailsOnRegistrationURL("User exists!!\nBen,01712345678,ben@x.com", ref type);
        Assert.Equal(RegistrationResponseType.alreadyExists, type);
        Assert.Equal("01712345678", d.phoneNumber);

        Assert.Null(CricketUtility.GetUserDetailsOnRegistrationURL(string.Empty, ref type));
        Assert.Equal(RegistrationResponseType.emptyData, type);
    }
}

public class LeaderboardFormatTests : EngineTest
{
    /// <summary>
    /// Set by the most recent callback; Fetch returns its board.
    /// </summary>
    Leaderboard last;
    /// <summary>
    /// Counts callbacks, so the JSON test can require exactly one report for one fetch.
    /// </summary>
    int reports;

    List<LeaderboardEntry> Fetch(Mood_Parse format, string body, string users, string userData)
    {
        string file = Path.Combine(dataDir, "board.txt");
        File.WriteAllText(file, body);
        // Make sets the format, separators and file URI while the object is inactive, so they are
        // in place when it wakes; the frame after it lets the component's startup run before the
        // fetch is requested.
        SrvControl srv = Make<SrvControl>(s => { s.md_parse = format; s.str_sp_users = users; s.str_sp_user_data = userData; s.str_url_to_parse = new System.Uri(file).AbsoluteUri; });
        Host.Frame();
        // The callback asserts success itself, so a failed fetch fails the test from inside it.
        srv.StartGettingLeaderboard((board, ok, msg) => { Assert.True(ok); last = board; reports++; });
        // One frame is all the fetch is given; if no report arrived by then, last is still null
        // and the return line throws.
        Host.Frame();
        return last.leaderboard;
    }

    [Fact]
    public void PlainFormatUsesBothSeparators()
    {
        // The ";" users separator splits the body into two entries and "," splits each into a
        // rank, a name and a score, so the second entry is Ben with 20.
        List<LeaderboardEntry> board = Fetch(Mood_Parse.md_normal, "1.,Ava,30;2.,Ben,20", ";", ",");
        Assert.Equal(2, board.Count);
        Assert.Equal("Ben", board[1].name);
        Assert.Equal(20, board[1].score);
    }

    [Fact]
    public void XmlFormatIsParsedAndSavedForConfigScene()
    {
        string xml = "<players><player><no>0181</no><name>Ava</name><score>30</score></player><player><no>0172</no><name>Ben</name><score>20</score></player></players>";
        // For XML the users setting names the element that holds each entry, and no field
        // separator is given.
        List<LeaderboardEntry> board = Fetch(Mood_Parse.md_xml, xml, "player", string.Empty);
        Assert.Equal("Ava", board[0].name);
        Assert.Equal(20, board[1].score);

        // data.xml is read from the test folder because EngineTest made it persistentDataPath; the
        // No field keeps its leading zero, since it is held as text.
        ConfigScene saved = ConfigScene.Load(Path.Combine(dataDir, "data.xml"));
        Assert.Equal(new[] { "Ava", "Ben" }, saved.players.ConvertAll(p => p.Name));
        Assert.Equal("0172", saved.players[1].No);
    }

    [Fact]
    public void JsonFormatReadsOneFieldALine()
    {
        // Each key and value sits on its own line because this format is read one field per line;
        // both separators stay empty.
        string json = "{\"kiva\": [\n{\n\"name\": \"Ava\",\n\"score\": \"30\",\n\"no\": \"0181\"\n},\n{\n\"name\": \"Ben\",\n\"score\": \"20\",\n\"no\": \"0172\"\n}\n]}";
        List<LeaderboardEntry> board = Fetch(Mood_Parse.md_json, json, string.Empty, string.Empty);
        Assert.Equal(2, board.Count);
        Assert.Equal(1, reports);
        Assert.Equal("Ben", board[1].name);
        Assert.Equal(30, board[0].score);
    }
}

public class TweenModeTests : EngineTest
{
    TweenPosition Position(TweenMode mode, float endDelay)
    {
        // Make sets every field before the object wakes; the event is created here so
        // LoopJumpsBackToTheStartEachCycle can add a listener to it.
        return Make<TweenPosition>(t =>
        {
            t.mode = mode; t.from = Vector3.zero; t.to = new Vector3(100, 0, 0);
            t.delay_from_start = 0f; t.delay_from_end = endDelay;
            t.OnFinishOnceCycle = new TweenPosition.TweenPositionEvent();
        });
    }

    TweenScale Scale(TweenMode mode)
    {
        return Make<TweenScale>(s => { s.mode = mode; s.transform_space = TransformMode.normalLocal; s.from = Vector3.one; s.to = new Vector3(2, 2, 2); });
    }

    [Fact]
    public void OnceStopsAtTheTargetAndEveryModeRunsAgainWhenReenabled()
    {
        TweenScale scale = Scale(TweenMode.once), pingpongOnce = Scale(TweenMode.pingpongOnce);
        TweenPosition position = Position(TweenMode.once, 0f);
        TweenRotate rotation = Make<TweenRotate>(r => { r.mode = TweenMode.once; r.to = new Vector3(0, 0, 90); r.delay_from_start = 0f; });
        // The second pass follows the disable and re-enable at the end of the first, so after
        // another 8 seconds each tween must reach the same end state again: once-mode tweens at
        // their targets and pingpongOnce back near its start.
        for (int run = 0; run < 2; run++)
        {
            Host.Wait(8f);
            Assert.True(Vector3.Distance(scale.transform.localScale, new Vector3(2, 2, 2)) < 0.1f);
            Assert.True(pingpongOnce.transform.localScale.x < 1.1f);
            Assert.True(position.transform.localPosition.x > 99f);
            Assert.InRange(rotation.transform.localRotation.eulerAngles.z, 85f, 95f);
            foreach (MonoBehaviour t in new MonoBehaviour[] { scale, pingpongOnce, position, rotation }) { t.enabled = false; t.enabled = true; }
        }
    }

    [Fact]
    public void PingpongRotationTurnsSmoothlyAndAlikeToANegativeTargetAndFromAnotherStartRotation()
    {
        TweenRotate negative = Make<TweenRotate>(r => { r.mode = TweenMode.pingpong; r.to = new Vector3(0, 0, -90); r.delay_from_start = 0f; });
        TweenRotate authored = Make<TweenRotate>(r => { r.mode = TweenMode.pingpong; r.to = new Vector3(0, 0, 90); r.delay_from_start = 0f; r.transform.localRotation = Quaternion.Euler(0, 0, 45); });
        Quaternion b = authored.transform.localRotation;
        float biggestStep = 0f, biggestMirrorGap = 0f;
        for (int i = 0; i < 600; i++)
        {
            Host.Frame();
            // biggestStep is the largest angle turned in one frame, which must stay under 10
            // degrees for the swing to count as smooth.
            biggestStep = Mathf.Max(biggestStep, Quaternion.Angle(b, authored.transform.localRotation));
            b = authored.transform.localRotation;
            // The negative tween is compared with the authored one mirrored about z; a gap under 1
            // degree only holds if the authored 45 degree start does not shift its swing, so both
            // move from the same start as mirror images.
            biggestMirrorGap = Mathf.Max(biggestMirrorGap, Quaternion.Angle(negative.transform.localRotation, Quaternion.Euler(0, 0, -b.eulerAngles.z)));
        }
        Assert.True(biggestStep < 10f, "step " + biggestStep);
        Assert.True(biggestMirrorGap < 1f, "mirror gap " + biggestMirrorGap);
    }

    [Fact]
    public void LoopJumpsBackToTheStartEachCycle()
    {
        TweenPosition t = Position(TweenMode.loop, 0f);
        int cycles = 0;
        t.OnFinishOnceCycle.AddListener(() => cycles++);
        // After 2.5 seconds one cycle has finished and x is below 60, so the position has gone
        // back toward the start instead of staying at 100.
        Host.Wait(2.5f);
        Assert.Equal(1, cycles);
        Assert.True(t.transform.localPosition.x < 60f);
        Host.Wait(3f);
        Assert.True(cycles >= 2);
    }

    [Fact]
    public void PingpongKeepsTurningAndPingpongOnceTurnsOnce()
    {
        TweenPosition pingpong = Position(TweenMode.pingpong, 0.5f);
        TweenPosition once = Position(TweenMode.pingpongOnce, 0.5f);
        // With a half-second end delay both are back near the start after 4.2 seconds; 1.3 seconds
        // later only pingpong has set off again past x 20, while pingpongOnce stays put.
        Host.Wait(4.2f);
        Assert.True(pingpong.transform.localPosition.x < 1.01f);
        Assert.True(once.transform.localPosition.x < 1.01f);
        Host.Wait(1.3f);
        Assert.True(pingpong.transform.localPosition.x > 20f);
        Assert.True(once.transform.localPosition.x < 1.01f);
    }
}
