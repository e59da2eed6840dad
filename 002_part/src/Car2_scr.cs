/*
 * Drives an AI opponent car along a linked chain of waP waypoints and tunes its speed to stay near
 * the player car, which it finds by name. FixedUpdate steers the front wheels toward a target
 * taken from activeWaP and pushes the car forward with a force scaled by boost and disFac; outside
 * race mode it also sets a drag that depends on speed. Update recomputes checkSped, boost and
 * disFac from the player's speed, its distance and its waypoint count, which it reads from the
 * player's calculateAwpc. A second pointer, positionWap, moves on as the car passes waypoints and
 * drives awpc, the count that other scripts compare to rank the cars. Timers in FixedUpdate and a
 * height check in Update put the car back on the track when it flips, stalls or leaves the allowed
 * height range.
 */
using UnityEngine;

[System.Serializable]
 public class car2_scr : MonoBehaviour {

	public float distDiff;
	public bool inWapAIMode=true; 

	public int startC;
	
	public Transform frontLeftWheel ; //Vehicle's left wheel in front
	
	public Transform frontRightWheel ; //Vehicle's right wheel in front
	
	public Transform backLeftWheel ; //Vehicle's left wheel in rear
	
	public Transform backRightWheel ; //Vehicle's right wheel in rear
	
	public Transform mTrans ; //Vehicle's transform
	
	
	
	public bool fairPlay ;
	
	


	public float wheelForce=28.78f; //wheel force, increasing this will increse acceleration
	
	public GUIText veldiffText;
public GUIText velDiff2;
public GUIText dragGui;

public GameObject playerCarObj;

public float boost=1;

private GameObject Speedometer;

public GameObject warn;

public bool raceS;
public float velDiffFac=1;

public float disFac;

	 private bool hasWheelContact = false;
private bool hasWheelContact2=false;
private bool hasWheelContact3=false;
private bool hasWheelContact4=false;

	 public float steerMaxAngle=3.1f;
  	
		
	public  waP activeWaP ;
	private float targetAngle ;
	private Vector3 relativeTarget ;
	private Vector3 targetPosition ;


	
	private float wheelRad ;



	
	private float plObjVel ;
	private float ObjVel ;
	
	private float resetTime=1f ;
	private float resetTimer ;
	private float resetTime2=2.25f ;
	private float resetTimer2 ;


public float t ;
public CarStats lapW;

public bool race;
private float test;
private float	a;
private float	b=5f;
public float adjustableWfor=0.3f;
public float rotationDamping=6;

private float safetyDrag=1;




private float velDiff;

public float checkSped;
public float velo;

private Transform dfl;
private Transform dfr;
private Transform drr;
private Transform drl;
public float collFac=1;



	public Vector3 rt;
	public Vector3 slf;
	
	
	public int awpcS;
	
	private float ta;
	private float finish;
	public float veloF;

	public int startSteerDist=82;
	
public int awpc;
public  waP positionWap;
	public float disPosWap;
	public milestoneScript mile;
public int laps;

public  int lapss;
public waP lapWap;
public waP lapwapInit;

private bool normalMode=true;
private  float maxSteerSteerMOde=7.5f;
private bool steerMode=false;
private RaycastHit hit;
private Vector3 forwd;
private Vector3 frontCar;
private int awpcDiff;
	public  GameObject comp1;

	public  bool startingWaPPassed;
	

private float vel;

private float down=2.65f;
private float mas;
public Vector3 scaleYy;
public float scaleY=3;
public float posYI;
public float currY;
public GameObject top;
	public GameObject bottom;
					


public  void Start()
	{//A
	disFac=1;
	mTrans=transform;
	recordInitPos();
	mas=rigidbody.mass;
// Randomises each car's base force by up to ±adjustableWfor; for example, 28.78 becomes a value
// from 28.48 to 29.08.
wheelForce+=Random.Range(-adjustableWfor,adjustableWfor);
	activeWaP = (waP.start);
	positionWap=(waP.start);
	// GameObject.Find returns the first scene object with each name; the dfl/dfr/drr/drl children
	// found below are the parts spun in Update.
	frontLeftWheel = GameObject.Find ("wfl").transform;
	frontRightWheel = GameObject.Find ("wfr").transform;
	backLeftWheel = GameObject.Find ("wrl").transform;
	backRightWheel = GameObject.Find ("wrr").transform;

	dfl=frontLeftWheel.Find("dfl");
	 dfr=frontRightWheel.Find("dfr");
	 drr=backRightWheel.Find("drr");
	 drl=backLeftWheel.Find("drl");



playerCarObj=GameObject.Find("catamount");

// Setting the centre of mass 0.8 below the body origin makes the rigidbody harder to roll over.
rigidbody.centerOfMass=new Vector3(0f,-0.8f,0f);

	forwd=transform.TransformDirection(Vector3.forward);
mTrans=transform;


	}

public void  UpdateWithTargetPosition ( Vector3 target  ){
		//Calculate the relative target position in 3 dims 
		relativeTarget = mTrans.InverseTransformPoint(target);
		// Atan2(x, z) gives the signed heading to the target in the car's own frame: a target
		// straight ahead gives 0 and one to the right gives positive degrees; the clamp then
		// limits it to ±steerMaxAngle.
		targetAngle = Mathf.Atan2(relativeTarget.x,relativeTarget.z) ;
		targetAngle *= Mathf.Rad2Deg ;
		
		targetAngle = Mathf.Clamp(targetAngle, -steerMaxAngle, steerMaxAngle) ;
		
		// When inWapAIMode is false the wheels are not turned, but targetAngle is still used by
		// the full-lock drag check below.
		if(inWapAIMode)
		{
		frontLeftWheel.localEulerAngles = new Vector3(0, targetAngle, 0) ;
		frontRightWheel.localEulerAngles = new Vector3(0, targetAngle, 0) ;
	}


// Outside race mode, drag is chosen by speed band on veloF, which FixedUpdate sets; each higher
// band adds a larger share of checkSped.
if(!(race!=false))
{
if(!(veloF>=100)){

rigidbody.drag=Mathf.Clamp(0.038f+checkSped/405,0,0.038f+checkSped/405)  ;}else if(!(veloF<100) && !(veloF>=102))
{
// With Unity's Clamp, the value equals max here, so the result is the band base when velDiff is
// positive and base - velDiff/25 when it is negative. Drag therefore rises only when this car is
// faster than the player: at speed 101, checkSped ≈ 6.14 and base ≈ 0.0598, so velDiff -5 gives
// 0.2598 and velDiff +5 stays at 0.0598.
rigidbody.drag=Mathf.Clamp(0.0425f+checkSped/355-(velDiff/25),0.0425f+checkSped/355,0.0425f+checkSped/355-(velDiff/25))  ;
}else if(!(veloF<102) && !(veloF>=107)){ 
rigidbody.drag=Mathf.Clamp(0.1f+checkSped/302-(velDiff/9.25f),0.1f+checkSped/302,0.1f+checkSped/302-(velDiff/9.25f))  ;
}else if(!(veloF<107) && !(veloF>=115)){
rigidbody.drag=Mathf.Clamp(0.132f+checkSped/220-(velDiff/8.5f),0.132f+checkSped/220,0.132f+checkSped/220-(velDiff/8.5f))  ;
}else if(!(veloF<115)){
rigidbody.drag=Mathf.Clamp(0.14f+checkSped/190-(velDiff/8.5f),0.14f+checkSped/190,0.14f+checkSped/190-(velDiff/8.5f))  ;
}


}

// Below speed 27, once the car has first exceeded speed 4, boost is forced to 2.4, replacing the
// value Update chose.
if(!(veloF>=27)  &&  startingWaPPassed !=false)
	boost=2.4f;

// Pushes along local z; because checkSped grows with speed and is subtracted, thrust falls as the
// car speeds up. For example, 28.78 at speed 60 (checkSped ≈ 1.62) gives 27.16 before the
// waypoint, boost, collision and distance multipliers.
rigidbody.AddRelativeForce(0,0,(wheelForce-checkSped)*(activeWaP.forceMultiplier)*boost*collFac*disFac);



// With steering at full lock above speed 10, a fixed drag of 0.217 replaces the band drag.
if(Mathf.Abs(targetAngle)== steerMaxAngle)
{
if(!(Mathf.Sqrt(rigidbody.velocity.sqrMagnitude)<=10))
{
if(!(race!=false))

{

rigidbody.drag=0.217f;
}

}
}
//wheelForces
hasWheelContact = false;
hasWheelContact2 = false;
		hasWheelContact3 = false;
		hasWheelContact4=false;
	}//A



public  void Update () {
	velo=Mathf.Sqrt(rigidbody.velocity.sqrMagnitude);
	mTrans=transform;
	checkY();
	countLaps();


fairPlay=activeWaP.fairPlayAllowed;

	// startingWaPPassed latches true the first time speed exceeds 4 and nothing here clears it; it
	// gates the stuck check and the low-speed boost.
	if(startingWaPPassed!=true && velo>4)
	startingWaPPassed=true;

// awpcS is the player's waypoint count; if the player has no calculateAwpc, the last value is
// kept.
if((calculateAwpc)playerCarObj.GetComponent(typeof(calculateAwpc))!=null){

awpcS=((calculateAwpc)playerCarObj.GetComponent(typeof(calculateAwpc))).awpcS;
	

} 
//comparison with x's speed
	if(!( velo<=90))
	{
		checkSped=(velo-18.75f)/(23.5f-(velo/10f));
}else if(!(velo<=34 || velo>90))
	{
		checkSped=(velo-33.25f)/(22.5f-(velo/10f));
	
	}
	else {checkSped=0;}
	
// comparison with x's speed CODE ENDS
advanceWaypoint();

keepTrackofPOs();

// t is the player's waypoint lead divided by 20; disFac = 1 + t, kept between 1 and 1.65, so only
// a player lead raises force: a lead of 10 gives 1.5, and a lead of 13 or more gives 1.65.
t=(awpcS-awpc)*1f/20;

disFac=1+t;


disFac=Mathf.Clamp(disFac,1f,1.65f);



	// spins the vehicle..eye candy

dfl.RotateAround(frontLeftWheel.position,frontLeftWheel.right,Time.deltaTime*20*velo);
dfr.RotateAround(frontRightWheel.position,frontRightWheel.right,Time.deltaTime*20*velo);
drr.RotateAround(backRightWheel.position,backRightWheel.right,Time.deltaTime*20*velo);
drl.RotateAround(backLeftWheel.position,backLeftWheel.right,Time.deltaTime*20*velo);



plObjVel=Mathf.Sqrt(playerCarObj.rigidbody.velocity.sqrMagnitude);
ObjVel=Mathf.Sqrt(rigidbody.velocity.sqrMagnitude);


// A positive velDiff means the player is faster than this car.
velDiff=plObjVel-ObjVel;



		velDiffFac=1+((velDiff)/(225));
// Only this clamped value is kept: 1 + velDiff/225 limited to 0.68..1, so it falls below 1 only
// when this car is faster; velDiff -45 gives 0.8.
velDiffFac=Mathf.Clamp(1+((velDiff)/(225f)),0.68f,1);

distDiff=Vector3.Distance(playerCarObj.transform.position,mTrans.position);
//adjust your speed
//speed up



	if(!(distDiff<=35) && !(distDiff>110))
	{	boost=1f;
			// When this car leads on waypoints, velDiff 19 gives 1.1 + 0.2 = 1.3; otherwise it
			// gives 1 + 0.19.
			if(awpc>awpcS)
		boost=1.1f+Mathf.Clamp((velDiff/(95)),0,0.35f);
		else
boost=1+Mathf.Clamp((velDiff/(99)),0,0.3f);
			}
	else if(!(distDiff<=110) && !(distDiff>=260))
	{ 
	// Between 110 and 260 units, a player lead gives 1.385; otherwise velDiff above 27 gives 1.19,
	// below 12 gives 0.79, and 12..27 gives 1.
	if(awpcS>awpc)
	boost=1.385f;
	

	else if(!(velDiff<=27)) 
	boost=1.19f;
		else if(!(velDiff>=12)) 
		boost=0.79f;
		else boost=1;

	//speed down
	}
	else if(!(distDiff<260))
	{
		// At 260 units or more, boost is 1.45 if the player leads on waypoints and 0.57 otherwise.
		if(awpcS>awpc)
	boost=1.45f;
else 
	boost=0.57f;
	}

}

 public void FixedUpdate () 
	{

veloF=Mathf.Sqrt(rigidbody.velocity.sqrMagnitude);





	Check_If_Car_Is_Flipped ();

		// A car waiting at the start is never reset as stuck, because the check waits until it has
		// first exceeded speed 4.
		if(startingWaPPassed!=false)
	Check_If_Car_Is_Stuck ();




	
	
	rigidbody.interpolation=RigidbodyInterpolation.Interpolate;
	

	//Calculate waypoint target position
	targetPosition = activeWaP.CalculateTargetPosition3(mTrans.position);
if(startC==0)	
UpdateWithTargetPosition (targetPosition);

}

public   void advanceWaypoint (){
// Moves to the next waypoint once the car is within startSteerDist (82 by default), so it aims
// ahead before reaching the current one.
if(!(Vector3.Distance(mTrans.position,activeWaP.transform.position)>=startSteerDist))
activeWaP=activeWaP.next;
}

public   void countLaps ()
{
// A lap counts only while mile is behind and its next milestone is ahead, and lapWap, still equal
// to lapwapInit, has dropped behind; lapWap then moves on below, so one pass adds one.
if(!(mTrans.InverseTransformPoint(mile.transform.position).z>=0))
{
if(!(mTrans.InverseTransformPoint(mile.nextMileStone.transform.position).z<=0))
{
if(!(mTrans.InverseTransformPoint(lapWap.transform.position).z>=0) && lapWap==lapwapInit)

lapss +=1;


}

}

// lapWap steps forward whenever it falls behind, so lapss can rise again only once lapWap has come
// back to lapwapInit.
if(!(mTrans.InverseTransformPoint(lapWap.transform.position).z>=0))
{
	lapWap=lapWap.next;
	
}

}

public  void  keepTrackofPOs ()
{



// positionWap counts as passed when it is behind the car and the next waypoint is more than a
// seventh of the segment ahead; for a 70-unit segment, the next must be over 10 units ahead.
if(!(mTrans.InverseTransformPoint(positionWap.transform.position).z>0))
{
if(!(mTrans.InverseTransformPoint(positionWap.next.transform.position).z<=0))
{

if(!(mTrans.InverseTransformPoint(positionWap.next.transform.position).z<=Vector3.Distance(positionWap.transform.position,positionWap.next.transform.position)/7))
{
// Passing waP.start adds a lap to laps; awpc is the running waypoint count that is compared with
// the player's awpcS.
if(positionWap==waP.start)
laps +=1;
positionWap=positionWap.next;
awpc++;
}


}

}
// calculateAwpc reads disPosWap to order cars that have equal waypoint counts.
disPosWap=Vector3.Distance(mTrans.position,positionWap.transform.position);

}

public  void  checkObstacle (){

// Tests whether comp1 lies in a box 5 wide and 10 deep straight ahead; safetyDrag is reset to 1
// only when comp1 is outside it.
frontCar=mTrans.InverseTransformPoint(comp1.transform.position);
if(frontCar.x<2.5f && frontCar.x>-2.5f && frontCar.z<10 && frontCar.z>0){


	return;}
safetyDrag=1;

}
public  void  avoidObstacle ()

{

}



//random waps generaor

public  void  randomWaPGenerator ( waP targetWap  )

{

 int xy=Random.Range(1,4);
 int  xyz=Random.Range(1,4);

}


public  void  Check_If_Car_Is_Flipped ()
//Vehicle flip control codes..checks if vehicle is flipped and upsdie dwon

{
// Time builds up while the roll angle is between 80 and 280 degrees and the car is under 5 units
// above its start height; any other state resets the timer. After more than resetTime (1 s),
// FlipCar runs.
if(!(mTrans.localEulerAngles.z<=80))
{
if(!(mTrans.localEulerAngles.z>=280))
{
if(!(transform.position.y>=posYI+5))

{
resetTimer +=Time.deltaTime;}
else{resetTimer=0;
}
}
else resetTimer=0;
}
else resetTimer=0;


if(!(resetTimer<=resetTime))
	FlipCar ();
	}
	
public  void  Check_If_Car_Is_Stuck ()
//Vehicle stuck control codes..checks if vehicle is stalled
{

// Speed below 1.6 for more than resetTime2 (2.25 s) triggers a reset; any faster step restarts the
// count.
if(!(veloF>=1.6f))
{
resetTimer2 +=Time.deltaTime;}
else{resetTimer2=0;
}



if(!(resetTimer2<=resetTime2))
	ResetStuckCar ();

}


public  void  ResetStuckCar ()
{//0
boost=0;
Vector3 resetPos=mTrans.position;
// Puts the car at the midpoint of positionWap and its previous waypoint, raised 0.45, facing the
// waypoint after activeWaP, with all motion cleared.
resetPos.x=(positionWap.transform.position.x+positionWap.prev.transform.position.x)/2;
resetPos.z=(positionWap.transform.position.z+positionWap.prev.transform.position.z)/2;
resetPos.y=(positionWap.transform.position.y+positionWap.prev.transform.position.y)/2;
mTrans.position=resetPos;

mTrans.position=mTrans.position+Vector3.up*0.45f;

	mTrans.LookAt(activeWaP.next.transform);
rigidbody.velocity=Vector3.zero; rigidbody.angularVelocity = Vector3.zero;
resetTimer2=0;
boost=1;
}//0

public void  FlipCar ()
{//0

boost=1;
// When the car is within 10 units of its target, the target moves on first, so the car is turned
// toward a point further along the chain.
if(!(Vector3.Distance(activeWaP.transform.position,mTrans.position)>=10))
activeWaP=activeWaP.next;
mTrans.position=mTrans.position+Vector3.up*0.45f;
	mTrans.rotation=Quaternion.LookRotation (activeWaP.next.transform.position-mTrans.position);
rigidbody.velocity=Vector3.zero; rigidbody.angularVelocity = Vector3.zero;
resetTimer=0;
}//0
	

public  void  OnCollisionStay ( Collision collision  ){

	// Downforce scales with speed and mass: speed 50 with mass 1000 gives 50·1000·2.65 = 132,500
	// downward per physics step.
	rigidbody.AddForce(0,-veloF*mas*down,0);
	foreach (ContactPoint contact in collision.contacts ){
		//Check whether we hit the wheel collider or the body collider 
			if (contact.thisCollider.transform == frontLeftWheel)	
			
			{
				hasWheelContact = true;
			}

	
			if (contact.thisCollider.transform == frontRightWheel)
			
			{hasWheelContact = true;
			}

	
		
			if (contact.thisCollider.transform == backLeftWheel)
			
			{hasWheelContact = true;
			}

	
		
			if (contact.thisCollider.transform == backRightWheel)
			
			{
				hasWheelContact = true;
			}
		
		}
		
		}
		


public  void recordInitPos(){
posYI=mTrans.position.y;

}

public void  checkY ()

{
	currY=mTrans.position.y;
	// Above posYI + 110·scaleY (330 by default), the car is levelled at the midpoint of
	// positionWap and its previous waypoint, keeping its height. Below posYI - scaleY, it is
	// placed on the previous waypoint with its motion cleared.
	if(!(currY<=posYI+110*scaleY))
	{
	rigidbody.angularVelocity=Vector3.zero;
		transform.localEulerAngles=new Vector3(0,0,0);
		Vector3 resetPos=transform.position;
		resetPos.x=(positionWap.transform.position.x+positionWap.prev.transform.position.x)/2;
		resetPos.z=(positionWap.transform.position.z+positionWap.prev.transform.position.z)/2;
		transform.position=resetPos;

	transform.LookAt(positionWap.next.transform);
	}else 
	{
	if(!(currY>=posYI-scaleY))
	{
		rigidbody.velocity=Vector3.zero; rigidbody.angularVelocity = Vector3.zero;
transform.localEulerAngles=new Vector3(0,0,0);
transform.position=positionWap.prev.transform.position;
	transform.LookAt(positionWap.next.transform);
	}
	}	
}

public void  OnCollisionEnter ( Collision collision  ){
rigidbody.AddForce(0,-veloF*mas*down,0);
}
}
