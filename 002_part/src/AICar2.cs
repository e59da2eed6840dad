/*
 * Steers and drives a rigidbody car along a chain of waP2 objects. Each FixedUpdate asks the
 * active waP2 for a target position and passes it to UpdateWithTargetPosition, which turns the
 * front wheel transforms toward the target and pushes the body forward. OnTriggerEnter moves to
 * the next waP2 when its collider is entered, and OnCollisionStay reports wheel contact through a
 * flag that the push consumes.
 */
using System;
using UnityEngine;

[Serializable]
public class AICar2 : MonoBehaviour
{
    public Transform frontLeftWheel;
    public Transform frontRightWheel;
    public Transform backLeftWheel;
    public Transform backRightWheel;
    public int wheelForce = 2500;
    /// <summary>
    /// Set by OnCollisionStay when any wheel collider touches something, and cleared after each
    /// push, so every push needs a fresh contact report.
    /// </summary>
    private bool hasWheelContact = false;
    private float steerMaxAngle = 40;
    private waP2 activeWaP2;
    private float targetAngle;
    private Vector3 relativeTarget;
    private Vector3 targetPosition;
    public virtual void Start()
    {
        activeWaP2 = waP2.start;

        rigidbody.centerOfMass = new Vector3(0, 0, 0);
        frontLeftWheel = GameObject.Find("WheelFLA2").transform;
        frontRightWheel = GameObject.Find("WheelFRA2").transform;
        backLeftWheel = GameObject.Find("WheelRLA2").transform;
        // Each named object must exist, or reading transform on the null result of Find throws.
        backRightWheel = GameObject.Find("WheelRrA22").transform;
        rigidbody.inertiaTensorRotation = Quaternion.identity;
        // Inertia scales with mass, with the local z axis set to twice the other two.
        rigidbody.inertiaTensor = new Vector3(1, 1, 2) * rigidbody.mass;
    }
    public virtual void UpdateWithTargetPosition(Vector3 target)
    {
      relativeTarget = transform.InverseTransformPoint(target);
      // Atan2 of the sideways offset over the forward offset gives the heading error: a target at
      // local (1, 0, 1) gives 45 degrees, which is clamped to 40.
      targetAngle = Mathf.Atan2(relativeTarget.x, relativeTarget.z);
      targetAngle *= Mathf.Rad2Deg;
      targetAngle = Mathf.Clamp(targetAngle, -steerMaxAngle, steerMaxAngle);
      frontLeftWheel.localEulerAngles = new Vector3(0, targetAngle, 0);
      frontRightWheel.localEulerAngles = new Vector3(0, targetAngle, 0);
      // Drag goes back to the low value every step and is raised only for fast, sharp turns below.
      rigidbody.drag = 0.04f;
      if (hasWheelContact) {
        rigidbody.AddRelativeForce(0, 0, wheelForce);
        if (Mathf.Abs(targetAngle) > 15)
        {
          if (rigidbody.velocity.magnitude > 10)
            rigidbody.drag = 2;
        }
        hasWheelContact = false;
      }
    }
    public virtual void FixedUpdate()
    {
      rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
      targetPosition = activeWaP2.CalculateTargetPosition(transform.position);
      UpdateWithTargetPosition(targetPosition);
    }
    public virtual void OnTriggerEnter (Collider triggerWaypoint) {
      if (activeWaP2.collider == triggerWaypoint) {
        activeWaP2 = activeWaP2.next;
      }
    }
    public virtual void randomWaP2Generator (waP2 targetWap2)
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
    public virtual void Main()
    {
    }
}
