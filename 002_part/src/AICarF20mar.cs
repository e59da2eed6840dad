/*
 * A component with only an empty Main method, so attaching it adds no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class AICarF20mar : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
