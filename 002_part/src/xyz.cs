/*
 * Moves the rigidbody's centre of mass 2.5 units back along local z, pushes it down with 25000
 * local force each physics step, and logs its inertia tensor every frame.
 */
using UnityEngine;

[System.Serializable]
public class xyz : MonoBehaviour 
{

public xyz()
{
}

public virtual void Start () 
{
rigidbody.centerOfMass= new Vector3(0,0,-2.5f);
}

// Update is called once per frame
public virtual void Update () 
{
Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa " + rigidbody.inertiaTensor);
}

public virtual void FixedUpdate ()
{	
rigidbody.AddRelativeForce(0,-25000,0);
}
public virtual void Main(){}
} // class xyz
