/*
 * Provides a scene-wide instance that adjusts the batsman's bat for an AI difficulty by scaling
 * the bat collider's transform to one of four inspector sizes. It can also return the next harder
 * difficulty.
 */
using UnityEngine;

public class TutorialAIcontroller : MonoBehaviour {
    public static TutorialAIcontroller instance;
	
	//AI value
	public Vector3 easySizeBat;
	public Vector3 normalSizeBat;
	public Vector3 hardSizeBat;
    public Vector3 hardestSizeBat;
    
    public BoxCollider batCollider;

	void Awake() {
		instance = this;
	}
	
    void Start () {
	}
	
    void Update () {
	}
	
	/// <summary>
	/// Any mode other than easy, normal or hard gets the hardest size.
	/// </summary>
	public void SetBatAI(AImode mode) {
		if(mode == AImode.easy) {
			batCollider.transform.localScale = easySizeBat;
		}
		else if(mode == AImode.normal) {
			batCollider.transform.localScale = normalSizeBat;
		}
		else if(mode == AImode.hard) {
			batCollider.transform.localScale = hardSizeBat;
		}
		else {
			batCollider.transform.localScale = hardestSizeBat;
		}
	}
	
	/// <summary>
	/// hardest, and any value outside the switch, map to hardest, so repeated calls stop rising
	/// there.
	/// </summary>
	public AImode GetOneLevelupAI(AImode inputMode) {
		switch(inputMode) {
			case AImode.easy:
				return AImode.normal;
			case AImode.normal:
				return AImode.hard;
			case AImode.hard:
				return AImode.hardest;
		}
		return AImode.hardest;
	}
}
