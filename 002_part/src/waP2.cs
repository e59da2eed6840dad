using UnityEngine;

/// <summary>
/// A waypoint of AICar2's own loop; the one flagged isStart becomes waP2.start in Awake.
/// </summary>
[System.Serializable]
public class waP2 : MonoBehaviour
{
	public waP2 next;
	public bool isStart;
	[System.NonSerialized]
	public static waP2 start;

	public virtual void Awake()
	{
		if (isStart)
			start = this;
	}

	public virtual Vector3 CalculateTargetPosition(Vector3 position)
	{
		return transform.position;
	}
}
