/*
 * Sets the Start flag on its object's Animator when RunAnimationStart is called.
 */
using UnityEngine;

public class PanelAnimation : MonoBehaviour {
	void RunAnimationStart(){
		gameObject.GetComponent<Animator>().SetBool("Start", true);
	}
}
