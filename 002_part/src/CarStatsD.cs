/*
 * Handles a computer-driven car's finish. Each frame Update copies the lap count from the linked
 * donSc and, once it equals lapsSel, calls ReachedGoal every frame. That sets drag and a finish
 * wheel force, lowers the force after tim seconds, and records the finish time once into
 * persistj.car5Time.
 */
using UnityEngine;

[System.Serializable]
public class CarStatsD : MonoBehaviour {
	private waP activeWayPoint;
	public int lap=-1;
	public donSc forceVar;
	public donSc xs;
	public int lapsSel=3;
	public GameObject myPos;
	public GameObject countDobj;
	public milestoneScript mile;
	public float timr;
	public float tim = 10;
	public float myTime=-100;
	public bool myTimrecorder;
	// Use this for initialization
	public void Start () {
		activeWayPoint = waP.start.next;
		myPos = GameObject.Find ("positD");
		countDobj = GameObject.Find("CountD");
	}
	
	// Update is called once per frame
	public void Update () {
		lap = xs.lapss;
		// Stays true after the finish, so ReachedGoal runs every frame and its timer keeps
		// advancing.
		if (lap == lapsSel) {
			ReachedGoal ();

		}


	}
	public void countLaps (){
		// The milestone must be level with or ahead of the car, and the next milestone level with
		// or behind it, in the car's local z.
		if (transform.InverseTransformPoint (mile.transform.position).z >= 0 ) {
			if (transform.InverseTransformPoint (mile.nextMileStone.transform.position).z <= 0 ) {
				if ((activeWayPoint == waP.start)) {
					lap++;
					if (lap == lapsSel) {
						ReachedGoal ();
					}
			}
		}
	}
	}
	public void ReachedGoal ()
	{
		this.rigidbody.drag = 0.09f;
		xs.raceS = true;
		xs.wheelForce = 8;
		persistj per = (persistj)GameObject.Find ("dontdestroy").GetComponent(typeof(persistj));
		timr +=Time.deltaTime;
		// For the first tim seconds (10 by default) the finish wheel force of 8 holds; after that
		// it drops to 1.
		if (timr <= tim) {
			
		} else {
			xs.wheelForce = 1;
		}
		if (!myTimrecorder) {
					// The race time is seconds since level load minus the race start time stored
					// by starrt7wt on CountD, rounded to a whole number.
					myTime =Mathf.RoundToInt( Time.timeSinceLevelLoad - ((starrt7wt)countDobj.GetComponent(typeof(starrt7wt))).raceStrtTime);
			myTimrecorder = true;
			per.car5Time = myTime;
		}
	}
}
