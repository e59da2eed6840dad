/*
 * Empty component with nothing in its start or update hooks.
 */
using System;
using UnityEngine;

[Serializable]
public class @new : MonoBehaviour
{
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
