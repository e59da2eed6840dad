/*
 * Steers and drives a rigidbody car along a chain of waP objects and scales its push by the active
 * waP's forceMultiplier. FixedUpdate gets a target position from the active waP and passes it to
 * UpdateWithTargetPosition, which turns the front wheel transforms toward the target and pushes
 * forward only after wheel contact. OnTriggerEnter advances to the next waP when its collider is
 * hit, and OnCollisionStay sets the contact flag.
 */
using System;
using UnityEngine;

[Serializable]
public class AICarF : MonoBehaviour
{
    public Transform frontLeftWheel;
    public Transform frontRightWheel;
    public Transform backLeftWheel;
    public Transform backRightWheel;
    public int wheelForce = 6012;
    private bool hasWheelContact = false;
    /// <summary>
    /// Steering clamp in degrees: a target at local (2, 0, 1) gives about 63 degrees, which is
    /// clamped to 60.
    /// </summary>
    private float steerMaxAngle = 60;
    private waP activeWaP;
    private float targetAngle;
    private Vector3 relativeTarget;
    private Vector3 targetPosition;
    public virtual void Start()
    {
        activeWaP = waP.start;

        rigidbody.centerOfMass = new Vector3(0, 0, 0);
        frontLeftWheel = GameObject.Find("WheelFLAf").transform;
        frontRightWheel = GameObject.Find("WheelFRAf").transform;
        backLeftWheel = GameObject.Find("WheelRLAf").transform;
        backRightWheel = GameObject.Find("WheelRrAf").transform;
        rigidbody.inertiaTensorRotation = Quaternion.identity;
        rigidbody.inertiaTensor = new Vector3(1, 1, 2) * rigidbody.mass;
    }
    public virtual void UpdateWithTargetPosition(Vector3 target)
    {
      relativeTarget = transform.InverseTransformPoint(target);
      targetAngle = Mathf.Atan2(relativeTarget.x, relativeTarget.z);
      targetAngle *= Mathf.Rad2Deg;
      targetAngle = Mathf.Clamp(targetAngle, -steerMaxAngle, steerMaxAngle);
      frontLeftWheel.localEulerAngles = new Vector3(0, targetAngle, 0);
      frontRightWheel.localEulerAngles = new Vector3(0, targetAngle, 0);
      rigidbody.drag = 0.04f;
      if (hasWheelContact) {
        // The push acts along the car's local z axis, so with a forceMultiplier of 0.5 it is 3006.
        rigidbody.AddRelativeForce(0, 0, wheelForce * activeWaP.forceMultiplier);
        if (Mathf.Abs(targetAngle) > 15)
        {
          // A drag of 2 applies only when steering past 15 degrees at a speed above 10, which
          // slows sharp turns.
          if (rigidbody.velocity.magnitude > 10)
            rigidbody.drag = 2;
        }
        // Clearing the flag makes the next push wait for another contact report from
        // OnCollisionStay.
        hasWheelContact = false;
      }
    }
    public virtual void Update () {
    }

    public virtual void FixedUpdate()
    {
      rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
      // The target is recomputed every physics step, so advancing activeWaP changes the heading on
      // the next step.
      targetPosition = activeWaP.CalculateTargetPosition(transform.position);
      UpdateWithTargetPosition(targetPosition);
    }
    public virtual void OnTriggerEnter (Collider triggerWaypoint) {
      if (activeWaP.collider == triggerWaypoint) {
        activeWaP = activeWaP.next;
      }
    }
    public virtual void randomWaPGenerator (waP targetWap)
    {
        int min = 1;
        int max = 4;

        int value1 = UnityEngine.Random.Range(min, max);
        int value2 = UnityEngine.Random.Range(min, max);
    }
    public virtual void OnCollisionStay (Collision collision) {
      foreach (ContactPoint contact in collision.contacts)
      {
        if (contact.thisCollider.transform == frontLeftWheel) {
          hasWheelContact = true;
        }
        if (contact.thisCollider.transform == frontRightWheel) {
          hasWheelContact = true;
        }
        if (contact.thisCollider.transform == backLeftWheel) {
          hasWheelContact = true;
        }
        if (contact.thisCollider.transform == backRightWheel) {
          hasWheelContact = true;
        }
      }
    }
    public virtual void OnCollisionEnter(Collision collision){
    }
    public virtual void Main()
    {
    }
}
