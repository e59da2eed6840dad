/*
 * Counts laps by walking a chain of waypoint triggers through next3, adding a lap at the start
 * waypoint and braking the car after three.
 */
using UnityEngine;

[System.Serializable]

public class CarStats_c3 : MonoBehaviour {
	private waP3 activeWayPoint;
	public int lap=0;
	public  car3_scr forceVar;
	// Use this for initialization
	
	public virtual void  Start (){
		activeWayPoint = waP3.start3.next3;
	}
	public virtual void  OnTriggerEnter ( Collider triggerWaypoint  ){
	
		// Triggers other than the expected waypoint are ignored, so points skipped or hit out of
		// order never advance the chain.
		if (activeWayPoint.GetComponent<Collider>()==triggerWaypoint)
		{
			if (activeWayPoint == waP3.start3 )
			{
				lap++;
				if(lap == 3)
				ReachedGoal();
			}	
			activeWayPoint=activeWayPoint.next3;
			
			Debug.Log(" activeWayPoint "+ activeWayPoint);
		}
		
	}
	
	public virtual void  ReachedGoal (){
		this.gameObject.rigidbody.drag = 15;
	}
}
