/*
 * While the A key is held, each physics step pushes the rigidbody along its local z axis.
 */
using UnityEngine;

[System.Serializable]
public class tempboostScript : MonoBehaviour {
 

public tempboostScript()
{
}
 
 
public virtual void FixedUpdate () 
{
if(Input.GetKey("a")){
rigidbody.AddRelativeForce(0,0,20);
 
}
}
public virtual void Main(){}
} // class tempboostScript
