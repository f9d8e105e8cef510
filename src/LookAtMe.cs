using UnityEngine;

public class LookAtMe : MonoBehaviour {
	public GamePlayManager gpm;
	void Start () {
		gpm.arrow[0].gameObject.GetComponent<MyLookAt>().target = this.gameObject.transform;
		gpm.arrow[1].gameObject.GetComponent<MyLookAt>().target = this.gameObject.transform;
		gpm.arrow[2].gameObject.GetComponent<MyLookAt>().target = this.gameObject.transform;
	}
}
