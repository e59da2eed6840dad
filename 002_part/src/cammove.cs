/*
 * Moves the object one unit along its local x axis every frame, and stores the horizontal input
 * axis in x.
 */
using UnityEngine;

[System.Serializable]
public class cammove:MonoBehaviour
{
	public float x;

public void  Start (){
}

public void  Update (){
x=Input.GetAxis ("Horizontal");
transform.Translate (1f,0f,0.0f);

}

}
