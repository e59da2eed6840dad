/*
 * Drives a rigidbody car along a chain of waP waypoints linked by next and prev. Each physics
 * step, FixedUpdate takes a target point from the active waypoint. While startC is 0 and
 * inWapAIMode is set, UpdateWithTargetPosition then turns the front wheels toward that point, sets
 * drag by speed band and pushes the car forward. Update measures speed, derives checkSped, reads
 * awpcS from the object named catamount, advances the waypoint counters and sets boost and disFac,
 * which scale that push. Stuck, flipped and height checks put the car back on the chain.
 */
using System;
using UnityEngine;
using Random=UnityEngine.Random;


[Serializable]
public class donSc : MonoBehaviour
{
    public float distDiff;
    public float throttle;
    public float topSpeed = 130f;
    public float disFac;
    private int awpcDiff;
    public int awpcS;
    public Transform mTransform;
    public Transform frontLeftWheel;
    public Transform frontRightWheel;
    public Transform backLeftWheel;
    public Transform backRightWheel;
    public float wheelForce;
    private GameObject playerCarObj;
    public float boost = 1f;
    private GameObject Speedometer;
    public bool inWapAIMode = true;
    public bool raceS;
    private bool hasWheelContact = true;
    private int steerMaxAngle = 10;
    public waP activeWaP;
    private float targetAngle;
    private Vector3 relativeTarget;
    private Vector3 targetPosition;
    private float wheelRad;
    private float plObjVel;
    private float ObjVel;
    private float resetTime = 2f;
    private float resetTimer;
    private float resetTime2 = 3.25f;
    private float resetTimer2;
    public CarStatsD lapW;
    public float t;
    private float test;
    private float a;
    private float b = 5f;
    private Transform tf1;
    private Transform tf2;
    private Transform tf3;
    private Transform tf4;
    public float rotationDamping = 10f;
    public GameObject fl;
    public GameObject fr;
    public GameObject rl;
    public GameObject rr;
    public float adjustableWfor = 0.65f;
    private float velDiff;
    public float checkSped;
    public float velo;
    public float collFac = 1f;
    public float awpcSmawpc;
    public Vector3 rt;
    public Vector3 slf;
    public float ta;
    private float finish;
    public float veloF;
    public int awpc;
    public waP positionWap;
    public float disPosWap;
    public int startC;
    public bool raceStart;
    public float velTemp;
    public bool startingWaPPassed;
    public float timr;
    public float rtm = 1.5f;
    public int velD = 1;
    private float vel;
    private float down = 2.65f;
    private float mas;
    public Vector3 scaleYy;
    public float scaleY = 0.7f;
    public float posYI;
    public float currY;
    public GameObject top;
    public GameObject bottom;
    public milestoneScript mile;
    public int lapss;
    public waP lapWap;
    public waP lapwapInit;

    public virtual void Start()
    {
        mTransform = transform;
        topSpeed = 125f;
        recordInitPos();
        mas = rigidbody.mass;
        // Adds a random 0 to adjustableWfor (0.65 by default), so cars sharing a setting push
        // slightly differently.
        wheelForce += UnityEngine.Random.Range(0f,adjustableWfor);
        positionWap = waP.start;
        activeWaP = waP.start;
        rigidbody.centerOfMass = new Vector3(0f,-0.8f,0f);
        playerCarObj = GameObject.Find("catamount");
        tf1 = frontLeftWheel.Find("fl1").transform;
        tf2 = frontRightWheel.Find("fr1").transform;
        tf3 = backRightWheel.Find("rr1").transform;
        tf4 = backLeftWheel.Find("rl1").transform;
        return;
    }

    public virtual void UpdateWithTargetPosition(Vector3 target)
    {
        // Atan2(x, z) of the local target is 0 straight ahead and positive to the right; for
        // example, local (10, 0, 10) gives 45 degrees, which is clamped to 10.
        relativeTarget = mTransform.InverseTransformPoint(target);
        targetAngle = Mathf.Atan2(relativeTarget.x,relativeTarget.z);
        targetAngle *= Mathf.Rad2Deg;
        targetAngle = Mathf.Clamp(targetAngle, -steerMaxAngle, steerMaxAngle);
        // Each wheel slerps from the body's rotation, not from its own, so the turn does not build
        // up over frames; with damping 10 and a 0.02 step the factor is 0.4.
        Quaternion rot = Quaternion.LookRotation(target - mTransform.position);
        frontLeftWheel.rotation = Quaternion.Slerp(mTransform.rotation, rot, Time.deltaTime * rotationDamping * 2f);
        frontRightWheel.rotation = Quaternion.Slerp(mTransform.rotation, rot, Time.deltaTime * rotationDamping * 2f);
        if (!raceS)
        {
            // Drag bands by speed: under 106, 106 to under 114, and 114 and up.
            // Each band adds checkSped over a smaller divisor, so drag rises faster at higher
            // speed.
            if (veloF < 106f)
            {
                // The lower bound only keeps drag from going negative; below 34 speed checkSped is
                // 0, so drag is 0.038.
                rigidbody.drag = Mathf.Clamp(0.038f + (checkSped / 477f),0f,0.038f + (checkSped / 477f));
            }
            else
            {
                // Middle band, 106 to under 114: checkSped 8.6 gives 0.043 + 8.6/401, about 0.064,
                // and drag never goes under 0.043.
                if (!(veloF < 106f) && !(veloF >= 114f))
                {
                    rigidbody.drag = Mathf.Clamp(0.043f + (checkSped / 401f),0.043f,0.043f + (checkSped / 401f));
                }
                else
                {
                    if (!(veloF < 114f))
                    {
                        rigidbody.drag = Mathf.Clamp(0.0585f + (checkSped / 253f),0.0585f,0.0585f + (checkSped / 253f));
                    }
                }
            }
        }
        if (hasWheelContact)
        {
            // Dropping under 25 after the start sets boost to 2.2, which holds until Update
            // reassigns boost, and Update does that only beyond 35 units from the catamount
            // object.
            if (!(veloF >= 25f) && startingWaPPassed)
            {
                boost = 2.2f;
            }
            // checkSped rises with speed and is subtracted from wheelForce, so the push shrinks as
            // the car speeds up and reverses once checkSped exceeds wheelForce.
            rigidbody.AddRelativeForce(0f,0f,(wheelForce - checkSped) * activeWaP.forceMultiplier * boost * collFac * disFac);
            // The equality holds only when the clamp engaged, meaning the target is 10 or more
            // degrees off the nose; above 10 speed, drag becomes 0.27 until the next call.
            if (Mathf.Abs(targetAngle) == steerMaxAngle && !(veloF <= 10f) && !raceS)
            {
                rigidbody.drag = 0.27f;
            }
            hasWheelContact = true;
        }
        return;
    }

    public virtual void Update()
    {
        checkY();
        countLaps();
        velo = Mathf.Sqrt(rigidbody.velocity.sqrMagnitude);
        throttle = velo / topSpeed * 0.95f;
        // checkSped is 0 up to 34 speed and then grows faster than linearly: 60 gives 30/13, about
        // 2.31, and 120 gives 96/9, about 10.67.
        if (!(velo <= 100f))
        {
            checkSped = (velo - 24f) / (21f - velo / 10f);
        }
        else
        {
            if (!(velo <= 34f) && !(velo > 100f))
            {
                checkSped = (velo - 30f) / (19f - velo / 10f);
            }
            else
            {
                checkSped = 0;
            }
        }
        // Latches once speed exceeds 4; it gates the stuck check and the 2.2 boost.
        if (!startingWaPPassed && !(velo <= 4f))
        {
            startingWaPPassed = true;
        }
        if (playerCarObj.GetComponent<calculateAwpc>() != null)
        {
            awpcS = playerCarObj.GetComponent<calculateAwpc>().awpcS;
        }
        advanceWaypoint();
        keepTrackofPOs();
        // Trailing in waypoint count raises disFac: 3 behind gives t 0.15 and disFac 1.15, 5 or
        // more behind caps it at 1.25, and level or ahead leaves it at 1.
        t = (awpcS - awpc) * 1f / 20f;
        disFac = 1f + t;
        disFac = Mathf.Clamp(disFac,1f,1.25f);
        frontLeftWheel.Find("fl1").RotateAround(frontLeftWheel.position,frontLeftWheel.right,Time.deltaTime * 20f * velo);
        frontRightWheel.Find("fr1").RotateAround(frontRightWheel.position,frontRightWheel.right,Time.deltaTime * 20f * velo);
        backRightWheel.Find("rr1").RotateAround(backRightWheel.position,backRightWheel.right,Time.deltaTime * 20f * velo);
        backLeftWheel.Find("rl1").RotateAround(backLeftWheel.position,backLeftWheel.right,Time.deltaTime * 20f * velo);
        plObjVel = playerCarObj.rigidbody.velocity.magnitude;
        ObjVel = velo;
        velDiff = plObjVel - ObjVel;
        distDiff = Vector3.Distance(playerCarObj.transform.position,mTransform.position);
        // Over 35 and up to 110: ahead in count gives 1.04 plus up to 0.32, so velDiff 20 gives
        // 1.242; otherwise boost is 1 plus up to 0.29. At 35 or closer nothing assigns, so boost
        // keeps its last value.
        if (!(distDiff <= 35f) && !(distDiff > 110f))
        {
            boost = 1f;
            if (awpc > awpcS)
            {
                boost = 1.04f + Mathf.Clamp(velDiff / 99f,0f,0.32f);
            }
            else
            {
                boost = 1f + Mathf.Clamp(velDiff / 100f,0f,0.29f);
            }
        }
        else
        {
            // Over 110 and under 260: 1.3 when behind in count, else 1.19 if the catamount object
            // is over 20 faster, else 0.945. At 260 or more: 1.46 when behind, else 0.75.
            if (!(distDiff <= 110f) && !(distDiff >= 260f))
            {
                if (awpcS > awpc)
                {
                    boost = 1.3f;
                }
                else
                {
                    if (!(velDiff <= 20f))
                    {
                        boost = 1.19f;
                    }
                    else
                    {
                        boost = 0.945f;
                    }
                }
            }
            else
            {
                if (!(distDiff < 260f))
                {
                    if (awpcS > awpc)
                    {
                        boost = 1.46f;
                    }
                    else
                    {
                        boost = 0.75f;
                    }
                }
            }
        }
        return;
    }

    public virtual void FixedUpdate()
    {
        // Sampled per physics step for the drag bands, the stuck check and the downforce; velo
        // from Update drives checkSped and boost.
        veloF = Mathf.Sqrt(rigidbody.velocity.sqrMagnitude);
        Check_If_Car_Is_Flipped();
        if (startingWaPPassed)
        {
            Check_If_Car_Is_Stuck();
        }
        rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        targetPosition = activeWaP.CalculateTargetPosition2(mTransform.position);
        Debug.DrawLine(mTransform.position,targetPosition,Color.white);
        // start_chek sets startC to 1, after which the car is neither steered nor driven.
        if (startC == 0 && inWapAIMode)
        {
            UpdateWithTargetPosition(targetPosition);
        }
        return;
    }

    /// <summary>
    /// Steps at most one waypoint per frame once within 80 units; wrapping back to waP.start adds a
    /// lap to lapW.
    /// </summary>
    public virtual void advanceWaypoint()
    {
        if (Vector3.Distance(mTransform.position,activeWaP.transform.position) < 80f)
        {
            activeWaP = activeWaP.next;
            if (activeWaP == waP.start)
            {
                lapW.lap = lapW.lap + 1;
            }
        }
        return;
    }

    /// <summary>
    /// Advances when positionWap is at or behind the car and the next waypoint is ahead by more
    /// than a seventh of their gap, for example over 10 units for a 70 unit gap. awpc counts these
    /// steps for comparison with awpcS.
    /// </summary>
    public virtual void keepTrackofPOs()
    {
        if (transform.InverseTransformPoint(positionWap.transform.position).z <= 0f)
        {
            if (transform.InverseTransformPoint(positionWap.next.transform.position).z > 0f)
            {
                if (transform.InverseTransformPoint(positionWap.next.transform.position).z > Vector3.Distance(positionWap.transform.position,positionWap.next.transform.position) / 7f)
                {
                    positionWap = positionWap.next;
                    awpc++;
                }
            }
        }
        disPosWap = Vector3.Distance(transform.position,positionWap.transform.position);
        return;
    }

    public virtual void randomWaPGenerator(waP targetWap)
    {
        int choice = Random.Range(1,4);
        int choice2 = Random.Range(1,4);
        return;
    }

    /// <summary>
    /// In FixedUpdate, Time.deltaTime is the fixed step. Spending 3.25 s in a row under 1.5 speed
    /// triggers a reset, and any faster step clears the timer.
    /// </summary>
    public virtual void Check_If_Car_Is_Stuck()
    {
        if (veloF < 1.5f)
        {
            resetTimer2 += Time.deltaTime;
        }
        else
        {
            resetTimer2 = 0;
        }
        if (resetTimer2 > resetTime2)
        {
            ResetStuckCar();
        }
        return;
    }

    /// <summary>
    /// Moves the car to the midpoint of positionWap and its prev on all axes, faces the waypoint
    /// after activeWaP and zeros its motion; boost ends at 1.
    /// </summary>
    public virtual void ResetStuckCar()
    {
        boost = 0;
        Vector3 pos;
        pos = mTransform.position;
        pos.x = (positionWap.transform.position.x + positionWap.prev.transform.position.x) / 2f;
        mTransform.position = pos;
        pos = mTransform.position;
        pos.z = (positionWap.transform.position.z + positionWap.prev.transform.position.z) / 2f;
        mTransform.position = pos;
        pos = mTransform.position;
        pos.y = (positionWap.transform.position.y + positionWap.prev.transform.position.y) / 2f;
        mTransform.position = pos;
        mTransform.LookAt(activeWaP.next.transform);
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        resetTimer2 = 0;
        boost = 1;
        return;
    }

    public virtual void start_chek()
    {
        startC = 1;
    }

    public virtual void chek_on_coll(Vector3 target)
    {
        velTemp = rigidbody.velocity.z;
        return;
    }

    /// <summary>
    /// A roll between 80 and 280 degrees means over 80 either way, so 90 counts but 350 does not;
    /// held for over 2 s, it triggers FlipCar.
    /// </summary>
    public virtual void Check_If_Car_Is_Flipped()
    {
        if (mTransform.localEulerAngles.z > 80f && mTransform.localEulerAngles.z < 280f)
        {
            resetTimer += Time.deltaTime;
        }
        else
        {
            resetTimer = 0;
        }
        if (resetTimer > resetTime)
        {
            FlipCar();
        }
        return;
    }

    /// <summary>
    /// Within 10 units of activeWaP it first steps to the next waypoint. The car is then lifted
    /// 0.45, placed at that waypoint's x and z and turned toward the waypoint after it.
    /// </summary>
    public virtual void FlipCar()
    {
        boost = 1;
        if (Vector3.Distance(activeWaP.transform.position,mTransform.position) < 10f)
        {
            activeWaP = activeWaP.next;
        }
        mTransform.position += Vector3.up * 0.45f;
        Vector3 pos = mTransform.position;
        pos.x = activeWaP.transform.position.x;
        mTransform.position = pos;
        pos = mTransform.position;
        pos.z = activeWaP.transform.position.z;
        mTransform.position = pos;
        mTransform.rotation = Quaternion.LookRotation(activeWaP.next.transform.position - mTransform.position);
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        resetTimer = 0;
        return;
    }

    public virtual void OnCollisionStay(Collision collision)
    {
        // Downforce grows with speed: veloF 50 with mass 1000 gives 50 * 1000 * 2.65 = 132500
        // downward, using the mass cached in Start.
        rigidbody.AddForce(0f,-veloF * mas * down,0f);
        foreach (ContactPoint contact in collision.contacts) {
        }
        return;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        rigidbody.AddForce(0f,-veloF * rigidbody.mass * down,0f);
        return;
    }

    public virtual void recordInitPos()
    {
        posYI = mTransform.position.y;
        return;
    }

    /// <summary>
    /// More than 110 * scaleY (77 by default) above the start height, rotation resets and x and z
    /// move to the midpoint of positionWap and prev, keeping height and velocity. More than scaleY
    /// below, the car goes to prev with its motion zeroed.
    /// </summary>
    public virtual void checkY()
    {
        currY = mTransform.position.y;
        if (currY > posYI + 110f * scaleY)
        {
            rigidbody.angularVelocity = Vector3.zero;
            mTransform.localEulerAngles = new Vector3 (0,0,0);
            Vector3 pos;
            pos = transform.position;
            pos.x = (positionWap.transform.position.x + positionWap.prev.transform.position.x) / 2f;
            transform.position = pos;
            pos = transform.position;
            pos.z = (positionWap.transform.position.z + positionWap.prev.transform.position.z) / 2f;
            transform.position = pos;
            transform.LookAt(positionWap.next.transform);
        }
        else
        {
            if (currY < posYI - scaleY)
            {
                rigidbody.velocity = Vector3.zero;
                rigidbody.angularVelocity = Vector3.zero;
                mTransform.localEulerAngles = new Vector3 (0,0,0);
                transform.position = positionWap.prev.transform.position;
                mTransform.LookAt(positionWap.next.transform);
            }
        }
        return;
    }

    public virtual void rot(float t)
    {
        return;
    }

    /// <summary>
    /// A lap counts when the milestone is behind, its next milestone is ahead and lapWap, still
    /// equal to lapwapInit, is behind. The test runs before lapWap advances, so only the frame in
    /// which it falls behind can count.
    /// </summary>
    public virtual void countLaps()
    {
        if (transform.InverseTransformPoint(mile.transform.position).z < 0f)
        {
            if (transform.InverseTransformPoint(mile.nextMileStone.transform.position).z > 0f)
            {
                if (transform.InverseTransformPoint(lapWap.transform.position).z < 0f)
                {
                    if (lapWap == lapwapInit)
                    {
                        lapss++;
                    }
                }
            }
        }
        if (transform.InverseTransformPoint(lapWap.transform.position).z < 0f)
        {
            lapWap = lapWap.next;
        }
        return;
    }
}
