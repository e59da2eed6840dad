/*
 * Spins the object 0.5 degrees about its Y axis every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class rot : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.Rotate(0.0f, 0.5f, 0.0f);
    }

    public virtual void Main()
    {
    }
}
