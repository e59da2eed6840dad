/*
 * A serializable data holder for one wheel: its collider, its graphics, its drive and steer flags,
 * and its skidmark and speed state.
 */
using System;
using UnityEngine;

[Serializable]
public class Wheel
{
	public WheelCollider collider;
	public Transform wheelGraphic;
	public Transform tireGraphic;
	
	public bool driveWheel;
	public bool steerWheel;
	
	public int lastSkidmark = -1;
	public Vector3 lastEmitPosition = Vector3.zero;
	public float lastEmitTime;
	
	public Vector3 wheelVelo = Vector3.zero;
	public Vector3 groundSpeed = Vector3.zero;
}
