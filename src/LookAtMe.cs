/*
 * On Start, points the first three entries of gpm.arrow at this object's transform.
 */
using UnityEngine;

public class LookAtMe : MonoBehaviour {
	public GamePlayManager gpm;
	void Start () {
		gpm.arrow[0].GetComponent<MyLookAt>().target = transform;
		gpm.arrow[1].GetComponent<MyLookAt>().target = transform;
		gpm.arrow[2].GetComponent<MyLookAt>().target = transform;
	}
}
