/*
 * Keeps the object aimed at tar, restoring its starting euler angles every frame before calling
 * LookAt.
 */
using UnityEngine;

[System.Serializable]
public class CamSidePlane : MonoBehaviour
{
	public Vector3 initTransformRot;
	public Transform tar;
	public void Start () {
	    initTransformRot = transform.eulerAngles;
	}

	public void Update () {
	    transform.eulerAngles = initTransformRot;
	    transform.LookAt(tar);
	}
}
