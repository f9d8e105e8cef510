using UnityEngine;

public class GamePlayManager : MonoBehaviour {
	// the three arrows, each with a MyLookAt
	public Transform[] arrow;
}
