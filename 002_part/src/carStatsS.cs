/*
 * Tracks race progress for a car. Each frame it copies the lap count from xs, and when that count
 * reaches lapsSel it slows the car and flags xs as finished. It also records the finish time once
 * into the persistj component on "dontdestroy".
 */
using System;

[Serializable]
public class carStatsS : UnityEngine.MonoBehaviour
{
	private waP activeWayPoint;

	public int lap;

	public sports_car forceVar;

	public sports_car xs;

	public int lapsSel;

	public UnityEngine.GameObject myPos;

	public UnityEngine.GameObject countDobj;

	public milestoneScript mile;

	public float timr;

	public float tim;

	public float myTime;

	public bool myTimrecorder;

	public carStatsS()
	{
		lap = -1;
		lapsSel = 3;
		tim = 10f;
		myTime = -100f;
	}

	public virtual void Start()
	{
		activeWayPoint = waP.start.next;
		myPos = UnityEngine.GameObject.Find("positS");
		countDobj = UnityEngine.GameObject.Find("CountD");
	}

	public virtual void Update()
	{
		// Overwrites any count made by countLaps, so xs.lapss is the value that decides when the race
		// is finished.
		lap = xs.lapss;
		if (lap == lapsSel) ReachedGoal();
	}

	public virtual void countLaps()
	{
		// A lap counts only when the mile milestone is behind the car (negative local z), its next
		// milestone is not behind, and activeWayPoint is waP.start.
		if (!(transform.InverseTransformPoint(mile.transform.position).z >= 0))
		{
			if (!(transform.InverseTransformPoint(mile.nextMileStone.transform.position).z <= 0) && activeWayPoint == waP.start)
			{
				lap++;
				if (lap == lapsSel) ReachedGoal();
			}
		}
	}

	public virtual void ReachedGoal()
	{
		rigidbody.drag = 0.09f;
		xs.raceS = true;
		xs.wheelForce = 8f;
		persistj persistData = (persistj)UnityEngine.GameObject.Find("dontdestroy").GetComponent(typeof(persistj));
		timr += UnityEngine.Time.deltaTime;
		// After more than tim seconds of frames spent at the goal, the wheel force drops from 8 to
		// 1.
		if (!(timr <= tim)) xs.wheelForce = 1f;
		// myTimrecorder makes the time be written only once, even though ReachedGoal runs every
		// frame; until then myTime keeps its initial -100.
		if (!myTimrecorder)
		{
			// Gives the finish time in whole seconds: for example, 95.6 s since level load minus a
			// race start of 12.2 s is 83.4, which rounds to 83.
			myTime = UnityEngine.Mathf.RoundToInt(UnityEngine.Time.timeSinceLevelLoad - ((starrt7wt)countDobj.GetComponent(typeof(starrt7wt))).raceStrtTime);
			myTimrecorder = true;
			persistData.car4Time = myTime;
		}
	}

	public virtual void Main()
	{
	}
}
