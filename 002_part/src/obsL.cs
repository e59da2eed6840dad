/*
 * Looks up car-022 at start, logs the name of each collider that enters its trigger and logs a
 * message on each trigger exit. The found object is only stored.
 */
using System;
using UnityEngine;

[Serializable]
public class obsL : MonoBehaviour
{
    public GameObject go;

    public virtual void Start()
    {
        go = GameObject.Find("car-022");
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider coll)
    {
        Debug.Log("objL OnCollEnt" + coll.gameObject.name);
    }

    public virtual void OnTriggerStay(Collider coll)
    {
    }

    public virtual void OnTriggerExit(Collider coll)
    {
        Debug.Log("post OnCollEnt ends");
    }

    public virtual void Main()
    {
    }
}
