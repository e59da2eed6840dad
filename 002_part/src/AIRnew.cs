using UnityEngine;

[System.Serializable]
public class AIRnew : MonoBehaviour
{
	private int driveForce = 6230;
	private bool collide;
	private int brakeForce;
	private Transform frontLeftWheelr;
	private Transform frontRightWheelr;
	private Transform backLeftWheelr;
	private Transform backRightWheelr;
	private float steerMaxAngler = 40; //Steer Max Angle
	private float dragr;
	private GameObject wall1;
	private float steerStep = 2;

	//intelligent steering components
	private RaycastHit hitLTS;
	private RaycastHit hitRTS;
	private RaycastHit hitCBS;
	private RaycastHit hitCBL1;
	private RaycastHit hitCBL2;
	private RaycastHit hitCBR1;
	private RaycastHit hitCBR2;
	private airW activeAirW;
	private Vector3 targetPos;
	private bool hasWheelContact;
	private float steerMaxAngle = 70.0f;
	private float targetAngle;
	private Vector3 relativeTarget;
	private bool smartSteerMode;
	private int direction2Turn = 1;
	private float turnMultiplier = 0.2f;
	private int rayDist = 30;
	private Transform gooT;
	private float gooPassed;
	public object cond1; //chkAhead
	public object cond2; //chkAheadCB

	public AIRnew()
	{
		// 6230 * 1.2 = 7476 after truncation to int.
		brakeForce = (int)(driveForce * 1.2f); //Adjust brake forces relative drive force
	}

	public void Start () {
		setup();
		wall1 = GameObject.Find ("0cwall1");
		Debug.Log ("Distance bet AIRR and wall " + Vector3.Distance(transform.position, wall1.transform.position));
		rigidbody.inertiaTensorRotation = Quaternion.identity;
		rigidbody.inertiaTensor = new Vector3 ( 1,1,2) * rigidbody.mass;
    }
    
	public void Update () 
	{
		collide = false;
		// Looked up by name every frame. Its renderer length sets where the centre rays start.
		GameObject car = GameObject.Find("carAI2"); // get the car gameonject to access the bounds.
		Vector3 targetDir = transform.TransformDirection(Vector3.forward); // car going forward.
		Vector3 targetDirCL1 = transform.TransformDirection(Vector3.right)*turnMultiplier; //turn left slightly.
		Vector3 targetDirCR1 = transform.TransformDirection(Vector3.left)*turnMultiplier; //turn right slightly.
		// These are stored boxed as object and cast back with (bool) when read.
		cond1 = Physics.Raycast(frontLeftWheelr.position, targetDir, out hitLTS, rayDist);
		cond2 = Physics.Raycast(frontRightWheelr.position, targetDir, out hitRTS, rayDist);
		if (!(bool)cond1) hitLTS.distance = rayDist*2;
		if (!(bool)cond2) hitRTS.distance = rayDist*2;
		// The start point moves half the renderer length along the car's heading.
		bool condC = Physics.Raycast(transform.position+targetDir* (car.renderer.bounds.size.z/2), targetDir, out hitCBS, rayDist); //condC - check ahead of car
		// Adding 0.2 of a side vector tilts each centre ray by about 11.3 degrees (atan 0.2).
		bool condCL1 = Physics.Raycast(transform.position+targetDir* (car.renderer.bounds.size.z/2), targetDir+targetDirCR1, out hitCBL1, rayDist);
		bool condCR1 = Physics.Raycast(transform.position+targetDir* (car.renderer.bounds.size.z/2), targetDir+targetDirCL1, out hitCBR1, rayDist);
		
		
		Debug.Log("cond1, cond2, condC, condCL1, condCR1"+cond1+", "+cond2+", "+condC+", "+condCL1+", "+condCR1);
		
		
		
		

				// On a tie the turn direction is 1. Both distances start at 60 from setup.
				if (hitRTS.distance <= hitLTS.distance){
					direction2Turn = 1;}
				else direction2Turn = -1;
				Debug.Log("direction to turn = "+ direction2Turn);
				
				// If either wheel ray hits, the car brakes and steers. Otherwise it refreshes the
				// waypoint target and straightens the wheels.
				if ((bool)cond1|| (bool)cond2){
					Debug.Log ("There is something in front of the object!");
					collide = true;	
					smartSteerMode = true;
					findDirection();
				}
				else
				{
					Debug.Log ("There is nothing in front of the object!");
					collide = false;
					smartSteerMode = false;
					targetPos = activeAirW.CalculateTargetPosition(transform.position);	
					steerBackToNormal();
				}
	}
	
	
	public void UpdateWithTargetPosition( Vector3 target ){
		relativeTarget = transform.InverseTransformPoint( target );
		// Angle to the target in the car's frame: 0 is straight ahead and positive is to the
		// right. A local target at (1,0,1) gives 45 degrees.
		targetAngle = Mathf.Atan2(relativeTarget.x, relativeTarget.z);
		targetAngle *= Mathf.Rad2Deg;
		targetAngle = Mathf.Clamp(targetAngle, -steerMaxAngle, steerMaxAngle); // steer angle must not exceed steer max angle.
		
				
		// Steer
       	frontLeftWheelr.localEulerAngles = new Vector3( 0, targetAngle, 0 );
       	frontRightWheelr.localEulerAngles= new Vector3( 0, targetAngle, 0 );

        // Drive
        rigidbody.drag = 0.04f; // some drag when car wheels have no contact with any thing.
        // The flag is cleared after use, so driving again needs a new contact report.
        if( hasWheelContact ){
			rigidbody.AddRelativeForce( 0,0,driveForce);
			// Above 15 degrees of steer and 10 units/s, drag rises from 0.04 to 2.
			if(Mathf.Abs(targetAngle) > 15){ //if car is going to steer then AIR should slow down before steering.
				if (rigidbody.velocity.magnitude > 10)  rigidbody.drag = 2;
			}
				hasWheelContact =false;
			}
 }
	
	public void FixedUpdate(){
		applyIntelligentForceOnCar2();
	}
	
	public void driveStraight (){
		frontLeftWheelr.localEulerAngles = new Vector3 (0,0,0);
		frontRightWheelr.localEulerAngles= new Vector3 (0,0,0);
	}
	
	public void driveTowardAirW (){
		transform.Rotate(Vector3.up*Time.deltaTime*10);
		
		}
		
	public void findDirection () {
				// Each call turns both wheels by steerStep * deltaTime, which is 2 degrees per
				// second, right for direction 1 and left for -1.
				if (Mathf.Abs(Mathf.DeltaAngle(0, frontLeftWheelr.localEulerAngles.y)) < steerMaxAngler) // check if car steering angle is less than the max angle
				if (direction2Turn == 1){
				frontLeftWheelr.Rotate(Vector3.up*Time.deltaTime*steerStep);
				frontRightWheelr.Rotate(Vector3.up*Time.deltaTime*steerStep);
				}
				else if (direction2Turn == -1){
				frontLeftWheelr.Rotate(Vector3.down*Time.deltaTime*steerStep);
				frontRightWheelr.Rotate(Vector3.down*Time.deltaTime*steerStep);
				}
	}
	
	public void OnTriggerEnter ( Collider triggerWaypoint ){
			if (activeAirW.collider == triggerWaypoint) activeAirW = activeAirW.next;
		}
	
		public void setup(){
			frontLeftWheelr = GameObject.Find("WheelFLAr").transform;
			frontRightWheelr = GameObject.Find("WheelFRA2r").transform;
			backLeftWheelr = GameObject.Find("WheelRLA2r").transform;
			backRightWheelr = GameObject.Find("WheelRrA22r").transform;
			rigidbody.centerOfMass = new Vector3(0, 0, 0);
			rigidbody.inertiaTensorRotation = Quaternion.identity;
			rigidbody.inertiaTensor = new Vector3 (  1, 1, 2 ) * rigidbody.mass;
			activeAirW = airW.start;
			// 60 is twice rayDist, so a ray that misses (Update sets it again) compares as farther
			// than any real hit.
			hitLTS.distance = rayDist*2;
			hitRTS.distance = rayDist*2;
			hitCBS.distance = rayDist*2;
			hitCBL1.distance = rayDist*2;
			hitCBL2.distance = rayDist*2;
			hitCBR1.distance = rayDist*2;
			hitCBR2.distance = rayDist*2;
		
		
	}
	
	public void applyIntelligentForceOnCar(){
			if (collide ==false)rigidbody.AddRelativeForce (Vector3.forward*driveForce);
			else{
				if(rigidbody.velocity.magnitude > 1 && rigidbody.velocity.z > -1){
				float nearestHit;
						if( hitLTS.distance <= hitRTS.distance){
							nearestHit = hitLTS.distance;}
				else nearestHit = hitRTS.distance;
				// Half of brakeForce (3738), scaled by 1/(1+d) of the nearer wheel hit.
				rigidbody.AddRelativeForce((Vector3.back*(brakeForce/2))*(1/(1+nearestHit)));}
				else rigidbody.velocity = Vector3.zero;
				}
	}
	
	
	
	public void applyIntelligentForceOnCar2(){
			float minTurnCheckDist;
			if (collide ==false)rigidbody.AddRelativeForce (Vector3.forward*driveForce);
			else{
						if( hitLTS.distance <= hitRTS.distance){
							minTurnCheckDist = hitLTS.distance;}
				else minTurnCheckDist = hitRTS.distance;
				
				// At 2.5 units or closer the car is stopped outright. Beyond that it brakes only
				// when both wheel rays hit.
				if( minTurnCheckDist > 2.5f){
					
					if ((bool)cond1 && (bool)cond2)rigidbody.AddRelativeForce((Vector3.back*(brakeForce/15))*(1/(1+minTurnCheckDist)));}
				else 	rigidbody.velocity = Vector3.zero;// stop car when too close to intelligence checkpoint.
		}
	}
	
	public void steerBackToNormal(){
			frontLeftWheelr.localEulerAngles = new Vector3 (0,0,0);
			frontRightWheelr.localEulerAngles= new Vector3 (0,0,0);
			
		}
	public void steerTowardsAIRW(){
		
		}
}
