using UnityEngine;

public class ButtonRotate : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns at 100 degrees per second around the forward axis.
		transform.Rotate(Vector3.forward* 100 * Time.deltaTime);
	}
}
