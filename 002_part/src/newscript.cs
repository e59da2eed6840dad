/*
 * Empty component with only an empty start hook.
 */
using System;
using UnityEngine;

[Serializable]
public class newscript : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Main()
    {
    }
}
