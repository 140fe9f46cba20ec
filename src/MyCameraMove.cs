/*
 * Moves steadily along direction until SetStop; SpeedUp adds less as speed grows and caps it at 4.
 */
using UnityEngine;

public class MyCameraMove : MonoBehaviour {
	public float speed;
	public Vector3 direction;
	bool isStop;
	void FixedUpdate () {
		if(!isStop){
			Move();
		}
	}
	
	
	void Move(){
		transform.Translate(direction * speed * Time.deltaTime);
	}
	void SpeedUp(){
		// For example, 2.0 becomes 2.1, 3.0 becomes 3.05, and 3.995 becomes 4.005, which is
		// clamped to 4.
		if(speed <= 2){
			speed += 0.1f;
		}else if(speed <= 3){
			speed += 0.05f;
		}else{
			speed += 0.01f;
		}
		if(speed > 4){
			speed = 4f;
		}
	}
	void SetStop(){
		isStop = true;
	}
}
