using UnityEngine;

/// <summary>
/// A waypoint of the race loop. The scene links each to its next and flags one as the start; in
/// Awake each registers itself, as milestoneScript registers StartMile, so the cars' Start can
/// read waP.start.
/// </summary>
[System.Serializable]
public class waP : MonoBehaviour
{
	public waP next;
	public waP prev;
	public bool isStart;
	public int serial;
	// The AI push is multiplied by it.
	public float forceMultiplier = 1;
	public bool fairPlayAllowed;
	[System.NonSerialized]
	public static waP start;
	[System.NonSerialized]
	public static int totalNumerOfThis;

	public virtual void Awake()
	{
		if (isStart)
			start = this;
		// Serials run from 1 to totalNumerOfThis, so calculateAwpc's array of totalNumerOfThis + 1
		// holds them all.
		totalNumerOfThis++;
		serial = totalNumerOfThis;
		if (next)
			next.prev = this;
	}

	// The cars change waypoint themselves, so each steers for the waypoint itself.
	public virtual Vector3 CalculateTargetPosition(Vector3 position)
	{
		return transform.position;
	}

	public virtual Vector3 CalculateTargetPosition2(Vector3 position)
	{
		return transform.position;
	}

	public virtual Vector3 CalculateTargetPosition3(Vector3 position)
	{
		return transform.position;
	}
}
