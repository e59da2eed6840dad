/*
 * Drives an AI car along a linked chain of waP3 waypoints and keeps its speed near the player's.
 * Each physics step, FixedUpdate checks whether the car is flipped and asks the active waypoint
 * for a target point. UpdateWithTargetPosition3 then steers the front wheels toward that point and
 * pushes the body forward, but only when OnCollisionStay has flagged a wheel contact since the
 * last push. Update spins the wheel meshes and sets boost3 from the distance and speed gap to the
 * player car. OnTriggerEnter and FlipCar move activeWaP3 along the chain.
 */
using UnityEngine;
[System.Serializable]
public class car3_scr : MonoBehaviour {
	public Transform frontLeftWheel3;
	public Transform frontRightWheel3;
	public Transform backLeftWheel3;
	public Transform backRightWheel3;
	public float wheelForce3;
	GameObject playerCarObj;
	/// <summary>
	/// Multiplier on the forward drive force, set by Update's distance bands; when the player is
	/// within 35 units or 500 or more away, no band matches and it keeps its last value.
	/// </summary>
	float boost3=1;
	GameObject Speedometer3;
	bool hasWheelContact3 = false;
	float steerMaxAngle3=60;
	waP3 activeWaP3;
	float targetAngle3;
	Vector3 relativeTarget3;
	Vector3 targetPosition3;
	float wheelRad3;
	float plObjVel3;
	float ObjVel3;
	float resetTime3=2f;
	float resetTimer3;
	float test3;
	float a=0;
	float b=5f;
	float velDiff=0;
		public Vector3 rt;
	public Vector3 slf;
	float ta;
	float finish;
	float vel;
	float down = 3;
	// Use this for initialization
	void Start () {
		wheelForce3=22;
		activeWaP3=waP3.start3;
		rigidbody.centerOfMass = new Vector3(0,0,0);
		// GameObject.Find returns null when no object has the given name, and reading .transform
		// from it then throws, so all of these names must exist in the scene.
		frontLeftWheel3 = GameObject.Find("wfl3").transform;
		frontRightWheel3 = GameObject.Find("wfr3").transform;
		backLeftWheel3 = GameObject.Find("wrl3").transform;
		backRightWheel3 = GameObject.Find ("wrr3").transform;
		playerCarObj = GameObject.Find ("catamount");

		Speedometer3 = GameObject.Find("Speed");
		rigidbody.inertiaTensorRotation = Quaternion.identity;
		// With mass 1000 the diagonal is (1000, 1000, 2000), so the body resists turning about its
		// local z axis twice as much as about x or y.
		rigidbody.inertiaTensor = new Vector3(1, 1, 2) * rigidbody.mass;
		
	}
	void UpdateWithTargetPosition3(Vector3 target) {	
		relativeTarget3 = transform.InverseTransformPoint(target);
		
		// Atan2(x, z) measures the angle from the car's forward axis; a target at local (1, 0, 1)
		// gives 45 degrees, and anything wider than 60 is clamped.
		targetAngle3 = Mathf.Atan2(relativeTarget3.x, relativeTarget3.z);
		targetAngle3 *= Mathf.Rad2Deg;
		
		targetAngle3 = Mathf.Clamp(targetAngle3, -steerMaxAngle3, steerMaxAngle3);
		
		frontLeftWheel3.localEulerAngles = new Vector3(0, targetAngle3, 0);
		frontRightWheel3.localEulerAngles = new Vector3(0, targetAngle3, 0);
		
		// Drag is reset every step, so the 1.8 cornering drag lasts only for steps where the turn
		// is sharper than 15 degrees and the speed is over 10.
		rigidbody.drag= 0.04f;
		if (hasWheelContact3){
			
			rigidbody.AddRelativeForce(0, 0, wheelForce3*activeWaP3.forceMultiplier3*boost3);
			
			if(Mathf.Abs(targetAngle3) > 15 && rigidbody.velocity.magnitude>10){
				rigidbody.drag= 1.8f;}
			// Clearing the flag means the next push waits until OnCollisionStay reports a wheel
			// touching something again.
			hasWheelContact3 = false;
		}
	}
	void Update() {
		// The wheel spins by 20 times speed degrees per second; at speed 10 and a 0.02 s frame,
		// that is 4 degrees.
		frontLeftWheel3.Find ("dfl3").RotateAround(frontLeftWheel3.position, frontLeftWheel3.right, Time.deltaTime * 20*rigidbody.velocity.magnitude);
		
		frontRightWheel3.Find ("dfr3").RotateAround(frontRightWheel3.position, frontRightWheel3.right, Time.deltaTime * 20*rigidbody.velocity.magnitude);
		
		backRightWheel3.Find ("drr3").RotateAround(backRightWheel3.position, backRightWheel3.right, Time.deltaTime *20*rigidbody.velocity.magnitude );
		backLeftWheel3.Find ("drl3").RotateAround(backLeftWheel3.position, backLeftWheel3.right, Time.deltaTime *20*rigidbody.velocity.magnitude );
		
		
		plObjVel3 = playerCarObj.rigidbody.velocity.magnitude;
		ObjVel3 = rigidbody.velocity.magnitude;
		
		velDiff = plObjVel3 -ObjVel3;	
		
		// Bands run 35 to 110 units, over 110 to under 250, and 250 to under 500. For example, if
		// the player moves at 30 and this car at 60, velDiff is -30, which falls in the 26 to 55
		// range and gives boost 0.25.
		if (!(Vector3.Distance(playerCarObj.transform.position, transform.position) <= 35) && !(Vector3.Distance(playerCarObj.transform.position, transform.position) > 110)){
			if(velDiff > 17){boost3 = 1.45f;}
			else if(-velDiff > 26 && -velDiff <= 55){boost3 = .25f;}
			else if (-velDiff > 55){ boost3 = .15f; }
			else{boost3 = 1f;}
		}
		else if(!(Vector3.Distance(playerCarObj.transform.position, transform.position) <= 110) && !(Vector3.Distance(playerCarObj.transform.position, transform.position) >= 250)){
			// A local z of zero or more means the player is level with this car or ahead of it.
			if(!(transform.InverseTransformPoint(playerCarObj.transform.position).z < 0)){boost3 = 1.35f;}
			else if (velDiff > 30){boost3 = 0.8f;}
			else{boost3 = 0.36f;}
		}
		else if(!(Vector3.Distance(playerCarObj.transform.position, transform.position) < 250) && !(Vector3.Distance(playerCarObj.transform.position, transform.position) >= 500)){
			if(!(transform.InverseTransformPoint(playerCarObj.transform.position).z < 0)){boost3 = 1.6f;}
			else{boost3 =.12f;}
		}
		
	}
	void FixedUpdate() {
		// The flip check runs before steering, so a car reset this step steers from its new pose.
		Check_If_Car_Is_Flipped();
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		targetPosition3 = activeWaP3.CalculateTargetPosition3(transform.position);
		
		Debug.DrawLine(transform.position, targetPosition3, Color.white);
		
		UpdateWithTargetPosition3(targetPosition3);
		
	}
	
	void OnTriggerEnter(Collider triggerWaypoint) {
		// The waypoint only advances when the car enters the collider of the active waypoint
		// itself, so other triggers are ignored.
		if(activeWaP3.collider == triggerWaypoint){
			activeWaP3=activeWaP3.next3;
		}
	}
	void randomWaPGenerator(waP targetWap){
		int rand = Random.Range(1,4);
		int rand2=Random.Range(1,4);
		
		
	
	}
	void Check_If_Car_Is_Flipped (){
		// A roll between 80 and 280 degrees counts as flipped, and the timer must stay above 2
		// seconds without interruption before the car is reset.
		if (transform.localEulerAngles.z > 80 && transform.localEulerAngles.z < 280){
			resetTimer3 += Time.deltaTime;
		}else{
			resetTimer3=0;
		}
		if (resetTimer3 > resetTime3){
			FlipCar();
		}
		
	}
	void FlipCar (){
		// If the car is already within 10 units of its waypoint, it is reset onto the following
		// one, so it is not placed on a point it has nearly passed.
		if(Vector3.Distance(activeWaP3.transform.position, transform.position )<10){
			activeWaP3 = activeWaP3.next3;
			Debug.Log (" Vector3.Distance(activeWaP3.transform.position, transform.position " + Vector3.Distance(activeWaP3.transform.position, transform.position));
		}
		transform.position = transform.position + Vector3.up * .45f;
		// Only x and z come from the waypoint, so y keeps the height raised by 0.45.
		Vector3 resetPos3 = transform.position;
		resetPos3.x = activeWaP3.transform.position.x;
		resetPos3.z = activeWaP3.transform.position.z;
		transform.position = resetPos3;
		transform.rotation = Quaternion.LookRotation(activeWaP3.next3.transform.position - transform.position);
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		resetTimer3 = 0;
	}
	void OnCollisionStay(Collision collision3) {
		// vel holds the speed from the most recent OnCollisionEnter, so the push along the car's
		// local down axis scales with the impact speed, not the current speed.
		rigidbody.AddRelativeForce(0, -vel*rigidbody.mass *down, 0);
		foreach (ContactPoint contact in collision3.contacts) {
			if (contact.thisCollider.transform == frontLeftWheel3)
				hasWheelContact3 = true;
			if (contact.thisCollider.transform == frontRightWheel3)
				hasWheelContact3 = true;
			if (contact.thisCollider.transform == backLeftWheel3)
				hasWheelContact3 = true;
			if (contact.thisCollider.transform == backRightWheel3)
				hasWheelContact3 = true;
		}
	}


	//when it hits the gound add force so it will stay with the ground
	void OnCollisionEnter(Collision collision3) {
		vel =rigidbody.velocity.magnitude;
		rigidbody.AddRelativeForce(0, -vel*rigidbody.mass *down, 0);
		
	}
}
