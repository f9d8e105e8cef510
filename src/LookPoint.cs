/*
 * Serializable named pose: a position, Euler angles and a free-rotation flag.
 */
using UnityEngine;
[System.Serializable]
public class LookPoint  {

	public string pointName;
	public Vector3 positionPoint;
	public Vector3 eulerAngle;
	public bool freeRotation;
}
