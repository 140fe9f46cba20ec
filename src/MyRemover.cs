/*
 * Removes a Block-tagged collider's parent object when it enters this trigger.
 */
using UnityEngine;

public class MyRemover : MonoBehaviour {
	void OnTriggerEnter (Collider col){
		
		if(col.tag == "Block"){
			Destroy(col.transform.parent.gameObject);
		}
	}
}
