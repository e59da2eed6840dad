/*
 * Handles another computer-driven car's finish, the same way as CarStatsD. Update copies lapss
 * from the linked car45Sc and, once it equals lapsSel, runs ReachedGoal every frame. That applies
 * drag 0.05 and wheel force 12, drops the force to 0.5 after tim seconds, and records the finish
 * time once into persistj.car2Time.
 */
using UnityEngine;

[System.Serializable]
public class Carstats45 : MonoBehaviour {
	private waP activeWayPoint;
	public int lap=-1;
	public car45Sc xs;
	public int lapsSel=3;
	public GameObject countDobj;
	public GameObject myPos;
	public milestoneScript mile;
	public float timr;
	public float tim = 10;
	public float myTime=-100;
	public bool myTimrecorder;
	// Use this for initialization
	public void Start () {
		activeWayPoint = waP.start.next;
		myPos = GameObject.Find ("positS5");
		countDobj = GameObject.Find("CountD");
	}

	// Update is called once per frame
	public void Update () {
		lap = xs.lapss;
		// The lap count stays at lapsSel after the finish, so ReachedGoal repeats each frame and
		// timr keeps growing.
		if (lap == lapsSel) {
			ReachedGoal ();

		}

	}
	public void countLaps (){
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
		this.rigidbody.drag = 0.05f;
		xs.raceS = true;
		xs.wheelForce = 12;
		persistj per = (persistj)GameObject.Find ("dontdestroy").GetComponent(typeof(persistj));
		timr +=Time.deltaTime;
		if (timr <= tim) {

		} else {
			xs.wheelForce = 0.5f;
		}
		// myTimrecorder makes the time be written only on the first call, so later frames do not
		// overwrite it.
		if (!myTimrecorder) {
			myTime =Mathf.RoundToInt( Time.timeSinceLevelLoad - ((starrt7wt)countDobj.GetComponent(typeof(starrt7wt))).raceStrtTime);
			myTimrecorder = true;
			per.car2Time = myTime;
		}
	}
}
