using UnityEngine;
using System.Collections;

/// <summary>
/// Simple Example that creates an object and runs the sent coroutine on it and can pass in delegates to run when the
/// coroutine has completed.
/// Usage Example (use this to abstract away coroutines without needing a Monobehaviour instance) *Anywhere* in your project:
/// Coroutiner.StartCoroutine(webRequest.HttpUpload(this));
/// </summary>
public class Coroutiner 
{
    /// <summary>
    /// Starts the coroutine.
    /// </summary>
    /// <returns>The coroutine.</returns>
    /// <param name="iterationResult">The coroutine to run on a newly created gameobject.</param>
    public static Coroutine StartCoroutine (IEnumerator iterationResult)
    {
        //Coroutiner will generate a seperate gameobject for the coroutine
        GameObject cdGameObject = new GameObject("Coroutiner");
        //adds the instance component that runs the coroutine to the gameobject
        CoroutinerInstance cdInstance = cdGameObject.AddComponent<CoroutinerInstance>();
        // Each call builds its own GameObject. CoroutinerInstance keeps it across scene loads and
        // destroys it when the routine ends, so callers need no MonoBehaviour of their own.
        return cdInstance.ProcessWork(iterationResult);
    }
}
