using UnityEngine;

public class RotationTween : MonoBehaviour
{
    private Quaternion initRotation;

    /// <summary>
    /// Captured in Awake so the rotation before any tweening is what OnDisable restores.
    /// </summary>
    void Awake()
    {
        initRotation = transform.rotation;
    }
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void OnDisable()
    {
        transform.rotation = initRotation;
    }
}
