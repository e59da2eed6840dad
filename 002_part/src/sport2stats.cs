/*
 * Watches an AI car's lap count and handles its finish. Each frame, lap takes xs.lapss; while it
 * equals lapsSel, ReachedGoal sets raceS, sets wheelForce to 3 and then to 0.1 after tim seconds,
 * and records the finish time once.
 */
using UnityEngine;

[System.Serializable]

public class sport2stats : MonoBehaviour {

	waP activeWayPoint;
	
	public int lap=-1;
	
	public sport2 forceVar;
	
	public sport2 xs;
		public int lapsSel = 3;
		
	public GameObject myPos;
	public GameObject countDobj;
		public milestoneScript mile;
	
	public float timr;
	public float tim = 10;
	public float myTime = -100;
	public bool myTimrecorder = false;
	
	// Use this for initialization
	public virtual void  Start (){
		
	
			activeWayPoint = waP.start.next;
			
		
		myPos = GameObject.Find("positS2");
		
			countDobj = GameObject.Find("CountD");
	}
	
	public virtual void Update () {
		
		lap = xs.lapss;
	if(lap==lapsSel)
			ReachedGoal();
	
	}
	
	public virtual void ReachedGoal(){
		
		rigidbody.drag = 0.01f;

			xs.raceS = true;
			xs.wheelForce = 3;
				timr+=Time.deltaTime;
			persistj write = (persistj)GameObject.Find("dontdestroy").GetComponent(typeof(persistj));
			if(timr>tim)
			xs.wheelForce = 0.1f;
			
			if(myTimrecorder == false)
			{
				// Whole seconds since level load minus the race start time held by starrt7wt on
				// CountD, stored in persistj.car3Time.
				myTime=Mathf.RoundToInt(Time.timeSinceLevelLoad -((starrt7wt)(countDobj.GetComponent(typeof(starrt7wt)))).raceStrtTime);
				myTimrecorder = true;
				write.car3Time = myTime;
			}
	}
}
