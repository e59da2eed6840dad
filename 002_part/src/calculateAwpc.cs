/*
 * Tracks the player's progress as a waypoint count, awpcS, and ranks it against the five AI cars
 * to show a place out of six on screen. Each frame, countPassedWaypoint walks activeWaPCalc along
 * the waP chain and refreshes cached copies of each AI car's awpc and disPosWap. yourPosition2
 * then compares those copies with awpcS and with the player's distance to its current waypoint.
 * stabiliseCar pushes the car down when it pitches; car2_scr reads awpcS from here to set its own
 * speed.
 */
using UnityEngine;

[System.Serializable]
public class calculateAwpc: MonoBehaviour
{
	public waP activeWaPCalc;
public int awpcS;
public car2_scr car2;
public car45Sc car45;
public sports_car sports_car;

public sport2 spor2;
public donSc don;
public GameObject p;
public int awpc1;
public int awpc2;
public int awpc3;
public int awpc4;
public int awpc5;

public float dAwpc1;
public float dAwpc2;
public float dAwpc3;
public float dAwpc4;
public float dAwpc5;
public GameObject emptyGO;
public GameObject emptyGO2;
public Car carr;
public bool even2;

public bool oneShot;

public int[] wapArr;
public int[] arr;

public int countPOs;
public int pos;
public bool even=true;
public int counterPos=1;
private int lastFramePos=0;

public float dAwpcS;

public Transform myTrans;

public GameObject d1;
public GameObject d2;
public void  Start (){
even2=true;
emptyGO2 = new GameObject("showPOS2");
emptyGO2.AddComponent(typeof(GUIText));

emptyGO2.transform.position=new Vector3(0.5f,0.094f,0);
emptyGO2.guiText.fontSize=25;
emptyGO2.guiText.color=Color.white;

myTrans=transform;
awpc1=car2.awpc;
awpc2=car45.awpc;
awpc3=spor2.awpc;
awpc4=sports_car.awpc;
awpc4=don.awpc;

 activeWaPCalc=waP.start;
 arr=  new int[5];
 // One pass counter per waypoint serial, with room for serials 0 to waP.totalNumerOfThis.
 wapArr=new int[waP.totalNumerOfThis+1];
for(var j=0;j<wapArr.Length;j++)
{
wapArr[j]=0;
}
 awpc1=car2.awpc;
awpc2=car45.awpc;
awpc3=spor2.awpc;
awpc4=sports_car.awpc;
awpc5=don.awpc;

dAwpc1=car2.disPosWap;
dAwpc2=car45.disPosWap;
dAwpc3=spor2.disPosWap;
dAwpc4=sports_car.disPosWap;
dAwpc5=don.disPosWap;

}
public void Update()
{
even2=!even2;
countPassedWaypoint();
yourPosition2();
stabiliseCar();


}




public void  countPassedWaypoint (){

// A waypoint counts as passed when it and its previous waypoint are behind the car and the next
// one is ahead.
if(!( myTrans.InverseTransformPoint(activeWaPCalc.transform.position).z >0   ))
{

if(!(myTrans.InverseTransformPoint(activeWaPCalc.next.transform.position).z <=0  ))
{
if(!(myTrans.InverseTransformPoint(activeWaPCalc.prev.transform.position).z >= 0    ))
{
activeWaPCalc=activeWaPCalc.next;

// Each waypoint adds to awpcS at most three times, so awpcS stops growing once every waypoint has
// been passed three times.
if(wapArr[activeWaPCalc.serial]<3)
{
wapArr[activeWaPCalc.serial]=wapArr[activeWaPCalc.serial]+1;
awpcS++;
}

}
}

}
awpc1=car2.awpc;
awpc2=car45.awpc;
awpc3=spor2.awpc;
awpc4=sports_car.awpc;
awpc5=don.awpc;

dAwpc1=car2.disPosWap;
dAwpc2=car45.disPosWap;
dAwpc3=spor2.disPosWap;
dAwpc4=sports_car.disPosWap;
dAwpc5=don.disPosWap;
dAwpcS=Vector3.Distance(transform.position,activeWaPCalc.transform.position);


}

public  void whichPos()
{
arr[0]=car2.awpc;
arr[1]=car45.awpc;
arr[2]=sports_car.awpc;
arr[3]=spor2.awpc;
arr[4]=don.awpc;

countPOs=0;
for(var  j=0;j<arr.Length;j++)
{

//comparison condition 
if(arr[j]>awpcS
 )
{
countPOs++;

}



}//end of loop

 pos=countPOs+1;
p.guiText.text=pos+"/6";




}





//-------------------------------
public  void yourPosition()
{

// Counts up from whatever counterPos already holds, and creates a new showPOS label object on
// every call.
if(awpc1>awpcS){counterPos++;}
if(awpc2>awpcS){counterPos++;}
if(awpc3>awpcS){counterPos++;}
if(awpc4>awpcS){counterPos++;}
if(awpc5>awpcS){counterPos++;}
 emptyGO = new GameObject("showPOS");
emptyGO.AddComponent(typeof(GUIText));

emptyGO.transform.position=new Vector3(0.5f,0.100f,0);
emptyGO.guiText.fontSize=25;
emptyGO.guiText.color=Color.white;

emptyGO.guiText.text="Your Position "+ counterPos+"/6";
oneShot=true;

}
//------------------------------






public void  yourPosition2 (){
// The place starts at 1 and gains one for each AI car with more waypoints, or with the same count
// and a shorter distance. For example, AI counts 12, 10, 10, 9, 8 against awpcS 10, with the tied
// cars at 5 and 20 units and the player at 8, give 3/6.
if(awpc1>awpcS)
counterPos++;
if(awpc2>awpcS)
counterPos++;
if(awpc3>awpcS)
counterPos++;
if(awpc4>awpcS)
counterPos++;
if(awpc5>awpcS)
counterPos++;

if(awpc1==awpcS && !(dAwpc1>=dAwpcS))
counterPos++;
if(awpc2==awpcS && !(dAwpc2>=dAwpcS))
counterPos++;
if(awpc3==awpcS && !(dAwpc3>=dAwpcS))
counterPos++;
if(awpc4==awpcS && !(dAwpc4>=dAwpcS))
counterPos++;
if(awpc5==awpcS && !(dAwpc5>=dAwpcS))
counterPos++;
// The label is rewritten only when the place changes, and counterPos returns to 1 for the next
// frame.
if(lastFramePos!=counterPos)
{
emptyGO2.guiText.text=""+counterPos +"/6";
lastFramePos=counterPos;
}
counterPos=1;




}

public  void advanceWaypoint(){

if(!(Vector3.Distance(transform.position,activeWaPCalc.transform.position)>=62))
{
activeWaPCalc=activeWaPCalc.next;
awpcS++;

}}
public  void stabiliseCar()
{



// A pitch between 9 and 351 degrees adds a push along the local down axis, in proportion to
// carr.velo and mass.
if(!(transform.localEulerAngles.x<=9))
{
if(!(transform.localEulerAngles.x>=351))
{
rigidbody.AddRelativeForce(0,carr.velo*rigidbody.mass*-10,0);
}
}


}
}
