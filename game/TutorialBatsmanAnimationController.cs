using UnityEngine;

public class TutorialBatsmanAnimationController : MonoBehaviour {
	public static TutorialBatsmanAnimationController instance;

	public Animator BatsmanAnimator;
	
	
	/// <summary>
	/// Must match the integer parameter name in the Animator controller.
	/// </summary>
	private string ShotIndexVariable = "ShotIndex";
	
	void Awake() {
	    instance = this;
	}
	
	public void PlayAnimation(int index) {
		BatsmanAnimator.SetInteger(ShotIndexVariable, index);
	}
	
	//Just revert back onto the BATTING STANCE. Works whether the UI shot anim is playing or not.
	public void ResetAnimation() {
		BatsmanAnimator.Rebind();
	}
}
