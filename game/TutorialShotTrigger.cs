/*
 * When the object named "CricketBall" enters, reads the integer after ':' in this trigger's name.
 * It plays that batsman animation, gives the ball that shot type, and destroys every sibling
 * trigger, itself included.
 */
using UnityEngine;

public class TutorialShotTrigger : MonoBehaviour
{


    void Start()
    {

    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.name == "CricketBall")
        {
            int indexRead = int.Parse(transform.name.Split(':')[1]);

            TutorialBatsmanAnimationController.instance.PlayAnimation(indexRead);

            collider.gameObject.GetComponent<TutorialCricketBallShotType>().SetShotType(indexRead);

            HideAllShotColliders();
        }
    }

    void HideAllShotColliders()
    {
        Transform triggerGroup = transform.parent;

        foreach (Transform t in triggerGroup)
        {
            Destroy(t.gameObject);
        }
    }
}
