using UnityEngine;
using UnityEngine.UI;

public class Scr_target : MonoBehaviour {

    public ControllerTargetVS Ctlr_main;

	// Use this for initialization
	void Start ()
    {
        // Found by the object name "ControllerTargetVs", so renaming that object breaks this
        // lookup.
        Ctlr_main = GameObject.Find("ControllerTargetVs").GetComponent<ControllerTargetVS>();
    }

    public void AnimationFinished()
    {
        // OnAllAnimationsFinish currently has an empty body.
        Ctlr_main.OnAllAnimationsFinish();
    }
	
	// Update is called once per frame
	void Update () {
	}
}
