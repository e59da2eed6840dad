/*
 * Each frame, this switches the global skybox to skyMat once camTar lies in front of this object
 * along its local z axis.
 */
using UnityEngine;

[System.Serializable]
public class tellPOsToCam : MonoBehaviour 
{
public float myXToCam;
public Transform camTar;
public Material skyMat;
 
 public tellPOsToCam()
{
}

public virtual void Start () 
{

}

// Update is called once per frame
public virtual void Update () 
{
if(camTar)
myXToCam = transform.InverseTransformPoint(camTar.position).z;

// If camTar is missing, myXToCam keeps its last value.
if(myXToCam>0)
RenderSettings.skybox = skyMat;
  
}
public virtual void Main(){}
} // class tellPOsToCam
