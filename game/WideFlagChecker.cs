/*
 * Sets ballCrossedWideChecker when the ball passes, then destroys itself. After that, WideControl
 * no longer calls a wide.
 */
using UnityEngine;

public class WideFlagChecker : MonoBehaviour 
{
	public static WideFlagChecker instance;

	void Awake()
	{
		instance=this;
	}


    void OnTriggerEnter(Collider col)
    {
        if (this.gameObject.activeInHierarchy == false) 
            return;

		if(col.CompareTag("ball"))
		{
			GameController.instance.ballCrossedWideChecker=true;
			Destroy(this.gameObject);
		}
    }
}
