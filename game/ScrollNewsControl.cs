/*
 * Keeps a ticker Text up to date with the runs, balls and wickets remaining in GameController's
 * current round, and switches a set of tween behaviours on when any of them runs low. Update
 * rewrites the first three news entries every frame, and ShuffleNews, called from elsewhere, steps
 * through the list to show the next entry. Popup fades a message Text to transparent after a delay
 * and destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class ScrollNewsControl : MonoBehaviour {

	[Multiline]
	public string[] newsList;
	public MonoBehaviour[] tweens;
	private string runMessage;
	private string ballMessage;
	private string wicketMessage;
	private int idxNews;
	
	void Start () {
		// The +1 makes the figure the runs the opponent still needs to go past the target: with
		// run 20 and 5 scored, it reads 16.
		int runsLeft = GameController.currentRound.run - GameController.runCountOnThisRound + 1;
		runMessage = "Do not let them secure " + runsLeft + " more run!";
		GetComponent<Text>().text = runMessage;
	}
	
	void Update () {
		int runsLeft = GameController.currentRound.run - GameController.runCountOnThisRound + 1;
		runMessage = "Do not let them secure " + runsLeft + " more run!";
		
		int ballsLeft = GameController.currentRound.ball - GameController.ballOnThisRoundCount;
		ballMessage = "Only " + ballsLeft + " ball left!";
		if(ballsLeft < 4) {
			ballMessage += " Hurry!!";
		}
		
		int wicketsLeft = GameController.currentRound.wicket - GameController.wicketLostCountOnThisRound;
		wicketMessage = "Drop " + wicketsLeft + " more wicket to win!!";
		
		// newsList must have at least three entries or these writes throw; any further entries
		// keep their inspector text.
		newsList[0] = runMessage;
		newsList[1] = ballMessage;
		newsList[2] = wicketMessage;
		
		// The warning tweens run while fewer than 4 balls, fewer than 2 wickets or fewer than 4
		// runs remain, and are switched off otherwise; the enabled checks avoid setting a flag
		// that already has the wanted value.
		if(ballsLeft < 4 || wicketsLeft < 2 || runsLeft < 4) {
			foreach(MonoBehaviour tween in tweens) {
				if(!tween.enabled) {
					tween.enabled = true;
				}
			}
		}
		else {
			foreach(MonoBehaviour tween in tweens) {
				if(tween.enabled) {
					tween.enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Ignored while paused. The index is increased before use, so the first call after start shows
	/// entry 1, and with three entries the order is 1, 2, 0, 1 and so on.
	/// </summary>
	public void ShuffleNews() {
		if(PauseResumeController.IsGamePaused) {
			return;
		}
		idxNews++;
		if(idxNews > newsList.Length - 1) {
			idxNews = 0;
		}
		GetComponent<Text>().text = newsList[idxNews];
	}
}

public class Popup : MonoBehaviour {

	public Text messageTXT;
	public GameObject g;
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	public static void ShowPopup(string message, float duration, float colorFadeSpeed = 10f, Transform prefabExplicit = null, Transform containerExplicit = null, System.Action<GameObject>callback = null, System.Action<GameObject>callback2 = null) {
		
	}
	
	/// <summary>
	/// Starts the wait, fade and destroy sequence on this Popup, passing the callback on to it.
	/// </summary>
	public void DestroyAfter(float duration, float fadeSpeed = 10f, System.Action<GameObject>callback = null) {
		StartCoroutine(StartFadeDestroySeq(duration, fadeSpeed, callback));
	}
	
	/// <summary>
	/// Moves only the alpha toward 0 by at most speed times deltaTime per frame (speed 10 at 60 fps
	/// is about 0.17 a frame, so full alpha takes about six frames). It stops once within 0.1 of
	/// transparent and then destroys this GameObject.
	/// </summary>
	IEnumerator FadeAndDestroy(float speed = 10f) {
		Text thisTXT = messageTXT;
		while (true) {
			Vector4 thisColVec = new Vector4(thisTXT.color.r, thisTXT.color.g, thisTXT.color.b, thisTXT.color.a);
			Vector4 targetColVec = new Vector4(thisTXT.color.r, thisTXT.color.g, thisTXT.color.b, 0f);
			thisColVec = Vector4.MoveTowards(thisColVec, targetColVec, speed * Time.deltaTime);
			if(Vector4.Distance(thisColVec, targetColVec) < 0.1f) {
				thisColVec = targetColVec;
				break;
			}
			Color thisCol = new Color(thisColVec.x, thisColVec.y, thisColVec.z, thisColVec.w);
			thisTXT.color = thisCol;
			yield return null;
		}
		Destroy(this.gameObject);
	}
	
	IEnumerator WaitFor(float duration) {
		yield return new WaitForSeconds(duration);
	}
	
	/// <summary>
	/// The steps are nested in order: the delay, then the fade and destroy, then the callback
	/// receiving g.
	/// </summary>
	IEnumerator StartFadeDestroySeq(float duration, float speed = 10f, System.Action<GameObject>callback = null) {
		yield return WaitFor(duration);
		yield return FadeAndDestroy(speed);
		if(callback != null) {
			callback(g);
		}
	}
}
