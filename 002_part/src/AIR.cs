/*
 * Drives a rigidbody car forward and turns its front wheel transforms when a 30-unit ray from the
 * front-left wheel hits something. Update casts the ray each frame, sets the shared collide flag
 * and hit, then either steps the steering or straightens it. FixedUpdate reads those to push
 * forward or brake. Waypoints advance through trigger contacts. Start must run setup first, since
 * Update needs the wheel transforms and activeAirW that setup fills.
 */
using UnityEngine;

[System.Serializable]
public class AIR : MonoBehaviour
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
	private float steerStep = 0.25f;
	private RaycastHit hit;
	private airW activeAirW;
	private Vector3 targetPos;
	private bool hasWheelContact;

	public AIR()
	{
		// Field initializers run before this body, so driveForce is already 6230 and brakeForce
		// becomes 7476.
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
		// Reset each frame, so braking lasts only while the ray keeps hitting.
		collide = false;
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		// The hit is kept in a field so FixedUpdate can scale braking by its distance.
		bool cond1 = Physics.Raycast(frontLeftWheelr.position,forward,out hit,30);
		
				if (cond1){
					Debug.Log ("There is something in front of the object!");
					collide = true;	
					findDirection();				
				}
				else{
					Debug.Log ("Nothing in front. cond1 = " +cond1);
					collide = false;
					driveStraight();
				}	
		targetPos = activeAirW.CalculateTargetPosition(transform.position);	

				
	}
	
	public void FixedUpdate(){
		applyIntelligentForceOnCar();
	}
	
	public void driveStraight (){
		// Snaps both wheels back to zero at once, undoing any steering built up by findDirection.
		frontLeftWheelr.localEulerAngles = new Vector3 (0,0,0);
		frontRightWheelr.localEulerAngles= new Vector3 (0,0,0);
	}
	
	public void driveTowardAirW (){
		transform.Rotate(Vector3.up*Time.deltaTime*10);
		}
	
	public void findDirection () {
				if (frontLeftWheelr.localEulerAngles.y < steerMaxAngler){
				// Steps 0.25 degrees per frame, not scaled by deltaTime, so from 0 it takes 160
				// hitting frames to reach 40.
				float newStr = frontLeftWheelr.localEulerAngles.y + steerStep;
				float newStrR = frontRightWheelr.localEulerAngles.y +steerStep;
				
				frontLeftWheelr.localEulerAngles = new Vector3 (0,newStr,0);
				frontRightWheelr.localEulerAngles = new Vector3 (0,newStrR,0);
				}					
	}
	
	public void OnTriggerEnter ( Collider triggerWaypoint ){
			// Only the active waypoint's collider moves it to next; other triggers are ignored.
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
		
	}

	
	public void applyIntelligentForceOnCar(){
		if (collide ==false)rigidbody.AddRelativeForce (Vector3.forward*driveForce);
		else{
			// Braking scales with 1/(1+d). At 1 unit it is half of 7476, and at 9 units it is 0.1
			// of it. When slow or moving toward world -z, velocity is zeroed instead.
			if(rigidbody.velocity.magnitude > 1 && rigidbody.velocity.z > -1) rigidbody.AddRelativeForce((Vector3.back*brakeForce)*(1/(1+hit.distance)));
			else rigidbody.velocity = Vector3.zero;
			}
	}

}
