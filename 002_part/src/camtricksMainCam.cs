/*
 * Draws two texture buttons, and pressing either one starts raising targetTran by 0.02 units every
 * frame from then on. Its starting height is kept in initY.
 */
using UnityEngine;
using System;

[System.Serializable]
public class camtricksMainCam:MonoBehaviour
{
	public Vector3 tempT;
public Transform targetTran;
public bool startTran;
public float initY;

public Texture btnTexture;

public void  Start ()
{

initY=targetTran.position.y;

}
public void  Update ()
{
if(startTran)
{
tempT=targetTran.transform.position;
Vector3 raisedPos=targetTran.transform.position;
raisedPos.y=tempT.y+0.02f;
targetTran.transform.position=raisedPos;

}


}

public void  OnGUI (){
if (GUILayout.Button(btnTexture,GUILayout.ExpandWidth(false))){
startTran=true;
			}
			
			// Make the second button.
			if (GUILayout.Button(btnTexture)){
				startTran=true;
			}}

}
