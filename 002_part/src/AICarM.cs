using UnityEngine;

/// <summary>
/// Same driving logic as the other AI car, following waP waypoints with its own wheel objects.
/// </summary>
[System.Serializable]
public class AICarM : MonoBehaviour
{
	// FIELDS
	public Transform frontLeftWheel;
	public Transform frontRightWheel;
	public Transform backLeftWheel;
	public Transform backRightWheel;

	public int wheelForce = 6012;
	private bool hasWheelContact;


	private float steerMaxAngle = 60f;

	private waP activeWaP;
	private float targetAngle;
	private Vector3 relativeTarget;
	private Vector3 targetPosition;


	public virtual void Start ()
	{
		activeWaP = waP.start;
		
		//to make sure car is stabalised while turning 
		rigidbody.centerOfMass = new Vector3 (0, 0, 0);

		//Changing the name of the wheels and are assigned wheels to corresponding GameObjects 
		frontLeftWheel = GameObject.Find ("WheelFLAm").transform;
		// Any inspector assignment of the wheels is replaced here, and a missing name makes Start
		// throw.
		frontRightWheel = GameObject.Find ("WheelFRAm").transform;
		backLeftWheel = GameObject.Find ("WheelRLAm").transform; 
		backRightWheel = GameObject.Find ("WheelRrAm").transform;

		//rigidbody is defined
		rigidbody.inertiaTensorRotation = Quaternion.identity;
		// Mass-scaled inertia with the larger z term, so the car resists rolling more than
		// pitching or turning.
		rigidbody.inertiaTensor = new Vector3 (1, 1, 2) * rigidbody.mass;
	}


	public virtual void UpdateWithTargetPosition (Vector3 target)
	{
		//defines the target with a vector3 value as well with bounds for steering
		relativeTarget = transform.InverseTransformPoint (target);
		// Atan2(x, z) measures from forward, so a target at local (-1, 0, 1) gives -45 degrees, a
		// left turn.
		targetAngle = Mathf.Atan2 (relativeTarget.x, relativeTarget.z);
		targetAngle *= Mathf.Rad2Deg;
		targetAngle = Mathf.Clamp (targetAngle, -steerMaxAngle, steerMaxAngle);

		//turns the front wheels to the steering angle
		frontLeftWheel.localEulerAngles = new Vector3 (0, targetAngle, 0);
		frontRightWheel.localEulerAngles = new Vector3 (0, targetAngle, 0);

		//friction of wheels with ground
		rigidbody.drag = 0.04f;

		//wheel force applied
		if (hasWheelContact == true) {
			rigidbody.AddRelativeForce (0, 0, wheelForce * activeWaP.forceMultiplier);
			// Drag is reset to 0.04 each step, so drag 2 brakes only while the turn exceeds 15
			// degrees and speed exceeds 10.
			if (Mathf.Abs (targetAngle) > 15) {
				if (rigidbody.velocity.magnitude > 10) {
					rigidbody.drag = 2;
				}
			}
			// The flag lasts one step, so force needs a fresh wheel contact every physics step.
			hasWheelContact = false;
		} 
	}

	public virtual void FixedUpdate ()
	{
		//physics applied to the object
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;

		//where the target waypoint is moves whenever the car moves to the next, calculates the next target position
		targetPosition = activeWaP.CalculateTargetPosition (transform.position);
		UpdateWithTargetPosition (targetPosition);
	}	

	public virtual void OnTriggerEnter (Collider triggerWaypoint)
	{
		Debug.Log ("abcd abcd " + triggerWaypoint);
		// Other waypoint triggers are ignored, so waypoints are followed strictly in next order.
		if (activeWaP.collider == triggerWaypoint) {
			activeWaP = activeWaP.next;
		}
	} 

	public virtual void randomWaPGenerator (waP targetWap)
	{
		int randint1 = Random.Range (1, 4);
		int randint2 = Random.Range (1, 4);


	}

	public virtual void OnCollisionStay (Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts)
		//checks for collisions and if it collides with each of the wheels
		{
			if (contact.thisCollider.transform == frontLeftWheel)
				hasWheelContact = true;
			if (contact.thisCollider.transform == frontRightWheel)
				hasWheelContact = true;
			if (contact.thisCollider.transform == backLeftWheel)
				hasWheelContact = true;
			if (contact.thisCollider.transform == backRightWheel)
				hasWheelContact = true;
		}
	}



}
