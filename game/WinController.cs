using UnityEngine;
using UnityEngine.SceneManagement;


public class WinController : MonoBehaviour
{
	public float duration=4.5f;

	

	// Use this for initialization
	void Start ()
	{
		// Invoke finds the method by this string, so renaming NowLoadLoadingScene stops the scene
		// change.
		Invoke ("NowLoadLoadingScene",duration);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}




	void NowLoadLoadingScene()
	{
		SceneManager.LoadScene (GameSceneController.loadingSceneNameST);
	}
}
