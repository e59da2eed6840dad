/*
 * Keeps this object on the catamount object's position. When f is held it clones bulletSource,
 * enlarges and tilts the clone, gives it a rigidbody and box collider and pushes it along this
 * object's up axis. toFire flips each frame, so holding f fires every second frame. Each trigger
 * entry adds 3 to total, and each shot takes 1 off without going below 0.
 */
using System;
using UnityEngine;

[Serializable]
public class fireScriptOther : MonoBehaviour
{
    public GameObject bullet;
    public GameObject target;
    public GameObject bulletSource;
    public int x;
    public bool toFire = true;
    public GameObject target2;
    public GameObject powFir;
    public int total;

    public virtual void Start()
    {
        target = GameObject.Find("catamount");
        transform.position = target.transform.position;
        return;
    }

    public virtual void Update()
    {
        transform.position = target.transform.position;
        if (Input.GetKey("f") && toFire)
        {
            toFire = false;
            GameObject obj = (GameObject)Instantiate(bulletSource);
            obj.transform.position = bulletSource.transform.position;
            obj.transform.localEulerAngles = transform.eulerAngles;
            float pitch = obj.transform.localEulerAngles.x;
            Vector3 baseScale = obj.transform.localScale;
            Vector3 scale;
            scale = obj.transform.localScale;
            // Scales the clone 4.5 by 5 by 4.5 from the source scale, copying and writing back
            // localScale because its components can't be set in place.
            scale.x = baseScale.x * 4.5f;
            obj.transform.localScale = scale;
            scale = obj.transform.localScale;
            scale.y = baseScale.y * 5f;
            obj.transform.localScale = scale;
            scale = obj.transform.localScale;
            scale.z = baseScale.z * 4.5f;
            obj.transform.localScale = scale;
            Vector3 angles = obj.transform.localEulerAngles;
            // Pitch 10 gives an x angle of 81, so the clone tips relative to the source's tilt.
            angles.x = 90 - pitch + 1;
            obj.transform.localEulerAngles = angles;
            obj.AddComponent<Rigidbody>();
            (obj.GetComponent("Rigidbody") as Rigidbody).mass = 2.6f;
            (obj.GetComponent("Rigidbody") as Rigidbody).drag = 0;
            (obj.GetComponent("Rigidbody") as Rigidbody).useGravity = true;
            obj.AddComponent<BoxCollider>();
            // Only this object's own mass changes, ending at 1.5 after each shot; the clone's mass
            // stays 2.6.
            rigidbody.mass = 50f;
            (obj.GetComponent("Rigidbody") as Rigidbody).AddForce(transform.up * 60000f);
            rigidbody.mass = 1.5f;
            if (total > 0)
            {
                total--;
            }
            Debug.Log(" transform.eulatangles " + transform.eulerAngles + " transform.localEulerAngleds " + transform.localEulerAngles);
        }
        else
        {
            toFire = true;
        }
        return;
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        total += 3;
        return;
    }

    public virtual void FixedUpdate()
    {
        // A constant 5 push along local down each physics step.
        rigidbody.AddRelativeForce(0f,-5f,0f);
        return;
    }
}
