/*
 * Stretches a GUI texture's x scale with the speed of the object named catamount, like a speed
 * bar.
 */
using UnityEngine;

[System.Serializable]
public class testguitexture : MonoBehaviour 
{

public float i;
public GameObject car;

public testguitexture()
{
i = 0.0005f;
}
 
public virtual void Start () 
{
car = GameObject.Find("catamount");
}

// Update is called once per frame
public virtual void Update () 
{
if(this.guiTexture.transform.localScale.x<1)
{
// A speed of 425 gives 0.4. At 935 or more, x reaches 1, and the next frame resets it to 0.
var scaleX = -0.1f+ (car.rigidbody.velocity.magnitude/850);
var g =this.guiTexture.transform.localScale;
g.x=scaleX;
this.guiTexture.transform.localScale= g;
}
else 
{
Vector3 q = this.guiTexture.transform.localScale;
q.x =0;
this.guiTexture.transform.localScale = q;
}
}
public virtual void Main(){}
} // class testguitexture
