/*
 * Each Update turns this object toward target, and does nothing while target is unset.
 */
using UnityEngine;

public class MyLookAt : MonoBehaviour {
	public Transform target;

	void Update () {
		if (target != null)
			transform.LookAt (target);
	}
}
