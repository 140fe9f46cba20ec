using UnityEngine;

public class MuteMusic : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Applies the saved mute state in scenes that have no mute button.
		if(MuteButton.isMute){
			AudioListener.pause = true;
		}else{
			AudioListener.pause = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
