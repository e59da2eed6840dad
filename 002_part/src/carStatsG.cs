/*
 * Counts laps as the car passes through the trigger of the object named "mileLast", and shows the
 * count against lapsSel in the text of "positD". Once the target is met, it slows the car every
 * frame, flags xs as finished, and destroys the car after tim seconds.
 */
using System;

[Serializable]
public class carStatsG : UnityEngine.MonoBehaviour
{
	private waP activeWayPoint;

	public int lap;

	public greenCar forceVar;

	public greenCar xs;

	public int lapsSel;

	public UnityEngine.GameObject myPos;

	public UnityEngine.GameObject mile;

	public float timr;

	public float tim;

	public carStatsG()
	{
		// lap starts at -1, so with lapsSel 3 it takes four counted passes (-1→0→1→2→3) to finish.
		lap = -1;
		lapsSel = 3;
		tim = 10f;
	}

	public virtual void Start()
	{
		activeWayPoint = waP.start.next;
		myPos = UnityEngine.GameObject.Find("positD");
		myPos.guiText.text = lap + "/" + lapsSel;
		mile = UnityEngine.GameObject.Find("mileLast");
	}

	public virtual void Update()
	{
		if (lap == lapsSel) ReachedGoal();
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider triggerWaypoint)
	{
		// Only entries into the mileLast collider count. lap rises only while activeWayPoint is
		// waP.start, and each entry moves the pointer one waypoint on.
		if (mile.transform.collider == triggerWaypoint)
		{
			if (activeWayPoint == waP.start)
			{
				lap++;
				myPos.guiText.text = lap + "/" + lapsSel;
				if (lap == lapsSel) ReachedGoal();
			}
			activeWayPoint = activeWayPoint.next;
		}
	}

	/// <summary>
	/// Runs every frame from Update once lap equals lapsSel, so timr sums frame times; with tim 10
	/// the object is destroyed in the first frame after 10 seconds.
	/// </summary>
	public virtual void ReachedGoal()
	{
		rigidbody.drag = 0.9f;
		xs.raceS = true;
		xs.wheelForce = 10f;
		timr += UnityEngine.Time.deltaTime;
		if (!(timr <= tim)) UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
