/*
 * Drives a computer-controlled car along a linked chain of waypoints. It steers the front wheels
 * toward a target point and pushes the rigidbody forward with a force scaled by the waypoint
 * multiplier, a rubber-band boost and a distance factor. Update turns speed into a penalty
 * (checkSped), compares its waypoint count awpc with the player's awpcS to set disFac and boost,
 * and advances both the steering waypoint and the position waypoint. FixedUpdate reads speed, runs
 * the flip and stuck checks, and steers and drives while startC is 0. OnCollisionStay sets
 * hasWheelContact, which the drive step consumes and clears, so force needs a wheel contact since
 * the last push.
 */
using UnityEngine;

[System.Serializable]
public class sports_car : MonoBehaviour {

	public float distDiff;

	private int awpcDiff;

	public Transform frontLeftWheel;
	public Transform frontRightWheel;
	public Transform backLeftWheel;
	public Transform backRightWheel;

	public float wheelForce;

	private GameObject playerCarObj;

	public float boost =1.0f;

	private GameObject Speedometer;
	public float disFac;
	public bool raceS;
	public bool hasWheelContact;

	/// <summary>
	/// Steering limit in degrees; reaching it exactly also triggers the extra turning drag in
	/// UpdateWithTargetPosition.
	/// </summary>
	private float steerMaxAngle = 3f;
	
	private waP activeWaP;

	private float targetAngle;

	private Vector3 relativeTarget;
	private Vector3 targetPosition;

	private float wheelRad;

	private float plObjVel;
	private float ObjVel;

	/// <summary>
	/// Seconds the car must stay rolled over before FlipCar runs.
	/// </summary>
	private float resetTime = 2f;
	private float resetTimer;
	private Transform tf1;
	private Transform tf2;
	private Transform tf3;
	private Transform tf4;
	
	/// <summary>
	/// Seconds spent below speed 1.5 before ResetStuckCar runs; counted only after
	/// startingWaPPassed.
	/// </summary>
	private float resetTime2 = 4.75f;
	private float resetTimer2;

	public carStatsS lapW;

	public int awpcS;

	public float t;

	private float test;

	private float a;
	private float b=5f;

	public float adjustableWfor= 0.35f;

	private float velDiff;
	public float checkSped;
	public float velo;

	public float collFac=1;

	public Vector3 rt;

	public Vector3 slf;
	public float ta;

	private float finish;

	public float veloF;
	public int awpc;

	public waP positionWap;

	public float disPosWap;

	public int startC;
	public bool raceStart;
	public float velTemp;
	public bool startingWaPPassed;

	public float timr;

	public float rtm = 1.5f;

	public int velD = 1;
	private float vel;
	/// <summary>
	/// Downforce coefficient: each collision frame pushes down by speed times mass times this.
	/// </summary>
	private float down = 2.65f;
	private float mas;

	public Vector3 scaleYy;

	/// <summary>
	/// Height band for checkY: with scaleY 3 and start height 0, rising above 330 or dropping below
	/// -3 triggers a reposition.
	/// </summary>
	public float scaleY = 3;
	public float posYI;
	public float currY;
	public GameObject top;
	public GameObject bottom;

	public milestoneScript mile;

	public int lapss;
	public waP lapWap;
	public waP lapwapInit;

	public void Start (){
		recordInitPos();
		// Adds a random 0 to adjustableWfor to the base force, so each instance starts with a
		// slightly different pace.
		wheelForce = wheelForce + Random.Range(0f,adjustableWfor);
		mas = rigidbody.mass;
		activeWaP = waP.start;
		positionWap = waP.start;
		frontLeftWheel = GameObject.Find("WheelFLAs").transform;
		frontRightWheel = GameObject.Find("WheelFRAs").transform;
		backLeftWheel = GameObject.Find("WheelRLAs").transform;
		backRightWheel = GameObject.Find("WheelRrAs").transform;
		playerCarObj = GameObject.Find("catamount");
		Speedometer = GameObject.Find("Speed");

		tf1=frontLeftWheel.Find("DiscBrakeFLAs").transform;
		tf2=frontRightWheel.Find("DiscBrakeFRAs").transform;
		tf3=backRightWheel.Find("DiscBrakeRRAs").transform;
		tf4= backLeftWheel.Find("DiscBrakeRLAs").transform;

		// A lowered centre of mass makes the body less prone to rolling over.
		rigidbody.centerOfMass = new Vector3(0,-0.78f,0);
	}
	
	public void UpdateWithTargetPosition (Vector3 target) {
		// Atan2(x, z) of the target in local space is its heading from the car's forward axis; a
		// point at local (1,0,1) gives 45 degrees, which is then clamped to 3.
		relativeTarget= transform.InverseTransformPoint(target);
		targetAngle = Mathf.Atan2(relativeTarget.x ,relativeTarget.z);
		targetAngle *= Mathf.Rad2Deg;
		targetAngle = Mathf.Clamp(targetAngle, -steerMaxAngle, steerMaxAngle);
		frontLeftWheel.localEulerAngles = new Vector3(0,targetAngle,0);
		frontRightWheel.localEulerAngles = new Vector3(0,targetAngle,0);

		// Until raceS is set, drag grows with checkSped: checkSped 0 gives 0.0385 and 47.5 gives
		// 0.1385; above veloF 108 the base and slope are higher. The lower bound 0 keeps drag from
		// going negative.
		if(raceS==false){
		if(veloF<108){
		rigidbody.drag = Mathf.Clamp((0.0385f + (checkSped/475)),0,(0.0385f + (checkSped/475)));
		}else{

		rigidbody.drag = Mathf.Clamp((0.0415f + (checkSped/445)),0,(0.0415f + (checkSped/445)));

		}
		}
		if(hasWheelContact){
		// Once the start waypoint is passed, speed below 24 forces boost to 2.22; Update's
		// distance bands may overwrite it later.
		if(veloF<24 && startingWaPPassed){

		boost = 2.22f;

		}
		// Force falls as checkSped rises, acting as a soft top speed; wheelForce 100, checkSped 20
		// and all multipliers 1 give 80.
		rigidbody.AddRelativeForce(0,0, (wheelForce-checkSped) *activeWaP.forceMultiplier*boost* collFac *disFac);
		// Cleared so the next push needs a fresh wheel contact from OnCollisionStay.
		hasWheelContact = false;
		// At full lock above speed 10, drag becomes 0.41, replacing the speed-based drag set
		// above.
		if(Mathf.Abs(targetAngle) == steerMaxAngle){
		if(raceS==false)
		if(rigidbody.velocity.magnitude >10)
		rigidbody.drag = 0.41f;
		}
		}

	}

	public void Update (){
	velo = Mathf.Sqrt (rigidbody.velocity.sqrMagnitude);

		checkY();

		countLaps();

	// checkSped is zero up to speed 34 and then grows faster as the denominator shrinks: velo 60
	// gives 27/16.5 ≈ 1.64, and velo 100 gives 77/9.5 ≈ 8.1.
	if(velo>90){
	checkSped = (velo-23)/(19.5f-velo/10); 
	}else if(velo>34 && velo <=90){
	checkSped = ( velo -33)/(22.5f-velo/10); 
	}else{
	checkSped =0;
	}

	// Latches true the first time speed passes 4; it enables the stuck check and the low-speed
	// boost.
	if(startingWaPPassed == false && velo >4){
	startingWaPPassed = true;
	}

		calculateAwpc awpcP;
		// If the player lacks the component, awpcS keeps its previous value.
		awpcP =  playerCarObj.GetComponent(typeof(calculateAwpc)) as calculateAwpc;
		if(awpcP!=null)
		awpcS = awpcP.awpcS; 
		advanceWaypoint();
		keepTrackofPOs();
		// Catch-up factor: each waypoint the car trails the player adds 0.05, clamped to 1..1.35;
		// trailing by 4 gives 1.2, and leading gives 1.
		t = (((awpcS-awpc) *1)* 1f/20);
		disFac = 1 + t;
		
		disFac = Mathf.Clamp(disFac,1,1.35f);
		
		// Each disc spins about its wheel's right axis at 20 degrees per second per unit of speed.
		frontLeftWheel.Find("DiscBrakeFLAs").RotateAround(frontLeftWheel.position, frontLeftWheel.right, (Time.deltaTime * 20*velo));
		frontRightWheel.Find("DiscBrakeFRAs").RotateAround(frontRightWheel.position, frontRightWheel.right, (Time.deltaTime * 20*velo));
		backRightWheel.Find("DiscBrakeRRAs").RotateAround(backRightWheel.position, backRightWheel.right, (Time.deltaTime * 20*velo));
		backLeftWheel.Find("DiscBrakeRLAs").RotateAround(backLeftWheel.position, backLeftWheel.right, (Time.deltaTime * 20*velo));
		
		plObjVel = playerCarObj.rigidbody.velocity.magnitude;
		ObjVel = velo;
		// A positive velDiff means the player is moving faster than this car.
		velDiff = plObjVel - ObjVel;
		
		
		distDiff = Vector3.Distance(playerCarObj.transform.position,transform.position);
		
		// Distance bands set boost each frame. Under 35 units the last boost is kept. From 35 to
		// 110 a car ahead of the player gets the larger boost, as in the other rubber-band cars;
		// farther out a car ahead is slowed and a car behind is sped up.
		if(distDiff >35 && distDiff <=110){
		boost =1;
		if(awpc > awpcS){
		// velDiff 26.7 gives 0.3, clamped to 0.29, so boost is 1.32.
		boost = 1.03f + Mathf.Clamp(velDiff/89,0,0.29f);
		}else{
		// A faster player lowers boost by up to 0.2; velDiff 8 gives 0.9.
		boost = 1 - Mathf.Clamp(velDiff/80,0,0.2f);
		}
		}else if(distDiff > 110 && distDiff <260){
		if(awpcS > awpc){
		boost = 1.29f;
		}else if(velDiff >30){
		boost = 1.26f;
		}else{
		boost = 0.87f;
		}
		}else if(distDiff >= 260 ){
		if(awpcS >awpc){
		boost = 1.47f;
		}else{
		boost = 0.61f;
		}
		}
		
	}
	
	
	public void FixedUpdate(){

		if(Input.GetKey("q"))
		rigidbody.AddExplosionForce(55555, transform.position,110,1);
		veloF = Mathf.Sqrt (rigidbody.velocity.sqrMagnitude);
		Check_If_Car_Is_Flipped();
		if(startingWaPPassed)
		Check_If_Car_Is_Stuck();
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		// The target is recomputed every physics step from the active waypoint and the current
		// position.
		targetPosition = activeWaP.CalculateTargetPosition2(transform.position);
		Debug.DrawLine(transform.position,activeWaP.transform.position,Color.white);
		if(startC ==0)
		UpdateWithTargetPosition(targetPosition);

	}


	public void advanceWaypoint(){
	// A waypoint within 75 units counts as reached, and at most one advance happens per call;
	// reaching start again increments lapW.lap.
	if( Vector3.Distance(transform.position, activeWaP.transform.position)<75){
	activeWaP = activeWaP.next;
	if(activeWaP == waP.start)
	lapW.lap ++;
	}

	}

	public void keepTrackofPOs(){
	// positionWap advances only when it is behind the car and the next one is ahead by more than a
	// seventh of their spacing; for waypoints 70 apart, the next must be over 10 ahead in local z.
	// Each advance increments awpc, the count compared with the player's.
	if(transform.InverseTransformPoint(positionWap.transform.position).z <=0 )//if target is behind
	{
	if(transform.InverseTransformPoint(positionWap.next.transform.position).z > 0)
	{
	if(transform.InverseTransformPoint(positionWap.next.transform.position).z >Vector3.Distance(positionWap.transform.position,positionWap.next.transform.position)/7 ){
	positionWap = positionWap.next;
	awpc++;
	}
	}
	}
	disPosWap = Vector3.Distance(transform.position,positionWap.transform.position);
	}

	public void randomWaPGenerator(waP targetWap){
	int selControl= Random.Range(1,4);
	int selPoin = Random.Range(1,4);
	}
	
	public void Check_If_Car_Is_Stuck(){
		// Any frame at 1.5 or faster resets the timer, so 4.75 continuous slow seconds are needed.
		if(veloF < 1.5f){
			resetTimer2 += Time.deltaTime;
		}else{
		resetTimer2 = 0;
		}
		
		if(resetTimer2 > resetTime2){
		ResetStuckCar();
		}
	}
	
	
	public void ResetStuckCar(){
	boost = 0;
	var n = transform.position;
	// Moves the car, axis by axis, to the midpoint of positionWap and its previous waypoint, then
	// faces the waypoint after the active one.
	n.x =  (positionWap.transform.position.x + positionWap.prev.transform.position.x)/2;
	transform.position =  n;
	 n = transform.position;
	n.z =  (positionWap.transform.position.z + positionWap.prev.transform.position.z)/2;
	transform.position =  n;
	 n = transform.position;
	n.y =  (positionWap.transform.position.y + positionWap.prev.transform.position.y)/2;
	transform.position =  n;
	transform.LookAt(activeWaP.next.transform);
	// Clearing both velocities keeps the old motion from carrying over after the teleport.
	rigidbody.velocity = Vector3.zero;
	rigidbody.angularVelocity = Vector3.zero;
	
	resetTimer2 = 0;
	boost = 1;
	}

	public void start_chek(){

	startC = 1;
	}


	public void chek_on_coll(Vector3 target){


	velTemp = rigidbody.velocity.z;
	
	}

	public void Check_If_Car_Is_Flipped(){
		// localEulerAngles.z lies in 0..360, so 80 to 280 covers a roll beyond 80 degrees either
		// way.
		if(transform.localEulerAngles.z > 80 && transform.localEulerAngles.z < 280){
			resetTimer += Time.deltaTime;
		}else{
		resetTimer = 0;
		}
		
		if(resetTimer > resetTime){
		FlipCar();
		}
	}
	
	public void FlipCar(){
		boost = 1;
	// A nearly reached waypoint is skipped, so the car is placed over the one after it.
	if(Vector3.Distance(activeWaP.transform.position,transform.position) <10){
	activeWaP = activeWaP.next ;
	Debug.Log(" Vector3.Distance(activeWaP.transform.position, transform.position "+Vector3.Distance(activeWaP.transform.position,transform.position));
	}

		// Lifts 0.45, moves over the active waypoint in x and z while keeping height, then points
		// at the following waypoint.
		transform.position = transform.position + (Vector3.up*0.45f);
		var n = transform.position;
		n.x =  activeWaP.transform.position.x;
		transform.position =  n;
		
		n = transform.position;
		n.z =  activeWaP.transform.position.z;
		transform.position =  n;
		transform.rotation =  Quaternion.LookRotation (activeWaP.next.transform.position - transform.position);
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		resetTimer = 0;
	}
	
	public void OnCollisionStay (Collision collision) {
	 // Downforce scales with speed and mass: veloF 20 and mass 1000 give 53000 downward.
	 rigidbody.AddForce(0,-veloF *mas* down,0);
	// A contact on any of the four wheel transforms marks the car grounded for the next drive
	// push.
	foreach (ContactPoint contact in collision.contacts) {
	if(contact.thisCollider.transform == frontLeftWheel){
		hasWheelContact =true;
	}
	if(contact.thisCollider.transform == frontRightWheel){
		hasWheelContact =true;
	}
	if(contact.thisCollider.transform == backLeftWheel){
		hasWheelContact =true;
	}
	if(contact.thisCollider.transform == backRightWheel){
		hasWheelContact =true;
	}
	}
	
	}

	public void OnCollisionEnter(Collision collision){

	rigidbody.AddForce(0,-veloF *mas* down,0);
	}
	
	public void recordInitPos(){
		posYI = transform.position.y;
		}
		
	public void checkY(){
	
		currY = transform.position.y;
		
		
		// Too high: roll and pitch are cleared but yaw and linear velocity are kept, and the car
		// is placed at the midpoint of positionWap and its previous waypoint in x and z.
		if(currY> posYI + 110*scaleY){
			var n = transform.localEulerAngles;
			n.z =  0;
			transform.localEulerAngles =  n;
			n = transform.localEulerAngles;
			n.x =  0;
			transform.localEulerAngles =  n;
			rigidbody.angularVelocity = Vector3.zero;
			 n = transform.position;
			n.x =  (positionWap.transform.position.x + positionWap.prev.transform.position.x)/2;
			transform.position =  n;
			 n = transform.position;
			n.z =  (positionWap.transform.position.z + positionWap.prev.transform.position.z)/2;
			transform.position =  n;
			transform.LookAt(positionWap.next.transform);
		}else if(currY < posYI- scaleY){
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			transform.localEulerAngles = new Vector3(0,0,0);
			transform.position = positionWap.prev.transform.position;
			transform.LookAt(positionWap.next.transform);
		}
	}
		
	public void countLaps(){
		// lapss increments in any frame where mile is behind, its next milestone is ahead, and
		// lapWap is still lapwapInit and behind; lapWap advances one waypoint per frame once it
		// falls behind.
		if(transform.InverseTransformPoint(mile.transform.position).z < 0){
		if(transform.InverseTransformPoint(mile.nextMileStone.transform.position).z > 0){
		if(transform.InverseTransformPoint(lapWap.transform.position).z < 0 && lapWap == lapwapInit)
		lapss = lapss +1;
		}
		}
		if(transform.InverseTransformPoint(lapWap.transform.position).z < 0){
	lapWap = lapWap.next;
	}
	}
}
