using UnityEngine;
using System.Collections;

/// <summary>
/// Alternate example for creating coroutines. Uses a secondary proceeser to create the coroutines but destroys the gameobject
/// and the coroutine when it's completed.
/// </summary>
public class CoroutinerInstance : MonoBehaviour 
{
    //Keeps this instance alive between scene loads by calling the DontDestroyOnLoad function
    void Awake () 
    {
        // ensures that this component isn't destroyed when it's potentially created on the game change (main menu to gameplay)
        DontDestroyOnLoad (this);
    }

	/// <summary>
	/// Starts a coroutine that can destroy itself when it's completed, followed by a destroy of the gameobject it's running on.
	/// </summary>
	/// <returns>The work.</returns>
	/// <param name="iterationResult">The result used for coroutine iteration.</param>
	public Coroutine ProcessWork(IEnumerator iterationResult)
	{
        // The returned handle is for the wrapper routine. The GameObject is destroyed only after
        // the inner routine finishes, and a routine that never finishes leaves the object alive.
        return StartCoroutine(DestroyWhenComplete(iterationResult));
	}

	/// <summary>
	/// Runs the given coroutine and destroys the gameobject once it has completed.
	/// </summary>
	/// <returns>The when complete.</returns>
	/// <param name="iterationResult">Iteration result.</param>
	public IEnumerator DestroyWhenComplete(IEnumerator iterationResult)
	{
		//takes our iteration result and can yield to it, via the monobehaviours startcoroutine
		yield return StartCoroutine (iterationResult);
        //next we destroy the gameobject that has these components attached to it.
        Destroy(gameObject);
    }
}
