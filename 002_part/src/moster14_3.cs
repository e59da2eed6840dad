/*
 * Drives a rigidbody vehicle along a chain of waP waypoints. Each physics step asks the active
 * waypoint for a target point, steers the front wheel transforms toward it, and pushes the body
 * forward if a wheel reported contact. OnCollisionStay sets that contact flag and each push clears
 * it, so force is applied only on a step that follows a reported contact. Entering the active
 * waypoint's own trigger collider moves on to its next waypoint.
 */
using System;
using UnityEngine;

[Serializable]
public class moster14_3 : MonoBehaviour
{
    public Transform frontLeftWheel;

    public Transform frontRightWheel;

    public Transform backLeftWheel;

    public Transform backRightWheel;

    private int wheelForce;

    private bool hasWheelContact;

    private float steerMaxAngle;

    private waP activeWaP;

    private float targetAngleL;

    private float targetAngleR;

    private Vector3 relativeTarget;

    private Vector3 targetPosition;

    private GameObject xyzz;

    public moster14_3()
    {
        wheelForce = 38;
        steerMaxAngle = 60f;
    }

    public virtual void Start()
    {
        activeWaP = waP.start;
        GetComponent<Rigidbody>().centerOfMass = new Vector3(0.0f, -2.2f, 0.0f);
        frontLeftWheel = GameObject.Find("WheelFLAm").transform;
        frontRightWheel = GameObject.Find("WheelFRAm").transform;
        backLeftWheel = GameObject.Find("WheelRLAm").transform;
        backRightWheel = GameObject.Find("WheelRrAm").transform;
        GetComponent<Rigidbody>().inertiaTensorRotation = Quaternion.identity;
        GetComponent<Rigidbody>().inertiaTensor = new Vector3(1f, 1f, 2f) * GetComponent<Rigidbody>().mass;
    }

    public virtual void UpdateWithTargetPosition(Vector3 target)
    {
        relativeTarget = transform.InverseTransformPoint(target);
        // Atan2 of the local x and z gives the heading to the target. A point at local (1, 0, 1)
        // gives 45 degrees, and one far to the side is clamped to 60.
        targetAngleL = Mathf.Atan2(relativeTarget.x, relativeTarget.z);
        targetAngleL *= Mathf.Rad2Deg;
        targetAngleL = Mathf.Clamp(targetAngleL, -steerMaxAngle, steerMaxAngle);
        frontLeftWheel.localEulerAngles = new Vector3(0f, targetAngleL, 0f);
        frontRightWheel.localEulerAngles = new Vector3(0f, targetAngleL, 0f);
        GetComponent<Rigidbody>().drag = 0.04f;
        if (hasWheelContact)
        {
            // Drag is reset to 0.04 on each step and rises to 2 only when the angle is over 15
            // degrees and the speed is over 10, which slows sharp turns taken fast.
            GetComponent<Rigidbody>().AddRelativeForce(0f, 0f, wheelForce);
            if (!(Mathf.Abs(targetAngleL) <= 15f))
            {
                if (!(GetComponent<Rigidbody>().velocity.magnitude <= 10f))
                {
                    GetComponent<Rigidbody>().drag = 2f;
                }
            }
            // Cleared so that the next push needs fresh contact from OnCollisionStay.
            hasWheelContact = false;
        }
    }

    public virtual void Update()
    {
    }

    public virtual void FixedUpdate()
    {
        GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Extrapolate;
        targetPosition = activeWaP.CalculateTargetPosition(transform.position);
        UpdateWithTargetPosition(targetPosition);
    }

    public virtual void OnTriggerEnter(Collider triggerWaypoint)
    {
        Debug.Log("abcd abcd " + triggerWaypoint);
        // Only the active waypoint's collider advances the chain, and other triggers are ignored.
        if (activeWaP.GetComponent<Collider>() == triggerWaypoint)
        {
            activeWaP = activeWaP.next;
        }
    }

    public virtual void randomWaPGenerator(waP targetWap)
    {
        int num = UnityEngine.Random.Range(1, 4);
        int num2 = UnityEngine.Random.Range(1, 4);
    }

    public virtual void OnCollisionStay(Collision collision)
    {
        // A contact on any one of the four wheel transforms counts as ground contact.
        foreach (ContactPoint contactPoint in collision.contacts)
        {
            if (contactPoint.thisCollider.transform == frontLeftWheel)
            {
                hasWheelContact = true;
            }
            if (contactPoint.thisCollider.transform == frontRightWheel)
            {
                hasWheelContact = true;
            }
            if (contactPoint.thisCollider.transform == backLeftWheel)
            {
                hasWheelContact = true;
            }
            if (contactPoint.thisCollider.transform == backRightWheel)
            {
                hasWheelContact = true;
            }
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA " + collision.gameObject.name);
    }

    public virtual void Main()
    {
    }
}
