/*
 * Explodes on any collision. Hitting an object not tagged AICar destroys this object and spawns an
 * explosion; hitting an AICar blasts that car away, spawns an explosion on it and halves game
 * speed.
 */
using UnityEngine;

[System.Serializable]
public class capSc:MonoBehaviour
{
	public int xyz;
public bool t;
public float rT;
public float rTt;

public GameObject tt;
public bool timSlow;
public CarStatsP cccc;
public GameObject x;
public Transform explosion;
AudioSource blast;
public AudioClip blastClip;


public  capSc (){

		xyz= 1;
		t= true;
		rTt= 0.5f;

}
public void  Start (){

tt=GameObject.Find("catamount");
blast=(AudioSource)	this.gameObject.AddComponent(typeof(AudioSource));

blast.clip=blastClip;

}
public void  OnCollisionEnter (Collision col)
{
t=false;
timSlow=true;
if(col.gameObject.tag!="AICar" || col.gameObject.tag=="road" && !(timSlow!=false))
{
Destroy(gameObject);

// Destroy takes effect at the end of the frame, so transform.position is still valid here.
Instantiate(explosion,transform.position,transform.rotation);
}

if(col.gameObject.tag=="AICar")
{

col.rigidbody.AddExplosionForce(1500000,this.collider.gameObject.transform.position,400,1);


Instantiate(explosion,col.transform.position,transform.rotation);
if(!(cccc.timSlow!=false))
cccc.timSlow=true;
// Setting timeScale to 0.5 slows all time-scaled game time to half speed.
Time.timeScale=0.5f;
}

}}
