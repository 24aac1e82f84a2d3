/*
 * Holds a rigidbody's kinematic, gravity and velocity settings. Freeze stops the body, and
 * ResumeProperties writes the stored values back. rgd must be assigned before either call.
 */
using System;
using UnityEngine;

[Serializable]
public class PhysicsProperty
{
    public bool isKinematic, useGravity;
    public Vector3 velocity;
    public Rigidbody rgd;

    public PhysicsProperty ()
    {
        rgd = null;
        isKinematic = useGravity = false;
        velocity = Vector3.zero;
    }

    public void ResumeProperties()
    {
        rgd.velocity = velocity;
        rgd.isKinematic = isKinematic;
        rgd.useGravity = useGravity;
    }

    public void Freeze()
    {
        rgd.isKinematic = true;
        rgd.useGravity = false;
        rgd.velocity = Vector3.zero;
    }
}
