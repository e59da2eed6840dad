using UnityEngine;

[System.Serializable]
public class xboosterScript : MonoBehaviour 
{

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public xboosterScript()
{
}
 
public virtual void Start () 
{

}

// Update is called once per frame
public virtual void Update () 
{

}
public virtual void Main(){}
} // class xboosterScript
