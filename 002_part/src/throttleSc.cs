using UnityEngine;
[System.Serializable]
public class throttleSc : MonoBehaviour {
/// <summary>
/// Both are plain serialized values and are not read in this class.
/// </summary>
public float throttle;
public float velo;

public throttleSc()
{
}
 
public virtual void Start () {

}


// Update is called once per frame
public virtual void Update () 
{

}
public virtual void Main(){}
} // class throttleSc
