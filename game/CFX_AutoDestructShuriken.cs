/*
 * Polls every half second whether the particle system and its children have finished, then
 * deactivates or destroys the object depending on OnlyDeactivate.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        // Starting in OnEnable rather than Start means a deactivated object restarts the check
        // each time it is enabled again.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (!GetComponent<ParticleSystem>().IsAlive(true))
            {
                if (OnlyDeactivate)
                {

                    this.gameObject.SetActive(false);
                }

                else
                    GameObject.Destroy(gameObject);

                break;
            }
        }
    }
}
