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
            // AddRelativeForce reads the vector in local space, so passing transform.right, which
            // is already a world vector, rotates it a second time.
            target2.rigidbody.AddRelativeForce(target2.transform.right * 10f,ForceMode.Impulse);
        }
        return;
    }
}
