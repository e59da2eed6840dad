/*
 * Drives an AI car around a chain of waP waypoints and adjusts its pace to the player. Update runs
 * first each frame. It reads the player's waypoint count from calculateAwpc, moves activeWaP and
 * positionWap forward, and sets checkSped, disFac and boost. FixedUpdate then uses those values
 * for drag and drive force. awpc counts the waypoints this car has passed and is compared with the
 * player's awpcS, so a car behind the player gets more force. The car is reset when it stays
 * flipped, stays stuck or leaves a height band around its start position, and laps are counted
 * through lapW and through milestones.
 */
using UnityEngine;
[System.Serializable]
public class car45Sc : MonoBehaviour {
	public float distDiff;
	public float disFac;
	public int awpcS;
	private int awpcDiff;
	public Transform frontLeftWheel;
	public Transform frontRightWheel;
	public Transform backLeftWheel;
	public Transform backRightWheel;
	public float wheelForce;
	public GameObject playerCarObj;
	public float boost=1;
	GameObject Speedometer;
	public bool raceS=false;
	bool hasWheelContact = true;
	int steerMaxAngle=10;
	public waP activeWaP;
	float targetAngle;
	Vector3 relativeTarget;
	Vector3 targetPosition;
	float wheelRad;
	float plObjVel;
	float ObjVel;
	float resetTime=2f;
	float resetTimer;
	Transform tf1;
	Transform tf2;
	Transform tf3;
	Transform tf4;
	
	float resetTime2=4.75f;
	float resetTimer2;
	public Carstats45 lapW;
	public float tttt;
	float test;
	float a=0;
	float b=5f;
	public float adjustableWfor;
	float rotationDamping = 8.2f;	
	
	public GameObject fl;
	public GameObject fr;
	public GameObject rl;
	public GameObject rr;
	
	float velDiff;
	public float checkSped;
	public float velo;
	public float collFac = 1f;
	public Vector3 rt;
	public Vector3 slf;
	public float ta;
	float finish;
	public float veloF;
	
	public int awpc;
	public waP positionWap;
	public float disPosWap;
	public int startC;
	public bool raceStart;
	public float velTemp;
	public bool startingWaPPassed=false;
	public float timr;
	public float rtm = 1.5f;
	public int velD=1;
	float vel;
	float down=2.65f;
	float mas;
	
	
	public float info;
	
	public Vector3 scaleYy;
	public float scaleY=3;
	public float posYI;
	public float currY;
	public GameObject top;
	public GameObject bottom;
	
	//for milestones
	public milestoneScript mile;
	/// <summary>
	/// lapss is raised by countLaps only when the car passes a milestone while lapWap still equals
	/// lapwapInit.
	/// </summary>
	public int lapss = 0;//actual lap count
	
	public waP lapWap;//the waypoint needed for
	public waP lapwapInit;//comparing if loop ends	
	
	// Use this for initialization
	void Start () {

		recordInitPos();
		// The mass is cached so the collision down-force uses the mass from start.
		mas = rigidbody.mass;
	
		
		activeWaP=waP.start;
		positionWap = waP.start;
		rigidbody.centerOfMass = new Vector3(0,-.8f,0);
		// The float Random.Range includes both ends, so each car gets between 0 and adjustableWfor
		// of extra force.
		wheelForce+=Random.Range(0,adjustableWfor);
		tf1= frontLeftWheel.Find("fll").transform;
		tf2 = frontRightWheel.Find("frr").transform;
		tf3 = backRightWheel.Find("rrr").transform;
		tf4 = backLeftWheel.Find("rll").transform;
	}
	
	void UpdateWithTargetPosition(Vector3 target) {	
		relativeTarget = transform.InverseTransformPoint(target);
		
		targetAngle = Mathf.Atan2(relativeTarget.x, relativeTarget.z);
		targetAngle *= Mathf.Rad2Deg;
		
		targetAngle = Mathf.Clamp(targetAngle, -steerMaxAngle, steerMaxAngle);
		
		
		Quaternion targetRotation = Quaternion.LookRotation(target - transform.position);
		// In FixedUpdate, deltaTime is the fixed step; at 0.02 the wheels move 0.164 of the way
		// from the body's heading toward the target each step.
		frontLeftWheel.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotationDamping);
		frontRightWheel.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotationDamping);
		
		
		if(!raceS){
			// Clamp with min 0 and max equal to the value only stops negative drag. At veloF 50,
			// checkSped is 1.5 and drag is 0.048 + 1.5/410, about 0.0517.
			if(veloF < 97){rigidbody.drag= Mathf.Clamp(0.048f+checkSped/410, 0,0.048f+checkSped/410);	}
			else if(veloF >= 97 && veloF < 103){rigidbody.drag= Mathf.Clamp(0.057f+checkSped/355, 0,0.057f+checkSped/355);	}
			else if(veloF >= 103 && veloF < 107){rigidbody.drag= Mathf.Clamp(0.07f+checkSped/255, 0,0.07f+checkSped/255);}
			else if(veloF > 107){rigidbody.drag= Mathf.Clamp(0.087f+checkSped/225-velDiff, 0,0.55f);}
		}
		if (hasWheelContact){
			// After the car first moves faster than 4, a crawl under 26 sets boost to 2.3 until
			// Update recomputes it.
			if(veloF < 26 && startingWaPPassed){boost = 2.3f;}
		
			// Higher speed raises checkSped and so reduces the effective force, while disFac and
			// boost scale it up for a car that is behind.
			rigidbody.AddRelativeForce(0, 0, (wheelForce-checkSped)*activeWaP.forceMultiplier*boost*disFac);
			
			
			// Full lock above speed 10 overrides the speed-band drag with 0.27, except while raceS
			// is set.
			if(Mathf.Abs(targetAngle) == steerMaxAngle && Mathf.Sqrt(rigidbody.velocity.sqrMagnitude)>10 && raceS==false){
				
				rigidbody.drag= .27f;
			}
			hasWheelContact = true;
		}
	}
	void Update() {
		velo = Mathf.Sqrt(rigidbody.velocity.sqrMagnitude);
		checkY();
		countLaps();

		// For example, velo 120 gives 95 / 9, about 10.6; velo 50 gives 21 / 14 = 1.5; 34 or below
		// gives 0.
		if(velo > 100){checkSped = (velo-25)/(21-velo/10); }
		else if(velo <= 100 && velo > 34){checkSped = (velo-29)/(19-velo/10);}
		else{checkSped = 0;}

		

		if(!startingWaPPassed && !(rigidbody.velocity.magnitude <= 4)){
			startingWaPPassed = true;
		}
		
		
		// If the player object has no calculateAwpc component, awpcS keeps its last value.
		if((calculateAwpc)playerCarObj.GetComponent(typeof(calculateAwpc))!= null){
			
			 awpcS = ((calculateAwpc)playerCarObj.GetComponent(typeof(calculateAwpc))).awpcS;
		}
		
		advanceWaypoint();
		keepTrackofPOs();
		
		// Each waypoint the player leads by adds 0.05. A lead of 10 gives disFac 1.5; any lead of
		// 17 or more is capped at 1.85, and a car that is ahead stays at 1.
		tttt = (awpcS-awpc)*1f/20 ;
		
		disFac = 1+tttt;
		disFac = Mathf.Clamp(disFac, 1f, 1.85f);
		
		
	
		tf1.RotateAround(frontLeftWheel.position, frontLeftWheel.right, Time.deltaTime * 20*velo);
		tf2.RotateAround(frontRightWheel.position, frontRightWheel.right, Time.deltaTime * 20*velo);
		tf3.RotateAround(backRightWheel.position, backRightWheel.right, Time.deltaTime *20*velo );
		tf4.RotateAround(backLeftWheel.position, backLeftWheel.right, Time.deltaTime *20*velo );
		
		
		
		plObjVel = playerCarObj.rigidbody.velocity.magnitude;
		ObjVel = rigidbody.velocity.magnitude;
		
		velDiff = plObjVel - ObjVel;
		
		distDiff = Vector3.Distance(playerCarObj.transform.position, transform.position);
		
		// Within 35 units no band matches and boost keeps its last value. For example, at 50
		// units, with the player 19 faster and not behind in waypoints, boost is 1 + 19/95 = 1.2.
		if( !(distDiff <= 35) && !(distDiff > 110)){
			boost = 1f;
			if(awpc > awpcS){boost = 1.1f +  Mathf.Clamp(velDiff/89, 0, 0.35f );}//adjustable 
			else{boost = 1f +Mathf.Clamp(velDiff/95, 0,.26f );}
		}
		else if(!(distDiff <= 110) && !(distDiff >= 260)){
			
			if(awpcS > awpc){boost = 1.41f;}
			else if(velDiff > 25){boost = 1.29f;}
			else {boost = .96f;}
		}
		else if(!(distDiff < 260)){
			
			if(awpcS > awpc){boost = 1.99f;}
			else{	boost = .87f;}
		}
		
	}
	void FixedUpdate() {
		veloF = Mathf.Sqrt(rigidbody.velocity.sqrMagnitude);
		Check_If_Car_Is_Flipped();
		if(startingWaPPassed){Check_If_Car_Is_Stuck();}
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		targetPosition = activeWaP.CalculateTargetPosition(transform.position);
		
		// Once start_chek sets startC to 1, steering and drive force are no longer applied.
		if( startC ==0){UpdateWithTargetPosition(targetPosition);}
		
		Debug.DrawLine(transform.position, targetPosition, Color.white);
		
		
	}
	public void advanceWaypoint(){
		// Advancing uses an 80-unit radius checked every frame, not a trigger, and arriving back
		// at waP.start adds a lap to lapW.
		if (Vector3.Distance(transform.position, activeWaP.transform.position) < 80){
			activeWaP = activeWaP.next;
			if(activeWaP==waP.start){
				lapW.lap=lapW.lap+1;
			}
		}
		Debug.DrawRay (transform.position, Vector3.forward, Color.black);
	}
	
	public void keepTrackofPOs(){
		
		// positionWap advances only when it is level with or behind the car and the next waypoint
		// is ahead by more than a seventh of the gap between them; with a 70-unit gap, the next
		// one must be over 10 units ahead.
		if(transform.InverseTransformPoint(positionWap.transform.position).z <=0){
			
			if(transform.InverseTransformPoint(positionWap.next.transform.position).z > 0){
				if(transform.InverseTransformPoint(positionWap.next.transform.position).z >Vector3.Distance(positionWap.transform.position, positionWap.next.transform.position)/7 ){
					positionWap = positionWap.next;
				awpc++;
				}
			}
		}
		disPosWap = Vector3.Distance(transform.position, positionWap.transform.position);
		
	}
	void randomWaPGenerator(waP targetWap){
		int rand = Random.Range(1,4);
		int rand2=Random.Range(1,4);
		
	}
	void Check_If_Car_Is_Stuck(){
		// The stuck check only runs after the start speed is passed, and needs speed under 1.5 for
		// more than 4.75 seconds.
		if(veloF < 1.5f){
			resetTimer2 += Time.deltaTime;
		}
		else{resetTimer2 =0;
			
		}
		if(resetTimer2 > resetTime2){
			ResetStuckCar();		
		}
	}
	
	void ResetStuckCar(){
		boost=0;
		
		Vector3 resetPos = transform.position;
		// The reset point is the midpoint, on all three axes, between positionWap and the waypoint
		// before it, so the car lands on track it has already reached.
		resetPos.x = (positionWap.transform.position.x + positionWap.prev.transform.position.x)/2;
		resetPos.z = (positionWap.transform.position.z + positionWap.prev.transform.position.z)/2;
		resetPos.y = (positionWap.transform.position.y + positionWap.prev.transform.position.y)/2;
		transform.position = resetPos;
		
		transform.LookAt(activeWaP.next.transform);
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		resetTimer2 = 0;
		boost = 1;
	}
	
	void start_chek(){startC=1;}
	
	void chek_on_coll(Vector3 target){
		
		velTemp = rigidbody.velocity.z;
	}
	void Check_If_Car_Is_Flipped (){
		// A roll between 80 and 280 degrees for longer than 2 seconds counts as flipped.
		if(transform.localEulerAngles.z > 80 &&  transform.localEulerAngles.z < 280){
			resetTimer += Time.deltaTime;
		}else{resetTimer =0;
			
		}
		if(resetTimer > resetTime){
			FlipCar();		
		}
	}
	
	void FlipCar(){
		boost=1;
		
		
		// A car within 10 units of its waypoint is reset onto the following one.
		if(Vector3.Distance(activeWaP.transform.position, transform.position )<10){
			activeWaP = activeWaP.next;
			Debug.Log (" Vector3.Distance(activeWaP.transform.position, transform.position " + Vector3.Distance(activeWaP.transform.position, transform.position));
		}
		
		transform.position = transform.position + Vector3.up * .45f;
		Vector3 resetPos = transform.position;
		resetPos.x = activeWaP.transform.position.x;
		resetPos.z = activeWaP.transform.position.z;
		transform.position = resetPos;
		
		
		transform.rotation = Quaternion.LookRotation(activeWaP.next.transform.position - transform.position);
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		resetTimer = 0;
	}

	void OnCollisionStay(Collision collision) {
		
		
		info = -veloF*rigidbody.mass *down;
		// The down-force is along world y and scales with the current speed; at veloF 40 and mass
		// 1000, it is 40 × 1000 × 2.65 = 106000.
		rigidbody.AddForce(0,-veloF*mas*down,0);
	

	}
	void OnCollisionEnter(Collision collision) {
		rigidbody.AddForce(0, -veloF*mas *down, 0);
	}
	
	
	
	public void recordInitPos(){posYI = transform.position.y;}
	
	public void checkY(){
		currY = transform.position.y;
		// With scaleY 3, the car resets once it is over 330 above its start height, or more than 3
		// below it.
		if(currY > posYI +scaleY*110){
			rigidbody.angularVelocity = Vector3.zero;
			transform.localEulerAngles = new Vector3(0,0,0);
			
			Vector3 resetPos = transform.position;
			// This reset keeps the current height and velocity, and only moves x and z to the
			// midpoint.
			resetPos.x = (positionWap.transform.position.x + positionWap.prev.transform.position.x)/2;
			resetPos.z = (positionWap.transform.position.z + positionWap.prev.transform.position.z)/2;
			transform.position = resetPos;
			transform.LookAt(positionWap.next.transform);
		}
		else if(currY <posYI-scaleY){
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			transform.localEulerAngles = new Vector3(0,0,0);
			// Dropping onto the previous waypoint with zero velocity returns a fallen car to a
			// point on the track.
			transform.position = positionWap.prev.transform.position;
			transform.LookAt(positionWap.next.transform);
		}
	}
	
	
	
	
	
	public void rot(float t){
		
	}
	
	public void countLaps(){
		// A lap counts when the milestone is behind the car, its next milestone is ahead, and
		// lapWap is behind while still equal to lapwapInit.
		if(transform.InverseTransformPoint(mile.transform.position).z < 0){
			if(transform.InverseTransformPoint(mile.nextMileStone.transform.position).z > 0){
				if(transform.InverseTransformPoint(lapWap.transform.position).z < 0 && lapWap == lapwapInit){lapss++;}
				
			}
	}
		// lapWap moves to the next waypoint whenever it falls behind the car.
		if(transform.InverseTransformPoint(lapWap.transform.position).z < 0){
			lapWap= lapWap.next;
		}
		
	}
}
