/*
 * Calls makeExplod every frame; it checks explode but takes no action either way.
 */
using System;
using UnityEngine;

[Serializable]
public class explodeVicinity : MonoBehaviour
{
    public bool explode;

    public virtual void Start()
    {
        return;
    }

    public virtual void Update()
    {
        makeExplod();
        return;
    }

    public virtual void makeExplod()
    {
        if (explode)
        {
        }
        return;
    }
}
