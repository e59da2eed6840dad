using UnityEngine;

/// <summary>
/// A waypoint of car3_scr's own loop; the one flagged isStart becomes waP3.start3 in Awake.
/// </summary>
[System.Serializable]
public class waP3 : MonoBehaviour
{
	public waP3 next3;
	public bool isStart;
	public float forceMultiplier3 = 1;
	[System.NonSerialized]
	public static waP3 start3;

	public virtual void Awake()
	{
		if (isStart)
			start3 = this;
	}

	public virtual Vector3 CalculateTargetPosition3(Vector3 position)
	{
		return transform.position;
	}
}
