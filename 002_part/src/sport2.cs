/*
 * Drives an AI car along a linked chain of waP waypoints and scales its thrust by its distance
 * from the player car. FixedUpdate measures speed, runs flip and stuck recovery, then steers
 * toward the active waypoint and pushes forward. Update computes a speed penalty, advances the
 * steering and position waypoints, counts laps and sets boost from distance and waypoint counts
 * relative to the player. boost, checkSped, disFac and collFac all feed the single forward force.
 * sport2stats reads lapss and sets raceS and wheelForce once the race is finished.
 */
using UnityEngine;

[System.Serializable]

public class sport2 : MonoBehaviour {


	
		public float distDiff;
		public float disFac;
		/// <summary>
		/// Player's passed-waypoint count, copied each Update from the player's calculateAwpc
		/// component when it has one.
		/// </summary>
		public int awpcS;
		int awpcDiff;


	/// <summary>
	/// Forward-force multiplier, rewritten by the distance rules in Update and also set by
	/// ResetStuckCar, FlipCar and the low-speed rule.
	/// </summary>
	public float boost=1;	
	
		//Car Stats
		public Transform mTransform;
		
		public Transform frontLeftWheel;
		public Transform frontRightWheel;
		public Transform backLeftWheel;
		public Transform backRightWheel;
		
		public float wheelForce;

	
	GameObject playerCarObj;
	GameObject Speedometer;
	/// <summary>
	/// Set by sport2stats at the finish; while true the speed-based drag tiers are skipped.
	/// </summary>
	public bool raceS;
		bool hasWheelContact = true;
		/// <summary>
		/// Steering limit in degrees; targetAngle is clamped to plus or minus this value.
		/// </summary>
		float steerMaxAngle = 5.5f;
	waP activeWaP;

				float targetAngle;
		Vector3 relativeTarget;
		Vector3 targetPosition;
		float wheelRad;
		
		float plObjVel;
		float ObjVel;

	
		Transform tf1, tf2, tf3, tf4;
		
		
		//Error Checking
		float resetTime = 1.0f;
		float resetTimer = 0.0f;
		
		float resetTime2 = 2.0f;
		float resetTimer2 = 0.0f;
	
	//Win And Lose
	public sport2stats lapW;

	public float t;
	float test;
		
		float a;
		float b = 5.0f;

		float rotationDamping = 12.5f;
		
		public GameObject fl;
		public GameObject fr;
		public GameObject rl;
		public GameObject rr;
		
	public float adjustableWfor;
	float velDiff;
	public float checkSped;
	public float velo;

		public float collFac=1;
	
		public Vector3 rt;
		public Vector3 slf;

	public float ta;
	float finish;
	public float veloF;
	
		/// <summary>
		/// Number of position waypoints this car has passed; raised only in keepTrackofPOs.
		/// </summary>
		public int awpc;
		public waP positionWap;
		public float disPosWap;


		/// <summary>
		/// Driving runs only while this is 0; start_chek sets it to 1, which stops all steering and
		/// thrust.
		/// </summary>
		public int startC=0;

		public bool raceStart;

		public float velTemp;

	
	public bool startingWaPPassed;
	

	public float timr;
	public float rtm=1.5f;

	public int velD=1;
	float vel;

	float down = 2.65f;
	float mas;

	/// <summary>
	/// scaleY sets the checkY bounds: the car is reset when more than 110 times scaleY above, or
	/// more than scaleY below, its starting height.
	/// </summary>
	public Vector3 scaleYy;public float scaleY = 3f;
	
	public float posYI;
	public float currY;

	public GameObject top,bottom;
	public milestoneScript mile;public int lapss;
		public waP lapWap;public waP lapwapInit;
		
	// Use this for initialization
	public virtual void  Start (){

		
		//defining all variables of car
		mTransform = transform;

		// Must come after mTransform is assigned, because it reads the position from it.
		recordInitPos();
		//reset position waypoints

		mas = rigidbody.mass;
		activeWaP = waP.start;
		positionWap = waP.start;


		// A center of mass below the body resists rolling over.
		rigidbody.centerOfMass = new Vector3(0, -0.75f, 0);

		// Float Random.Range includes both ends, so each car gets a force between wheelForce and
		// wheelForce plus adjustableWfor.
		wheelForce += Random.Range(0f,adjustableWfor);

		// Update and the boost rules use this object every frame; if nothing is named catamount it
		// is null and those accesses throw.
		playerCarObj = GameObject.Find("catamount");
		
		// Each wheel Transform must have the named child, which Update spins; Find returns null
		// otherwise.
		tf1 =  frontLeftWheel.Find("fls21").transform;
		tf2 =  frontRightWheel.Find("frs21").transform;
		tf3 = backRightWheel.Find("rrs21").transform;
		tf4 = backLeftWheel.Find("rls21").transform;
		
		
	}

	/// <summary>
	/// Called from FixedUpdate, so steering and force run at the physics rate.
	/// </summary>
	public virtual void  UpdateWithTargetPosition (Vector3 target){

		// In local space x is the sideways offset and z the forward offset, so Atan2(x, z) is the
		// angle off the nose: straight ahead gives 0, directly right gives 90 before clamping.
		relativeTarget = mTransform.InverseTransformPoint(target);
		targetAngle = Mathf.Atan2(relativeTarget.x,relativeTarget.z);
		targetAngle *= Mathf.Rad2Deg;
		
		targetAngle =  Mathf.Clamp(targetAngle,-steerMaxAngle,steerMaxAngle);
		
		
		// Front wheels turn partway from the body's rotation toward the target each step, at
		// rotationDamping times the step time.
		var rotation = Quaternion.LookRotation(target - mTransform.position);
			frontLeftWheel.rotation = Quaternion.Slerp(mTransform.rotation, rotation, Time.deltaTime * rotationDamping);
			frontRightWheel.rotation = Quaternion.Slerp(mTransform.rotation, rotation, Time.deltaTime * rotationDamping);

		 // Drag is set by speed tiers only while the race is still running.
		 if(raceS==false){
			 // Each tier's drag grows with checkSped; at checkSped 0 the first tier gives 0.03.
			 // The top tier subtracts velDiff, so a faster player lowers drag, bounded between
			 // 0.092 and 0.57.
			 if(veloF<98) rigidbody.drag = Mathf.Clamp( 0.03f + checkSped/440,0,0.03f + checkSped/440);
			 else if(veloF>=98 && velo<105)rigidbody.drag = Mathf.Clamp( 0.032f + checkSped/400,0,0.032f + checkSped/400);
			 else if(veloF>=105 && velo<108)rigidbody.drag = Mathf.Clamp( 0.0335f + checkSped/365,0,0.0335f + checkSped/365);
			 else if(veloF>108)rigidbody.drag = Mathf.Clamp( 0.092f + checkSped/231 - velDiff,0.092f ,0.57f);
		 }

		if (hasWheelContact == true) {
 			// A slow car that has already started gets boost 2.35 until Update's distance rules
 			// overwrite it.
 			if(veloF<24f && startingWaPPassed==true)boost = 2.35f;
			// Force is (wheelForce - checkSped) times forceMultiplier, boost, collFac and disFac:
			// wheelForce 50, checkSped 5, multiplier 1, boost 1.3 and disFac 1.5 give 87.75. A
			// checkSped above wheelForce makes the force point backward.
			rigidbody.AddRelativeForce(0, 0,  (wheelForce - checkSped) * activeWaP.forceMultiplier * boost *collFac*disFac);
				// This nested condition governs only the drag line: at full steering lock and
				// above speed 10, drag becomes 0.27 while the race runs, replacing the tier value.
				if (Mathf.Abs(targetAngle) == steerMaxAngle)
				if(rigidbody.velocity.magnitude>10 && raceS==false)rigidbody.drag = 0.27f;
 			    // hasWheelContact is only ever assigned true, here and at its declaration, so the
 			    // thrust branch runs on every call.
 			    hasWheelContact = true;
			    }
		
	}
	
	public virtual void  Update (){
	 velo = Mathf.Sqrt(rigidbody.velocity.sqrMagnitude);
	
	checkY();


			countLaps();	 

	// checkSped is the penalty subtracted from wheelForce: 0 at or below 34, velo 50 gives 18/13 ≈
	// 1.38, velo 100 gives 68/8 = 8.5, and velo 110 uses the upper formula, 81/12 = 6.75.
	if(velo>100)
		 checkSped = ((velo)-29)/(23.0f-velo/10f);
	else if (velo>34 && velo<=100)
		 checkSped = ((velo)-32)/(18.0f-velo/10f);
	else {
		 checkSped = 0;
	}
	
	// Latches once: after first exceeding speed 4 the car counts as started, which enables the
	// stuck check and the low-speed boost.
	if(startingWaPPassed == false)
	{
		if(velo>4){
				startingWaPPassed = true;
			}
	}
	
	
	
	// awpcS keeps its last value if the player has no calculateAwpc component.
	if((playerCarObj.GetComponent(typeof(calculateAwpc))) !=null)
		awpcS = ((calculateAwpc)((playerCarObj.GetComponent(typeof(calculateAwpc))))).awpcS;
	
	advanceWaypoint();//managin waypoints
	keepTrackofPOs();

	
	// Multiplying by 1.0f gives float division. 10 waypoints behind the player gives t 0.5 and
	// disFac 1.5; level or ahead clamps to 1, and 15 or more behind caps at 1.75.
	t = (awpcS - awpc)*1.0f/20.0f;
	disFac = (1 + t);
	disFac = Mathf.Clamp(disFac,1,1.75f);


	//Making the wheels rotate 
	tf1.RotateAround(frontLeftWheel.position, frontLeftWheel.right,Time.deltaTime*20f*velo);
	tf2.RotateAround(frontRightWheel.position, frontRightWheel.right,Time.deltaTime*20f*velo);
	tf3.RotateAround(backRightWheel.position, backRightWheel.right,Time.deltaTime*20f*velo);
	tf4.RotateAround(backLeftWheel.position, backLeftWheel.right,Time.deltaTime*20f*velo);
	
	
	
	//Anti Rubberbanding Code
	
	
	plObjVel = playerCarObj.rigidbody.velocity.magnitude;
	ObjVel = velo;
	// Positive velDiff means the player is faster than this car; it feeds boost and the top drag
	// tier.
	velDiff = plObjVel-ObjVel;
		distDiff = Vector3.Distance(playerCarObj.transform.position , mTransform.position );
		
		 // At 35 units or closer boost keeps its previous value. From 35 to 110, a car ahead in
		 // waypoints gets 1.1 plus up to 0.32 (velDiff 21 gives 1.3); otherwise it gets 1 minus up
		 // to 0.27 when the player is faster. From 110 to 260 boost is fixed at 1.51, 1.5 or 0.92.
		 if(distDiff >35  && distDiff<=110)
		{	
			boost=1f;
			if(awpc>awpcS)
			{
				boost = 1.1f + Mathf.Clamp(velDiff/(105),0f,0.32f);
				
			}
		else boost = 1f - Mathf.Clamp(velDiff/(110),0f,0.27f);
			
		}
		else if(distDiff >110 && distDiff <260)
		{	if(awpcS>awpc)boost = 1.51f;
			else if (velDiff>30)boost = 1.5f;
			else boost = 0.92f;
			
		}
		else if(distDiff >= 260){
			// Beyond 260 units, boost grows with the waypoint gap: 4 behind gives 1.825 + 0.07 =
			// 1.895; otherwise it drops to 0.9.
			if(awpcS>awpc)
			{
			boost = 1.825f+(awpcS-awpc)*0.0175f;
			}
			else boost = 0.9f;
		}
		
	
	
	
	
	
	
	}
	
	public virtual void  FixedUpdate (){
	
	
	// veloF feeds the drag tiers, the low-speed boost and the collision down-force.
	veloF = Mathf.Sqrt(rigidbody.velocity.sqrMagnitude);
	Check_If_Car_Is_Flipped();
	// The stuck check waits until the car has first moved, so a car held at the start is not
	// reset.
	if(startingWaPPassed)Check_If_Car_Is_Stuck();
	
	
	rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
	
	targetPosition =  activeWaP.CalculateTargetPosition2(mTransform.position);
	
	
	if(startC==0)UpdateWithTargetPosition(targetPosition);
	
	}

	public virtual void advanceWaypoint(){
	// Within 80 units the active waypoint counts as reached, and the next one in the chain becomes
	// the target.
	if(Vector3.Distance(mTransform.position, activeWaP.transform.position)<80){
	
		activeWaP = activeWaP.next;
		
		// Reaching waP.start again adds to lapW.lap, but sport2stats.Update reassigns lap from its
		// xs.lapss every frame.
		if(activeWaP == waP.start)lapW.lap ++;
		
	}
	
	}

	public virtual void keepTrackofPOs(){

	
	// positionWap advances when it is at or behind the car and the next waypoint is ahead by more
	// than a seventh of their gap: with a 70-unit gap, the next one must be over 10 units ahead.
	// At most one waypoint is passed per call.
	if( transform.InverseTransformPoint( positionWap.transform.position ).z <=0 ){	
		
		if(transform.InverseTransformPoint( positionWap.next.transform.position ).z>0 )
		{
			if(transform.InverseTransformPoint( positionWap.next.transform.position ).z>Vector3.Distance(positionWap.transform.position , positionWap.next.transform.position)/7){
				
				positionWap =positionWap.next;
			awpc++;	
			}
		}
	}
	
	disPosWap = Vector3.Distance(transform.position , positionWap.transform.position);
	}

	public virtual void randomWaPGenerator(waP targetWap){
	
		
		int dir = Random.Range(1,4);
		int group = Random.Range(1,4);
		
	}

	public virtual void Check_If_Car_Is_Stuck() {
		
		// The timer runs while speed stays at or below 1.5. Inside FixedUpdate, Time.deltaTime
		// returns the fixed step, so the 2-second limit is physics time.
		if(rigidbody.velocity.magnitude>1.5f)
			resetTimer2 = 0;
		else resetTimer2 += Time.deltaTime;
		
		if(resetTimer2 > resetTime2)
			ResetStuckCar();
	}



	/// <summary>
	/// Needs positionWap.prev. Places the car at the midpoint of positionWap and its previous
	/// waypoint, faces it at the waypoint after the active one, and clears all motion.
	/// </summary>
	public virtual void ResetStuckCar(){

		boost = 0;
		Vector3 temp = mTransform.position;
		temp.x = (positionWap.transform.position.x+positionWap.prev.transform.position.x)/2;
		mTransform.position = temp;
	
		temp = mTransform.position;
		temp.z  = (positionWap.transform.position.z +positionWap.prev.transform.position.z)/2;
		mTransform.position = temp;
		
		
		temp = mTransform.position;
		temp.y = (positionWap.transform.position.y + positionWap.prev.transform.position.y)/2;
		mTransform.position = temp;
	
		mTransform.LookAt(activeWaP.next.transform);
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		
		
		resetTimer2 = 0;
		boost =1;
	}

	public virtual void start_chek(){

		startC=1;

	}

	public virtual void chek_on_coll(Vector3 target){

		velTemp = rigidbody.velocity.z;

	}

	public virtual void Check_If_Car_Is_Flipped() 
	{
		// localEulerAngles.z runs from 0 to 360, so 80 to 280 means rolled more than 80 degrees
		// either way; after more than a second of that the car is righted.
		if (mTransform.localEulerAngles.z > 80 && mTransform.localEulerAngles.z < 280){
			
			resetTimer += Time.deltaTime;
		}
		else
			resetTimer = 0;
		
		if (resetTimer > resetTime)
			FlipCar();
	}


	public virtual void  FlipCar()
	{
		boost = 1;
		// If the car is already within 10 units of the active waypoint, the target moves one
		// ahead, so the car is placed on the following waypoint.
		if(Vector3.Distance(activeWaP.transform.position, mTransform.position)<10){
			
			activeWaP = activeWaP.next;
			Debug.Log(" Vector3.Distance(activeWaP.transform.position, transform.position "+Vector3.Distance(activeWaP.transform.position, mTransform.position));
		}
		
		
		
		// Lifted 0.45 units, then moved in x and z onto the active waypoint; y keeps the lifted
		// height.
		mTransform.position = mTransform.position + Vector3.up * 0.45f;
		
	
	
		Vector3 temp = mTransform.position;
		temp.x = activeWaP.transform.position.x;
		mTransform.position = temp;
	
		temp = mTransform.position;
		temp.z  = activeWaP.transform.position.z;
		mTransform.position = temp;
	
	
		
		mTransform.rotation = Quaternion.LookRotation(activeWaP.next.transform.position - mTransform.position);
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		resetTimer = 0;
	}



	public virtual void  OnCollisionStay (Collision collision){
	
		// Down-force grows with speed and mass while touching anything: speed 30 and mass 1000
		// give 30 × 1000 × 2.65 = 79,500 downward.
		rigidbody.AddForce(0,-veloF * mas *down,0);

	}

	public virtual void  OnCollisionEnter (Collision collision){
		
		rigidbody.AddForce(0,-veloF * mas * down,0);
	
	}

	public virtual void recordInitPos(){

		// Starting height is the reference for both checkY bounds.
		posYI = mTransform.position.y;
	}

	public virtual void checkY()
	{
		currY = mTransform.position.y;
		// With scaleY 3, rising more than 330 above the start height resets rotation and moves x
		// and z to the midpoint of positionWap and its previous waypoint; y and velocity are kept
		// in this branch.
		if(currY>posYI + 110*scaleY ){

			rigidbody.angularVelocity = Vector3.zero;
			mTransform.localEulerAngles = new Vector3(0,0 ,0);
		Vector3 temp = transform.position;
		temp.x = (positionWap.transform.position.x+positionWap.prev.transform.position.x)/2;
		transform.position = temp;
	
		temp = transform.position;
		temp.z  = (positionWap.transform.position.z +positionWap.prev.transform.position.z)/2;
		transform.position = temp;
			
			transform.LookAt(positionWap.next.transform);
		}
		else if(currY< posYI -scaleY)
		{
			// Falling more than scaleY below the start height stops the car, puts it on
			// positionWap's previous waypoint and faces it at the one after positionWap.
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			
			mTransform.localEulerAngles = new Vector3(0,0,0);
			
			transform.position = positionWap.prev.transform.position;
			mTransform.LookAt(positionWap.next.transform);
			
		}
		
		
		
	}
	

	public virtual void rot(float t){
		
	}
	
	public virtual void countLaps(){
	// A lap counts when the milestone is behind the car, its next milestone is ahead, and lapWap
	// is both behind the car and still equal to lapwapInit.
	if(transform.InverseTransformPoint( mile.transform.position ).z < 0){	
		
		if(transform.InverseTransformPoint( mile.nextMileStone.transform.position ).z>0 )
		{
					if( transform.InverseTransformPoint( lapWap.transform.position ).z<0 && lapWap==lapwapInit)lapss ++;
		}
	}		
	
		// lapWap moves at most one waypoint per frame, whenever it is behind the car.
		if( transform.InverseTransformPoint( lapWap.transform.position ).z<0 )lapWap =lapWap.next;

	
	}
}
