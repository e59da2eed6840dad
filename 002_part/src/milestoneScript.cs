/*
 * Marks scene waypoints linked in a chain through nextMileStone. On Awake each one logs a warning
 * if it has no next link and, if flagged, puts itself in the shared static start or end slot.
 */
using System;
using UnityEngine;

[Serializable]
public class milestoneScript : MonoBehaviour
{
    public bool isStartingMileStone;

    public bool isLastMileStone;

    public milestoneScript nextMileStone;

    [NonSerialized]
    public static milestoneScript StartMile;

    [NonSerialized]
    public static milestoneScript EndMile;

    public virtual void Start()
    {
    }

    public virtual void Awake()
    {
        if (!nextMileStone)
        {
            Debug.Log("This waypoint is not connected.", this);
        }
        if (isStartingMileStone)
        {
            // If several are flagged, the last one to wake keeps the slot.
            StartMile = this;
        }
        if (isLastMileStone)
        {
            EndMile = this;
        }
    }

    public virtual void ActiveMileStone(Vector3 position)
    {
    }

    public virtual void Main()
    {
    }
}
