/*
 * Sends the player's score to a web endpoint once at start, but only when PlayerPrefs holds
 * "scoreUp" = "yes" and GameController has a non-empty mobile number. The number and
 * GameController.score go into the URL path of a WWW request. A successful response sets the flag
 * to "no" so the score is not sent again, while a failure leaves it at "yes" so the next Start
 * tries again.
 */
using UnityEngine;
using System.Collections;

public class ScoreUploader : MonoBehaviour {

    private void Start () {
        string scoreUploaded = PlayerPrefs.GetString("scoreUp", string.Empty);
        
        if(scoreUploaded == "yes") {
            
            if(GameController.mobileNo != null && GameController.mobileNo != string.Empty) {
                
                string URL = "http://scores.example/api/user/" + GameController.mobileNo + "/" + GameController.score;
                StartCoroutine(SendScore(URL, OnPostScore));
            }
        }
    }
    
    void OnPostScore(bool success) {
        if(success) {
            PlayerPrefs.SetString("scoreUp", "no");
        }
    }
    
    void Update () {
    }
    
    IEnumerator SendScore(string url, System.Action<bool> callback = null) {
        WWW www = new WWW(url);
        yield return www;
        if(www.error == null) {
            if(callback != null) {
                callback(true);
            }
        }
        else {
            if(callback != null) {
                callback(false);
            }   
        }
    }
}
