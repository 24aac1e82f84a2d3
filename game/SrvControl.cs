/*
 * Downloads a leaderboard from a URL, turns it into LeaderboardEntry lists and reports through a
 * callback. StartGettingLeaderboard stores the callback and starts a coroutine. The coroutine
 * fetches the text and, by md_parse, hands it to a plain-text splitter, an XML-tag parser or a
 * JSON-style parser. Each parser refills the shared ldb and calls the callback with success, while
 * a download error passes false and the error text. The XML path also saves the raw text to
 * data.xml and loads it into confScene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardEntry
{
    public string name, phone;
    public int score;

    public LeaderboardEntry()
    {
        name = string.Empty;
        phone = string.Empty;
        score = 0;
    }
}

public class Leaderboard
{
    public List<LeaderboardEntry> leaderboard = new List<LeaderboardEntry>();
}

public class SrvControl : MonoBehaviour
{
    /// <summary>
    /// Created in Start; the parsers clear and refill this same list, so a Leaderboard handed to an
    /// earlier callback changes on the next parse.
    /// </summary>
    private Leaderboard ldb;

    public string str_url_to_parse;

    /// <summary>
    /// Used as regex patterns: str_sp_users separates players (in XML mode it is the player tag
    /// name), and str_sp_user_data separates fields within a player.
    /// </summary>
    public string str_sp_users;
    public string str_sp_user_data;
    private string serverData = string.Empty;
	ConfigScene confScene = new ConfigScene();

    public static SrvControl instance;
    public Mood_Parse md_parse;
	private Text returnProduct;
    string xmlFilePathOnDisk = string.Empty;
	[Multiline(20)]
	public string webOutput = string.Empty;
	[Multiline(20)]
	public string json;

    private void Awake()
	{
        instance = this;
	}

    private void Start()
    {
        serverData = "1."+str_sp_user_data+  "Ava"+ str_sp_user_data+ "10"+ str_sp_users+ "2."+ str_sp_user_data+ "Ben"+ str_sp_user_data+ "20";
		confScene = new ConfigScene();
        ldb = new Leaderboard();
        ldb.leaderboard = new List<LeaderboardEntry>();
        ldb.leaderboard.Clear();
	}

    /// <summary>
    /// Set by StartGettingLeaderboard. When it is null the coroutine skips parsing, and the public
    /// parsers still fill ldb but report nothing.
    /// </summary>
    private System.Action<Leaderboard, bool, string> savedAction;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
        }
    }

	[Serializable]
    public class groceryData
    {
        public List<player> kiva;
    }
    
    [Serializable]
    public struct player
    {
        public string no;
        public string name;
        public string score;
    }

    public void StartJson(string str_data)
    {
        json = str_data;
        JSN_Start_Parse();
    }

    public void JSN_Start_Parse()
    {
        groceryData data = JsonUtility.FromJson<groceryData>(json);

        ldb.leaderboard.Clear();

        //Split the text
        string[] lines_data_packets = System.Text.RegularExpressions.Regex.Split(json, @"},");
        // Splitting on "}," gives one chunk per object, and every chunk, trailing ones included,
        // adds an entry; a field whose pattern finds nothing stays at its default.
        foreach(string line in lines_data_packets)
        {
            LeaderboardEntry entry = new LeaderboardEntry();
            //Now Parse the Name
            string pattern_name = @"(?<=name"": "")(.*)(?="")";
            // The greedy .* stops only at a line break, so a match runs to the last quote on its
            // line and yields a bare value only when each field sits on its own line. The last
            // match in a chunk wins.
            foreach (Match m_name in Regex.Matches(line, pattern_name))
            {
                entry.name = m_name.Value;
            }
            //Now Parse the No
            string pattern_no = @"(?<=no"": "")(.*)(?="")";
            foreach (Match m_no in Regex.Matches(line, pattern_no))
            {
                entry.phone = m_no.Value;
            }

            //Now Parse the Score
            string pattern_score = @"(?<=score"": "")(.*)(?="")";
            foreach (Match m_score in Regex.Matches(line, pattern_score))
            {
                // A score that is not an integer sets score to 0.
                int.TryParse(m_score.Value, out entry.score);
            }

            ldb.leaderboard.Add(entry);
        }
        if (savedAction != null)
        {
            savedAction(ldb, true, "Success!");
        }
    }

    public void DownloadXMLfile(string str_text_format) 
	{ 
        webOutput = str_text_format;
        ldb.leaderboard.Clear();
        string para = @"</"+str_sp_users+">";
        // For example, with str_sp_users "player",
        // "<players><player>a</player><player>b</player></players>" splits into 3 chunks.
        // chunksLeft goes 3 to 2 and 1 for the two entries, then reaches 0 and breaks on the
        // trailing chunk.
        string[] lines_data_packets = System.Text.RegularExpressions.Regex.Split(webOutput, para);
        // Counts down so the loop stops before the trailing chunk after the last closing tag.
        int chunksLeft = lines_data_packets.Length;
        foreach (string line in lines_data_packets)
        {
            if ((--chunksLeft)<= 0)
            {
                break;
            }
            LeaderboardEntry entry = new LeaderboardEntry();
            //Now Parse the Name
            string pattern_name = @"(?<=name>)(.*)(?=</name)";
            foreach (Match m_name in Regex.Matches(line, pattern_name))
            {
                entry.name = m_name.Value;
            }
            //Now Parse the No
            string pattern_no = @"(?<=no>)(.*)(?=</no)";
            foreach (Match m_no in Regex.Matches(line, pattern_no))
            {
                entry.phone = m_no.Value;
            }

            //Now Parse the Score
            string pattern_score = @"(?<=score>)(.*)(?=</score)";
            foreach (Match m_score in Regex.Matches(line, pattern_score))
            {
                int.TryParse(m_score.Value, out entry.score);
            }

            ldb.leaderboard.Add(entry);
        }

        //--------------------------------------
        string str_filename = "data.xml";
        xmlFilePathOnDisk = Application.persistentDataPath +  "/" + str_filename;
        // The raw text overwrites any earlier data.xml and is read back; if it does not
        // deserialize as ConfigScene, Load throws and the callback below is not reached.
        File.WriteAllText(xmlFilePathOnDisk, str_text_format);
        confScene = ConfigScene.Load(xmlFilePathOnDisk);
        if (savedAction != null)
        {
            savedAction(ldb, true, "Success!");
        }
    }

    private void printPlayers()
	{
		foreach(Player play in confScene.players)
		{
		}
	}
    /// <summary>
    /// Nothing is parsed or reported when no callback is set; a failed request reports its error.
    /// </summary>
    private IEnumerator StartGettingData(string urlArg)
    {
        // Yielding the WWW request suspends the coroutine until the download finishes.
        WWW www = new WWW(urlArg);
        yield return www;

        if (www.error == null)
        {
            if (savedAction != null)
            {
                // An md_parse value outside these three cases parses nothing and reports nothing.
                switch (md_parse)
                {
                    case Mood_Parse.md_normal:
                        {
                            getSplitPlainText(www.text);
                            break;
                        }
                    case Mood_Parse.md_xml:
                        {
                            DownloadXMLfile(www.text);
                            break;
                        }
                    case Mood_Parse.md_json:
                        {
                            StartJson(www.text);
                            break;
                        }
                }
            }
        }
        else if (savedAction != null)
        {
            savedAction(ldb, false, www.error);
        }
    }

//--------------------------------------------------------

    private void getSplitPlainText(string str_complete_text) 
    { 
        // Empty or null text reports success with a new, empty Leaderboard, while ldb keeps its
        // earlier entries.
        if (str_complete_text == string.Empty || str_complete_text == null)
        {
            if (savedAction != null)
            {
                savedAction(new Leaderboard(), true, "Success!");
            }
        }
        else
        {
            ldb.leaderboard.Clear();
            // Each segment must split into at least three fields: number, name and score; index 0
            // is the number and is skipped, and shorter segments throw.
            string[] res_str = System.Text.RegularExpressions.Regex.Split(str_complete_text, str_sp_users);
            
            foreach (string str_split_first in res_str)
            {
                // With separators "#" and ";", "1.;Ava;10#2.;Ben;20" gives two segments; the first
                // yields name Ava and score 10, and phone stays empty in this format.
                string[] res = System.Text.RegularExpressions.Regex.Split(str_split_first, str_sp_user_data);
                LeaderboardEntry entry = new LeaderboardEntry();
                //--For Name 1
                entry.name = res[1];
                //--For Score 1
                int.TryParse(res[2], out entry.score);

                ldb.leaderboard.Add(entry);
            }
            if (savedAction != null)
            {
                savedAction(ldb, true, "Success!");
            }
        }
    }

    /// <summary>
    /// Replaces any earlier callback, so a request still running reports to the new one.
    /// </summary>
    public void StartGettingLeaderboard(System.Action<Leaderboard, bool, string> OnGetLeaderboardData = null)
    {
        savedAction = OnGetLeaderboardData;
        StartCoroutine(StartGettingData(str_url_to_parse));
    }

    /// <summary>
    /// Calls returnball at once with true and a fixed message; a null returnball throws.
    /// </summary>
    public void getBallPassed(System.Action<bool, string> returnball) 
    {
        returnball(true, "Ball Returned");
    }
}
