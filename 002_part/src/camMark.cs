/*
 * Keeps this object 20 units directly above mark, following it every frame.
 */
using UnityEngine;
using System;

[System.Serializable]
public class camMark:MonoBehaviour
{
	public GameObject mark;

public void  Start (){
}
public void  Update (){

transform.position=mark.transform.position;
Vector3 markPos=transform.position;
markPos.y=mark.transform.position.y+20;
transform.position=markPos;
}

}
