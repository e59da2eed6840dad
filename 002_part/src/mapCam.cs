/*
 * Holds a target object reference but does nothing each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class mapCam : MonoBehaviour
{
    public GameObject target;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
