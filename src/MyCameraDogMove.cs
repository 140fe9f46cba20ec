/*
 * Start records the offset from the player. Each ActiveMove targets that same offset from the
 * player's current position, and FixedUpdate eases there at 4 * deltaTime per step, snapping when
 * within 0.01.
 */
using UnityEngine;

public class MyCameraDogMove : MonoBehaviour {
	bool isActive;
	public GameObject player;
	Vector3 myTarget;
	Vector3 myDistance;
	
	void Start(){
		myDistance = player.transform.position - transform.position;
	}
	void FixedUpdate () {
		if(isActive){
			if(Vector3.Distance(transform.position, myTarget) <0.01f){
				isActive = false;
				transform.position = myTarget;
			}else{
				transform.position = Vector3.Lerp(transform.position, myTarget, 4 * Time.deltaTime);
			}
		}
	}
	
	void ActiveMove(){
		isActive = true;
		myTarget = player.transform.position - myDistance;
	}
}
