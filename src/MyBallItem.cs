/*
 * After SetActive sets a target, the object glides toward it each frame, covering 3 * deltaTime of
 * the remaining gap, and destroys itself once within 0.5 units.
 */
using UnityEngine;

public class MyBallItem : MonoBehaviour {
	bool isActive;
	Vector3 target;
	
	// Update is called once per frame
	void Update () {
		if(isActive){
			if(Vector3.Distance(transform.position, target) < 0.5f){
				Destroy(gameObject);
			}else{
				transform.position = Vector3.Lerp(transform.position, target, 3 * Time.deltaTime);
			}
		}
	}
	
	void SetActive(Vector3 targetPosition){
		target = targetPosition;
		isActive = true;
	}
}
