using UnityEngine;
using UnityEngine.SceneManagement;

public class LooseController : MonoBehaviour
{
    /// <summary>
    /// Seconds to wait before going back to the loading scene.
    /// </summary>
    public float duration = 4.5f;
	// Use this for initialization
	void Start ()
    {
        // Relies on GameSceneController having filled the static name before the delay ends.
        Invoke("NowLoadLoadingScene",duration);
	}
	void NowLoadLoadingScene()
    {
        SceneManager.LoadScene(GameSceneController.loadingSceneNameST);
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
