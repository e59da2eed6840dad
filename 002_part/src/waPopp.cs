using UnityEngine;

/// <summary>
/// A waypoint of AICarFoppo's own loop; the one flagged isStart becomes waPopp.start in Awake.
/// </summary>
[System.Serializable]
public class waPopp : MonoBehaviour
{
	public waPopp next;
	public bool isStart;
	public float forceMultiplier = 1;
	[System.NonSerialized]
	public static waPopp start;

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
