/*
 * Repeatedly spawns copies of the FXLoop prefab near this object and destroys each one after
 * killtime seconds.
 */
using System;
using UnityEngine;

[Serializable]
public partial class PrefabLooping : MonoBehaviour
{
    public GameObject FXLoop;
    public float intervalMin, intervalMax, positionFactor, killtime;

    public virtual void Start()
    {
        // The interval is drawn once here, so every burst repeats at the same period; the first
        // burst fires immediately.
        InvokeRepeating("Burst", 0f, UnityEngine.Random.Range(intervalMin, intervalMax));
    }

    public virtual void Burst()
    {
        if (!this.gameObject.active) return;
        GameObject effect = null;
        Vector3 spawnPosition = this.transform.position;
        // Each axis gets its own offset within ±positionFactor, so spawns land inside a cube
        // around the object.
        spawnPosition.x += UnityEngine.Random.Range(-positionFactor, positionFactor);
        spawnPosition.y += UnityEngine.Random.Range(-positionFactor, positionFactor);
        spawnPosition.z += UnityEngine.Random.Range(-positionFactor, positionFactor);
        effect = Instantiate(FXLoop, spawnPosition, this.transform.rotation);
        Destroy(effect, killtime);
    }

    public virtual void Main()
    {
    }
}
