using UnityEngine;

/// <summary>
/// A waypoint of the obstacle-avoiding cars' loop (AIR, AIRnew); the one flagged isStart becomes
/// airW.start in Awake.
/// </summary>
[System.Serializable]
public class airW : MonoBehaviour
{
	public airW next;
	public bool isStart;
	[System.NonSerialized]
	public static airW start;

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
