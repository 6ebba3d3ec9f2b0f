using UnityEngine;

public class rockRotate : MonoBehaviour {
	// Use this for initialization
	void Start () {
		transform.Rotate (25, 0, 0);
		
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 25 degrees about X every frame, so spin speed follows frame rate.
		transform.Rotate (25, 0, 0);
		
	}
}
