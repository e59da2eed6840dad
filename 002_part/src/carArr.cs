/*
 * Points an arrow sprite from the host car toward its active marker, snapping the arrow to 0, 90,
 * 180 or 270 degrees and showing it only in some directions.
 */
using UnityEngine;

[System.Serializable]
public class carArr : MonoBehaviour {
	public CarStatsP hostSs;

	void Start () {
		rot.transform.renderer.enabled = false;
		
	}
	
	
	float targetAngle;
	Vector3 relMar;
	public GameObject rot;
	
	// Update is called once per frame
	public int count;
	float rVel;
	void Update () {
		
		count++;
		
		rVel = hostSs.rigidbody.velocity.magnitude;
		
		
		relMar = hostSs.transform.InverseTransformPoint(hostSs.activeM.transform.position);
		targetAngle = Mathf.Atan2(relMar.x, relMar.z);
		targetAngle *= Mathf.Rad2Deg;
		
		
		// Atan2 gives -180 to 180, so 270 minus it is 90 to 450, and the modulo keeps 0 to 360. A
		// marker straight ahead maps to 270 and is hidden; a marker directly behind maps to 90 and
		// is always shown.
		targetAngle = (270 - targetAngle)%360;
	
		if(targetAngle <= 230 && targetAngle > 120){targetAngle = 180;}
		else if((targetAngle < 60 && targetAngle >= 0) || targetAngle >= 310){targetAngle = 0;}
		else if(targetAngle >= 60 && targetAngle <= 120){targetAngle = 90;}
		else if(targetAngle > 230 && targetAngle < 310){
			targetAngle = 270;
			rot.transform.renderer.enabled = false;
		}
		
		// The 0 and 180 directions are only shown at speeds up to 25.5.
		if((targetAngle == 0 || targetAngle == 180) && rVel <= 25.5f){
			rot.transform.renderer.enabled = true;
		}
		else if(targetAngle == 90){rot.transform.renderer.enabled = true;}
		else{rot.transform.renderer.enabled = false;}
	
		rot.transform.localEulerAngles= new Vector3(0, 0, targetAngle);

	}
}
