/*
 * Drives an opponent car around a loop of linked waypoints, starting from waP.start. It tunes its
 * pace against a player car that Start looks up by name. Update reads the speed, advances the two
 * waypoint pointers, and sets the catch-up factors disFac and boost from the player's waypoint
 * count, distance and speed. FixedUpdate resets the car when it is flipped or stuck, then steers
 * and pushes it toward the active waypoint's target point. Collisions press the car down with a
 * force that grows with speed, and calling start_chek halts steering and thrust.
 */
using UnityEngine;

[System.Serializable]
public class greenCar : MonoBehaviour
{

	public float throttle = 0.0f;
	public float topSpeed = 130.0f;
	public float disFac = 0;
	private int awpcDiff = 0;
	public int awpcS = 0;
	public Transform mTransform;

	public Transform frontLeftWheel;
	public Transform frontRightWheel;
	public Transform backLeftWheel;
	public Transform backRightWheel;

	public float wheelForce;
	private GameObject playerCarObj;
	public float boost = 1f;
	private GameObject Speedometer;
	public bool inWapAIMode = true;
	public bool raceS = false;
	private bool hasWheelContact = true;

	private int steerMaxAngle = 10;

	public waP activeWaP;


	private float targetAngle;
	private Vector3 relativeTarget;
	private Vector3 targetPosition;
	private float wheelRad;
	float plObjVel;
	float ObjVel;
	private float resetTime = 2.0f;
	private float resetTimer;
	private float resetTime2 = 3.25f;
	private float resetTimer2 = 0;
	public carStatsG lapW;
	float test;
	float a;
	float b = 5;
	public float rotationDamping = 6.0f;
	public GameObject fl;
	public GameObject fr;
	public GameObject rl;
	public GameObject rr;
	public float adjustableWfor = 0.65f;
	float velDiff;
	float checkSped;

	public float velo;
	public float collFac = 1.0f;
	public Vector3 rt;
	public Vector3 slf;
	public float ta;
	float finish;
	public int awpc = 0;
	public waP positionWap;
	public float disPosWap;
	public int startC = 0;
	public bool raceStart;
	public float velTemp;
	public bool startingWaPPassed = false;
	public float timr = 0;
	public float rtm = 1.5f;
	public int velD = 1;
	private float vel;
	float down = 2.2f;
	private float mas;
	public Vector3 scaleYy;
	public float scaleY = 0.7f;
	public float posYI, currY;
	public GameObject top, bottom;

	public virtual void Start()
	{

		mTransform = transform;
		topSpeed = 125;

		recordInitPos ();

		// mas is cached once here for OnCollisionStay, so later mass changes reach only
		// OnCollisionEnter.
		mas = rigidbody.mass;


		// A random extra in [0, adjustableWfor), up to 0.65 by default, makes each car's push
		// differ slightly.
		wheelForce += Random.Range (0, adjustableWfor);
		positionWap = waP.start;
		activeWaP = waP.start;
		rigidbody.centerOfMass = Vector3.zero;

		playerCarObj = GameObject.Find ("catamount");

		rigidbody.inertiaTensorRotation = Quaternion.identity;
		// Inertia about the local forward (z) axis is twice that about x and y, so the body
		// resists rolling more than pitching or yawing.
		rigidbody.inertiaTensor = new Vector3(1,1,2) * rigidbody.mass;



	}

	public virtual void UpdateWithTargetPosition(Vector3 target)
	{


		relativeTarget = mTransform.InverseTransformPoint(target);


		// Atan2 of local x over z gives the signed bearing to the target. A target at local
		// (1,0,1) gives 45°, which is clamped to the 10° limit and counts as full lock below.
		targetAngle = Mathf.Atan2(relativeTarget.x, relativeTarget.z);
		targetAngle *= Mathf.Rad2Deg;
		targetAngle = Mathf.Clamp(targetAngle, -steerMaxAngle, steerMaxAngle);



		Quaternion targetRotation = Quaternion.LookRotation(target-mTransform.position);

		// The front wheels turn only visually: each step they slerp from the body's rotation
		// toward facing the target by deltaTime*rotationDamping.
		frontLeftWheel.rotation = Quaternion.Slerp(mTransform.rotation, targetRotation, Time.deltaTime*rotationDamping);

		frontRightWheel.rotation = Quaternion.Slerp(mTransform.rotation, targetRotation, Time.deltaTime*rotationDamping);


		if(!raceS){
			// Drag rises with checkSped in three speed bands, e.g. velo 60 gives checkSped ≈2.64
			// and drag ≈0.0459.
			if (velo >= 107 && velo < 115)
				rigidbody.drag = Mathf.Clamp (0.045f + checkSped / 402, 0.045f, 0.045f + checkSped / 402);
			else if (velo >= 115) 
				rigidbody.drag = Mathf.Clamp (0.05f + checkSped / 350, 0.05f, 0.05f + checkSped / 350);
			else if (velo < 107)
				rigidbody.drag = Mathf.Clamp (0.04f + checkSped / 450, 0, 0.04f + checkSped / 450);
		}

		if (hasWheelContact)
		{
			// The push is wheelForce minus the speed penalty, scaled by the waypoint's multiplier
			// and the catch-up factors, so faster driving adds less thrust.
			rigidbody.AddRelativeForce(0, 0,(wheelForce-checkSped)*activeWaP.forceMultiplier * boost * collFac *disFac);

			// At full steering lock above speed 10, drag is replaced with 0.27 when raceS is
			// false, which slows the car through sharp turns.
			if(Mathf.Abs(targetAngle)==steerMaxAngle)       
				if(rigidbody.velocity.magnitude>10 && raceS == false){
					rigidbody.drag = 0.25f+0.02f;
				}

			hasWheelContact = true;
		}

	}

	public virtual void Update()
	{


		checkY ();


		velo = rigidbody.velocity.magnitude;

		throttle = (velo / topSpeed)*0.95f;

		if(velo>100){
			// Speed penalty examples: velo 120 gives 85/9 ≈9.44, velo 60 gives 29/11 ≈2.64, and 34
			// or below gives 0. The first denominator falls toward zero as velo nears 210.
			checkSped = (velo-35)/(21-velo/10);
		}
		else if (velo <= 100 && velo > 34)
			checkSped = (velo-31)/(17-velo/10);
		else
			checkSped = 0;

		// Stuck detection waits until the car has once exceeded speed 4, so a car at rest before
		// the start is not reset.
		if (startingWaPPassed == false) {
			if (rigidbody.velocity.magnitude > 4) {
				startingWaPPassed = true;
			}
		}



		// awpcS keeps its last value when the player object has no calculateAwpc.
		if (playerCarObj.GetComponent<calculateAwpc>() != null)
			awpcS = playerCarObj.GetComponent<calculateAwpc>().awpcS;
		advanceWaypoint ();
		keepTrackofPOs ();



		// disFac rises 0.05 for each waypoint the player leads by, clamped to 1..1.2.
		disFac = 1+ (awpcS-awpc)/20f;

		// If the player is three waypoints ahead, disFac is 1.15. If the player is behind, it
		// stays at 1.
		disFac = Mathf.Clamp (disFac, 1f, 1.2f);



		frontLeftWheel.Find("wfl2").RotateAround(frontLeftWheel.position, frontLeftWheel.right, Time.deltaTime * 20 * rigidbody.velocity.magnitude);
		frontRightWheel.Find("wfr2").RotateAround(frontRightWheel.position, frontRightWheel.right, Time.deltaTime * 20* rigidbody.velocity.magnitude);

		backRightWheel.Find("wrr2").RotateAround(backRightWheel.position, backRightWheel.right, Time.deltaTime * 20* rigidbody.velocity.magnitude);
		backLeftWheel.Find("wrl2").RotateAround(backLeftWheel.position, backLeftWheel.right, Time.deltaTime * 20* rigidbody.velocity.magnitude);

		plObjVel = playerCarObj.rigidbody.velocity.magnitude;
		ObjVel = rigidbody.velocity.magnitude;
		velDiff = plObjVel - ObjVel;

		// Rubber-banding by distance: between 35 and 110 the speeds are compared (velDiff is
		// player minus own), and beyond 110 the code checks whether the player is ahead (local z ≥
		// 0). Within 35, boost keeps its previous value.
		if (Vector3.Distance (playerCarObj.transform.position, mTransform.position) > 35 && Vector3.Distance (playerCarObj.transform.position, mTransform.position) <= 110) {
			// If the player is faster by 12, boost is 1.3. If this car is faster by 30 it is 0.85,
			// and if faster by 60 it is 0.75.
			if( velDiff > 11)
				boost = 1.3f;
			else if (-velDiff > 26 && -velDiff <= 55)
				boost = 0.85f;
			else if (-velDiff > 55)
				boost = 0.75f;
			else
				boost = 1f;
		} else if (Vector3.Distance (playerCarObj.transform.position, mTransform.position) > 110 && Vector3.Distance (playerCarObj.transform.position, mTransform.position) < 260) {
			if (mTransform.InverseTransformPoint (playerCarObj.transform.position).z >= 0) {
				boost = 1.25f;
			}else if (velDiff > 20)
				boost = 1.2f;
			else
				boost = 0.95f;
		} else if (Vector3.Distance (playerCarObj.transform.position, mTransform.position) >= 260) {
			if (mTransform.InverseTransformPoint (playerCarObj.transform.position).z >= 0) {
				boost = 1.36f;
			} else
				boost = 0.71f;
		}

	}

	public virtual void FixedUpdate()
	{
		Check_If_Car_Is_Flipped ();
		if (startingWaPPassed)
			Check_If_Car_Is_Stuck ();
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		// The target comes from the active waypoint, so advanceWaypoint in Update decides what the
		// car steers toward.
		targetPosition = activeWaP.CalculateTargetPosition2(mTransform.position);

		Debug.DrawLine(mTransform.position, targetPosition, Color.white);

		// startC stays 0 until start_chek is called; after that no steering or driving force is
		// applied.
		if (startC == 0 && inWapAIMode) {
			UpdateWithTargetPosition (targetPosition);


		}


	}

	public virtual void advanceWaypoint (){
		// The car switches waypoint once within 80 units, at most one per frame. Wrapping back to
		// waP.start counts a lap on lapW.
		if (Vector3.Distance (mTransform.position, activeWaP.transform.position) < 80) {
			activeWaP = activeWaP.next;
			if(activeWaP == waP.start)
				lapW.lap = lapW.lap+1;

		}

	}

	public virtual void keepTrackofPOs(){
		// positionWap moves on only when it is behind the car and its successor is ahead, so awpc
		// counts waypoints actually passed.
		if (transform.InverseTransformPoint (positionWap.transform.position).z <= 0
			&& transform.InverseTransformPoint (positionWap.next.transform.position).z > 0) {

			positionWap = positionWap.next;
			awpc += 1;
		}
		disPosWap = Vector3.Distance (transform.position,positionWap.transform.position);
	}


	public virtual void OnTriggerEnter(Collider triggerWaypoint)
	{

	}


	public virtual void randomWaPGenerator(waP targetWap){
		int X = Random.Range (1, 4);
		int i = Random.Range (1, 4);


	}

	public virtual void Check_If_Car_Is_Stuck()
	{
		// Time below speed 1.5 accumulates and any faster step restarts it, so 3.25 s near
		// standstill puts the car back on its active waypoint.
		if(rigidbody.velocity.magnitude < 1.5f) 
			resetTimer2 += Time.deltaTime;	
		else 
			resetTimer2 = 0;	


		if(resetTimer2 > resetTime2) 
			ResetStuckCar();
	}

	public virtual void ResetStuckCar()
	{

		boost = 0f;
		mTransform.position = activeWaP.transform.position;
		mTransform.LookAt (activeWaP.next.transform);
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		resetTimer2 = 0;
		boost = 1f;
	}

	public virtual void start_chek (){
		startC = 1;
	}

	public virtual void chek_on_coll(Vector3 target){
		velTemp = rigidbody.velocity.z;
	}

	public virtual void Check_If_Car_Is_Flipped()
	{
		// A local z angle between 80 and 280 means the car lies on its side or roof; 2 s in that
		// state triggers FlipCar.
		if(mTransform.localEulerAngles.z > 80 && mTransform.localEulerAngles.z < 280) 
			resetTimer += Time.deltaTime;
		else resetTimer = 0;


		if(resetTimer > resetTime) 
			FlipCar();
	}

	public virtual void FlipCar()
	{
		boost = 1;
		// If the car is already within 10 units of the active waypoint, that waypoint is skipped
		// so the car lands on one still ahead.
		if (Vector3.Distance (activeWaP.transform.position, mTransform.position) < 10)
			activeWaP = activeWaP.next;
		mTransform.position = mTransform.position + Vector3.up * 0.45f;
		Vector3 newPos = mTransform.position;
		newPos.x = activeWaP.transform.position.x;
		newPos.z = activeWaP.transform.position.z;
		mTransform.position = newPos;
		mTransform.rotation = Quaternion.LookRotation(activeWaP.next.transform.position - mTransform.position);

		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		resetTimer = 0;
	}

	public virtual void OnCollisionStay(Collision collision){
		vel = rigidbody.velocity.magnitude;  
		// Example: mass 1000 at speed 20 gives a downward local force of 44000.
		rigidbody.AddRelativeForce (0, -vel * mas * down, 0);
	}

	public virtual void OnCollisionEnter(Collision collision){
		vel = rigidbody.velocity.magnitude; 
		rigidbody.AddRelativeForce (0, -vel * rigidbody.mass * down, 0);

	}

	public virtual void rot(float t){

	}	

	public virtual void recordInitPos(){
		posYI = mTransform.position.y;
	}

	public virtual void checkY(){
		currY = mTransform.position.y;
		// Drifting outside start height ± scaleY (start 2.0 gives a band of 1.3 to 2.7) clears
		// spin and faces the car level toward the next waypoint, without moving it.
		if(currY > posYI + scaleY || currY < posYI - scaleY){
			rigidbody.angularVelocity = Vector3.zero;
			mTransform.localEulerAngles = new Vector3(0, 0, 0);
			mTransform.LookAt(activeWaP.next.transform);

		}
	}

	public virtual void Main() {
	}
}
