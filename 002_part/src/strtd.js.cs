/*
 * An empty component: its constructor, Start, Update and Main do nothing.
 */
using UnityEngine;



[System.Serializable]
public class strtd : MonoBehaviour 
{

public strtd()
{
}
 
public virtual void Start () 
{

}

public virtual void Update () {

}
public virtual void Main(){}
} // class strtd
