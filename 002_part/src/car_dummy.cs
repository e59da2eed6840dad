/*
 * Component with no behavior; its constructor and Main do nothing.
 */
using System;

[Serializable]
public class car_dummy : UnityEngine.MonoBehaviour
{
	public car_dummy()
	{
	}

	public virtual void Main()
	{
	}
}
