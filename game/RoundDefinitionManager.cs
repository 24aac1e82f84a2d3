/*
 * Defines the per-round settings and, at scene start, hands the list of rounds set in the
 * inspector to GameController's static state. Start first loads each round's stored score from
 * PlayerPrefs, creating a zero entry when none exists. It then picks a left- or right-handed
 * batsman at random, copies the rounds into GameController.allRounds and makes the first one the
 * current round.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable lets Unity show and save Round objects inside RoundDefinitionManager's inspector
/// list.
/// </summary>
[System.Serializable]
public class Round {

    public string roundName;
    
    public int ball;
    public int wicket;
    public int run;
    public int initialRun;
    public int initialOver;
    public int initialBall;

    public float time;
    public bool timed;
    public int BangladeshWicketLostCount;

    public OpponentCountries opponent;
    
    public AImode batsman_AI_mode;
    
    public int thisRoundScore;
    
    public WinningCondition winCondition;
    public bool willUseDifficultyEveryBall;

    /// <summary>
    /// Defaults give a 12-ball, 3-wicket, 20-run round against England with the easy bat AI and an
    /// all-conditions win rule.
    /// </summary>
    public Round() {
        this.thisRoundScore = 0;
        this.ball = 12;
        this.wicket = 3;
        this.run = 20;
    	this.willUseDifficultyEveryBall = false;
        this.time = 0;
        this.initialRun = 200;
        this.initialOver = 0;
        this.initialBall = 0;
        this.timed = false;
        // The name includes the object's hash code, and RoundDefinitionManager uses roundName plus
        // "-Score" as the PlayerPrefs key, so renaming a round makes it read a different stored
        // score.
        this.roundName = "name" + this.GetHashCode();
        this.batsman_AI_mode = AImode.easy;
        this.opponent = OpponentCountries.England;
        this.BangladeshWicketLostCount = 10;
        this.winCondition = WinningCondition.runWicketBallAllSatisfy;
    }

    public Round(int ballArg, int wicketArg, int runArg, int initialRunArg, int initialOverArg, int initialBallArg, OpponentCountries opponentArg, int BDwicketLostCountArg, WinningCondition condArg, float leftLimitPosArg, bool willUseCustomBallDiffArg) {
        this.thisRoundScore = 0;
        this.ball = ballArg;
        this.wicket = wicketArg;
        this.run = runArg;
        this.time = 0;
        this.timed = false;
        this.roundName = "name" + this.GetHashCode();
        this.batsman_AI_mode = AImode.easy;
        this.initialRun = initialRunArg;
        this.initialOver = initialOverArg;
        this.initialBall = initialBallArg;
        this.opponent = opponentArg;
        this.BangladeshWicketLostCount = BDwicketLostCountArg;
        this.winCondition = condArg;
        this.willUseDifficultyEveryBall = willUseCustomBallDiffArg;
    }

    /// <summary>
    /// The cast returns the enum's underlying value, so the index follows the declaration order of
    /// OpponentCountries.
    /// </summary>
    public int GetOpponentIndex() {
    	return (int)this.opponent;
    }
    
    public string GetOpponentName() {
    	return this.opponent.ToString();
    } 
    
    /// <summary>
    /// Maps each listed opponent to a fixed abbreviation by direct comparison.
    /// </summary>
    public string GetOpponentShortName() {
    	if(this.opponent == OpponentCountries.Australia) {
    		return "AUS";
    	}
    	else if(this.opponent == OpponentCountries.England) {
    		return "ENG";
    	}
    	else if(this.opponent == OpponentCountries.India) {
    		return "IN";
    	}
    	else if(this.opponent == OpponentCountries.NewZeland) {
    		return "NZ";
    	}
    	else if(this.opponent == OpponentCountries.Pakistan) {
    		return "PAK";
    	}
    	else if(this.opponent == OpponentCountries.SouthAfrica) {
    		return "SA";
    	}
    	else if(this.opponent == OpponentCountries.SriLanka) {
    		return "SL";
    	}
    	else if(this.opponent == OpponentCountries.WestIndies) {
    		return "WI";
    	}
    	// Any opponent not listed above gets an empty string.
    	return string.Empty;
    }
}

public class RoundDefinitionManager : MonoBehaviour {

    public List<Round> allRoundDefinitions = new List<Round>();
    
    /// <summary>
    /// Index 0 is West Indies, 1 Australia, 2 New Zealand and 3 Sri Lanka; every other index,
    /// negative ones included, also falls through to Sri Lanka.
    /// </summary>
    private OpponentCountries GetOpponent(int index) {
        if(index == 0) {
            return OpponentCountries.WestIndies;
        }
        else if(index == 1) {
            return OpponentCountries.Australia;
        }
        else if(index == 2) {
            return OpponentCountries.NewZeland;
        }
        else if(index == 3) {
            return OpponentCountries.SriLanka;
        }
        return OpponentCountries.SriLanka;
    }
    
    void Start () {
        // For each round, a missing key is seeded with 0 before reading, so a round that has never
        // been played shows a score of 0.
        for(int i = 0; i < allRoundDefinitions.Count; i++) {
            string currStr = allRoundDefinitions[i].roundName + "-Score";
            if(!PlayerPrefs.HasKey(currStr)) {
                PlayerPrefs.SetInt(currStr, 0);
            }
            allRoundDefinitions[i].thisRoundScore = PlayerPrefs.GetInt(currStr, 0);
        }
        
        // Random.Range with int bounds excludes the upper bound, so rand is 0 or 1, giving each
        // batting side an even chance.
        int rand = UnityEngine.Random.Range(0, 2);
        if(rand == 0) {
            GameController.batsmanType = BatsmanType.lefty;
        }
        else {
            GameController.batsmanType = BatsmanType.righty;
        }
        
        // Clearing first keeps rounds from a previous Start from being duplicated in the static
        // list.
        GameController.allRounds.Clear();
        foreach(Round r in allRoundDefinitions) {
            GameController.allRounds.Add(r);
        }
        // At least one round must be defined, otherwise indexing the empty list throws.
        GameController.currentRound = GameController.allRounds[0];
        GameController.sceneMode = GameSceneMode.firstTime;
    }
    
    void Update () {
	}
	
	public void StartGame() {
	}
}
