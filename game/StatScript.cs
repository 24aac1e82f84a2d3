using UnityEngine;
using UnityEngine.UI;

public class StatScript : MonoBehaviour {

    public WinLooseController Ctlr_main;

    // Use this for initialization
    void Start()
    {
    }


    /// <summary>
    /// Ctlr_main has to be assigned in the Inspector, because nothing here looks it up.
    /// </summary>
    public void AnimationFinished()
    {
        Ctlr_main.OnAllAnimationsFinish();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
