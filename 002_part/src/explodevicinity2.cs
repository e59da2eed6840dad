/*
 * Holds inspector references to two ray transforms, two blow points and a rigidbody; Start, Update
 * and makeExplod all return without acting.
 */
using System;
using UnityEngine;

[Serializable]
public class explodevicinity2 : MonoBehaviour
{
    public bool explode;
    public Transform leftRay;
    public Transform rightRay;
    public Transform leftBlowPt;
    public Transform rightBloPt;
    public Rigidbody t;

    public virtual void Start()
    {
        return;
    }

    public virtual void Update()
    {
        return;
    }

    public virtual void makeExplod()
    {
        return;
    }
}
