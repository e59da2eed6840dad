/*
 * Keeps the car's lap count in step with x.lapss each frame and, once it reaches lapsSel, switches
 * the car into a finishing state and saves its race time once.
 */
using UnityEngine;

[System.Serializable]

public class CarStats : MonoBehaviour {
	private waP activeWayPoint;
	public int activeWapCounter=0;
	public  car2_scr x;
	public  int laps;
	public GameObject countDobj;
	public car2_scr forceVar;
	public int lapsSel=3;
	public GameObject myPos;
	public milestoneScript mile;
	public float timr=0;
	public float tim=10;
	public float myTime=-100;
	public bool myTimrecorder = false;
	public GameObject tt;
	// Use this for initialization
	
	public virtual void  Start (){
		activeWayPoint = waP.start;
		myPos = GameObject.Find("posit");
		countDobj =  GameObject. Find("CountD");
	}
	
	public virtual void  countLaps (){
		
		// Negative local z means the milestone lies behind the car; with the next one ahead, this
		// detects passing it.
		if( transform.InverseTransformPoint(mile.transform.position).z< 0 ){
		
		if( transform.InverseTransformPoint(mile.nextMileStone.transform.position).z>0  )
		{
		
		if (  activeWayPoint==waP.start)
		{
			laps++;
			if(laps == lapsSel)
			ReachedGoal();
		}	
		}
		
		} 

		
	}
	
	
	// Update is called once per frame
	public virtual void  Update (){
	
		laps = x.lapss;
		if(laps == lapsSel)
		ReachedGoal();
	}
	
	
	
	public virtual void  ReachedGoal (){
		persistj  a = (persistj) GameObject.Find("dontdestroy").GetComponent(typeof(persistj));
		
		this.gameObject.rigidbody.drag = 0.09F;
		x.race = true;
		x.wheelForce = 2;
		// Update calls this every frame once finished, so wheelForce rises from 2 to 5 after tim
		// seconds.
		timr = timr + Time.deltaTime;
		if(timr >  tim)
		x.wheelForce = 5;
		
		// The flag saves the time only once; finishing 95.6 s after raceStrtTime stores 96.
		if(myTimrecorder==false)
		{
		myTime = Mathf.RoundToInt(Time.timeSinceLevelLoad -  (( starrt7wt)countDobj.GetComponent(typeof(starrt7wt))).raceStrtTime);
		
		myTimrecorder = true;
		a.car1Time = myTime;
		
		}
		
	}
}
