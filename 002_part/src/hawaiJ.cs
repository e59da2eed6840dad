/*
 * Flies a vehicle from keyboard input by writing its transform directly, without physics. Each
 * Update reads input, moves forward and yaws, then pitches and rolls, keeps the vehicle above its
 * start height and clamps pitch and roll. Only then does it measure speed from the frame's
 * displacement, and that speed drives the next frame's movement, so motion carries over like
 * momentum.
 */
using UnityEngine;

[System.Serializable]
public class hawaiJ : MonoBehaviour {


	public float forwrd =0;
	public float ide =0;
	public float posFac = 10000;
	public float rotFacY = 750;
	public bool up,down;
	public float topSpe = 150;
	public Vector3 tempTran;
	public float tempRotY;
	public bool oddEven = true;
	public float rotFac;
	public float tempRotX;
	public Vector3 posLastF;
	public Vector3 posNow;
	public float velOverFrame;
	public int UpDown;
	public int RotLefRit;
	public bool rRight;
	public bool rLeft;
	public float tempRotZ;
	public float velOverFrameL;
	public float accelDisplacementt;
	public Transform aeroPl;
	public float acclOvrFrame;
	public float acceleration = 5f;
	public bool firstFrame =false;

	private Vector3 initPos;
	public float accelerationI;
	public float rotationDamping = 0.01f;

	public virtual void Start () {
		initPos = transform.position;
		posLastF = transform.position;
		accelerationI = acceleration;
	}

	public virtual void Update () {
		GetInput ();
		UpdatePosNrot ();
		UpdateVertical ();
		UpdaterotZ ();
		
		checkY ();

		//Clamping of rotations
		float x = transform.eulerAngles.x;
		float z = transform.eulerAngles.z;
		// Pitch from 329 to 360 is held at 330 or more, and pitch below 31 is held at 30 or less;
		// angles in between are left alone.
		if (x >= 329) {
			float clamped = Mathf.Clamp (x, 330f, 360f);
			Vector3 EU = transform.eulerAngles;
			EU.x = clamped;
			transform.eulerAngles = EU;
		} else if (x < 31) {
			float clamped = Mathf.Clamp (x, 0, 30f);
			Vector3 EU = transform.eulerAngles;
			EU.x = clamped;
			transform.eulerAngles = EU;
		}
		// Roll from 315 to 330 becomes 330, and any roll from 30 up to 315 becomes 30, e.g. 100
		// becomes 30.
		if (z >= 315) {
			float clamped = Mathf.Clamp (z, 330f, 360f);
			Vector3 EU = transform.eulerAngles;
			EU.z = clamped;
			transform.eulerAngles = EU;
		} else if (z < 315) {
			float clamped = Mathf.Clamp (z, 0, 30f);
			Vector3 EU = transform.eulerAngles;
			EU.z = clamped;
			transform.eulerAngles = EU;
		}
		// Speed is the distance since posLastF divided by deltaTime. acclOvrFrame is the change in
		// that speed per second, divided by 10.
		velOverFrame = ((transform.position - posLastF).magnitude)/Time.deltaTime;
		acclOvrFrame = Mathf.Abs ((velOverFrameL - velOverFrame)/Time.deltaTime)/10;
		velOverFrameL = velOverFrame;
		if(firstFrame == false)
			posLastF = transform.position;
		oddEven = !oddEven;

		firstFrame = false;

	}
	public virtual void  UpdatePosNrot () {

		tempTran = transform.localPosition;
		tempRotY = transform.eulerAngles.y;
		tempRotX = transform.eulerAngles.x;
		tempRotZ = transform.eulerAngles.z;

		// Thrust stops once the measured speed passes topSpe - 1, which is 149 by default.
		if (velOverFrame > topSpe - 1)
			acceleration = 0;
		else acceleration = accelerationI;
		
		// Distance is v·t + ½·a·t². At speed 50, dt 0.02, full throttle and acceleration 5, the
		// step is 1.0 + 0.001 units along forward.
		tempTran += velOverFrame* Time.deltaTime *transform.forward + forwrd * acceleration/2 *Time.deltaTime* Time.deltaTime*transform.forward;
		transform.localPosition = tempTran;

		float Yrot = tempRotY + ide * rotFacY * Time.deltaTime ;
		Vector3 EU = transform.eulerAngles;
		EU.y = Yrot;
		transform.eulerAngles = EU;
	}

	public virtual void UpdateVertical(){

		// W gives -1, and a negative x rotation raises the nose. Q gives +1, and both or neither
		// give 0.
		if (up==true && down == false)
			UpDown = -1;
		else if (up == false && down == true)
			UpDown = 1;
		else
			UpDown = 0;
		float Xrot = tempRotX + UpDown* rotFac/30 * Time.deltaTime ;
		Vector3 EU = transform.eulerAngles;
		EU.x = Xrot;
		transform.eulerAngles = EU;

		if (UpDown == 0) {
			Vector3 before = transform.eulerAngles;
			float pitch = transform.eulerAngles.x;
			float levelled;

			// With no pitch input the nose drifts level: a pitch of 345 gains about 0.0115° per
			// frame, and 20 loses about 0.068°.
			if (pitch > 329) {
				levelled = pitch + pitch / 30000;
				Vector3 EULER = transform.eulerAngles;
				EULER.x = levelled;
				transform.eulerAngles = EULER;
			} else if (pitch < 30) {
				levelled = pitch - (pitch) / 295;
				Vector3 EULER = transform.eulerAngles;
				EULER.x = levelled;
				transform.eulerAngles = EULER;

			}
			// Heading is restored to its value from before the levelling writes.
			Vector3 EULE = transform.eulerAngles;
			EULE.y = before.y;
			transform.eulerAngles = EULE;
		}
	}

	public virtual void  UpdaterotZ (){

		tempRotZ = transform.eulerAngles.z;
		if (rRight == true) {
			float Zrot = tempRotZ + rotFac / 2 * Time.deltaTime;
			Vector3 EU = transform.eulerAngles;
			EU.z = Zrot;
			transform.eulerAngles = EU;
		} else if (rLeft == true) {
			float Zrot = tempRotZ - rotFac / 2 * Time.deltaTime;
			Vector3 EU = transform.eulerAngles;
			EU.z = Zrot;
			transform.eulerAngles = EU;
		} else if (rRight == false && rLeft == false) {
			
			Vector3 before = transform.eulerAngles;
			float roll = transform.eulerAngles.z;
			float levelled;
						// Roll drifts toward 0: a roll of 340 gains 0.17° per frame, and 20 loses
						// 0.17°.
						if (roll > 315) {
								levelled = roll + roll / 2000;
								Vector3 EULER = transform.eulerAngles;
								EULER.z = levelled;
								transform.eulerAngles = EULER;
						} else if (roll < 45) {
								levelled = roll - (360-roll) / 2000;
								Vector3 EULER = transform.eulerAngles;
								EULER.z = levelled;
								transform.eulerAngles = EULER;
						}
						Vector3 EULE = transform.eulerAngles;
						EULE.y = before.y;
						transform.eulerAngles = EULE;
				}
		}
	

	public virtual void checkY(){
		// Height never goes below the start height. If the vehicle rests there nose-down (pitch 0
		// to 90), pitch is reset to 0.
		float clampedY = Mathf.Clamp (transform.position.y, initPos.y, transform.position.y);
		Vector3 EU = transform.position;
		EU.y = clampedY;
		transform.position = EU;
		if (transform.position.y <= initPos.y && transform.eulerAngles.x > 0 && transform.eulerAngles.x < 90){
			Vector3 EURot = transform.eulerAngles;
			EURot.x=0;
			transform.eulerAngles = EURot;
		}
	}

	public virtual void GetInput(){

		forwrd = Input.GetAxis("Vertical");
		// Braking input is amplified by speed: ×70 at 130 or more and ×30 above 15. It is unscaled
		// between 8 and 15 and ignored at 8 or below.
		if (velOverFrame >= 130 && forwrd <0) {
			forwrd=forwrd * 70;
		} else if (velOverFrame > 15 && velOverFrame < 130 && forwrd <0)
			forwrd = forwrd*30;
		else if(velOverFrame <= 8 && forwrd<0)
			forwrd = 0;

		up = Input.GetKey (KeyCode.W);
		ide = Input.GetAxis("Horizontal");
		down = Input.GetKey (KeyCode.Q);
		// Roll keys work only above height 2.34; D sets rLeft and A sets rRight.
		if (transform.position.y >= 2.34f) {
			rLeft =	Input.GetKey (KeyCode.D);
			rRight = Input.GetKey (KeyCode.A);
		} else {
			rLeft = false; rRight = false;
		}
	
	}


	public virtual void Main() {
	}
}
