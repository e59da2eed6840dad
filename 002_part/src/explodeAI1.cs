using System;
using UnityEngine;

/// <summary>
/// Holding m applies an impulse to target2 every frame.
/// </summary>
[Serializable]
public class explodeAI1 : MonoBehaviour
{
    public GameObject target1;
    public GameObject target2;

    public virtual void Start()
    {
        return;
    }

    public virtual void Update()
    {
        if (Input.GetKey("m"))
        {
            // transform.right is already a world vector, so it goes to AddForce.
            target2.rigidbody.AddForce(target2.transform.right * 10f,ForceMode.Impulse);
        }
        return;
    }
}
