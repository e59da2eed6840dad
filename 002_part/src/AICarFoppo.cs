using UnityEngine;

/// <summary>
/// Steers toward activeWaPopp each physics step and moves on to its next when the car enters that
/// waypoint's trigger.
/// </summary>
[System.Serializable]
public class AICarFoppo : MonoBehaviour
{
	public Transform frontLeftWheel;
	public Transform frontRightWheel;
	public Transform backLeftWheel;
	public Transform backRightWheel;

	public int wheelForce = 6012;
	private bool hasWheelContact;


	private float steerMaxAngle = 60f;

	private waPopp activeWaPopp;
	private float targetAngle;
	private Vector3 relativeTarget;
	private Vector3 targetPosition;



	public virtual void Start ()
	{
		activeWaPopp = waPopp.start;

		//Changing the name of the wheels and are assigned wheels to corresponding GameObjects 
		frontLeftWheel = GameObject.Find ("WheelFLAfop").transform;
		// These names must exist in the scene, because Find returns null for a missing one and
		// Start then throws.
		frontRightWheel = GameObject.Find ("WheelFRAfop").transform;
		backLeftWheel = GameObject.Find ("WheelRLAfop").transform; 
		backRightWheel = GameObject.Find ("WheelRrAfop").transform;

		//rigidbody is defined
		rigidbody.inertiaTensorRotation = Quaternion.identity;
		// Scaling by mass keeps turning response independent of mass, so mass 1000 gives (1000,
		// 1000, 2000) and roll is resisted most.
		rigidbody.inertiaTensor = new Vector3 (1, 1, 2) * rigidbody.mass;
	}
	
	public virtual void UpdateWithTargetPosition (Vector3 target)
	{
		//defines the target with a vector3 value as well with bounds for steering
		relativeTarget = transform.InverseTransformPoint (target);
		// Angle from the car's forward axis, positive to the right. A target at local (1, 0, 1)
		// gives 45 degrees, one straight behind gives 180, and the clamp cuts that to 60.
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
			// The push depends on the waypoint: a multiplier of 0.5 gives 3006.
			rigidbody.AddRelativeForce (0, 0, wheelForce * activeWaPopp.forceMultiplier);
			if (Mathf.Abs (targetAngle) > 15) {
				if (rigidbody.velocity.magnitude > 10) {
					rigidbody.drag = 2;
				}
			}
			// Cleared so the next step pushes only if OnCollisionStay reports a wheel contact
			// again, so an airborne car gets no force.
			hasWheelContact = false;
		} 
	}
		
	public virtual void FixedUpdate ()
	{
		//physics applied to the object
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;

		//where the target waypoint is moves whenever the car moves to the next, calculates the next target position
		targetPosition = activeWaPopp.CalculateTargetPosition (transform.position);
		UpdateWithTargetPosition (targetPosition);
	}
	
	public virtual void OnTriggerEnter (Collider triggerWaypoint)
	{
		Debug.Log ("abcd abcd " + triggerWaypoint);
		// Only the active waypoint's trigger advances, so touching another waypoint never skips
		// ahead.
		if (activeWaPopp.collider == triggerWaypoint) {
			activeWaPopp = activeWaPopp.next;
		}
	} 

	public virtual void randomWaPGenerator (waPopp targetWapopp)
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
