/*
 * Turns this object every frame to face the target object's transform.
 */
using System;
using UnityEngine;

[Serializable]
public class lightDirec : MonoBehaviour
{
    public GameObject target;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.LookAt(target.transform);
    }

    public virtual void Main()
    {
    }
}
