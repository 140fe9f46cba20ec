/*
 * Toggles all game audio by pausing the AudioListener and swapping the button sprite; the static
 * isMute carries the choice into later scenes, where Start applies it again.
 */
using UnityEngine;

public class MuteButton : MonoBehaviour {
	public Sprite mute;
	public Sprite notMute;
	
	public static bool isMute = false;
	
	void Start(){
		if(isMute){
			gameObject.GetComponent<UnityEngine.UI.Button>().image.sprite = mute;
			AudioListener.pause = true;
		}else{
			gameObject.GetComponent<UnityEngine.UI.Button>().image.sprite = notMute;
			AudioListener.pause = false;
		}
	}
	
	public void MuteToggle(){
		isMute = !isMute;
		if(isMute){
			gameObject.GetComponent<UnityEngine.UI.Button>().image.sprite = mute;
			AudioListener.pause = true;
		}else{
			gameObject.GetComponent<UnityEngine.UI.Button>().image.sprite = notMute;
			AudioListener.pause = false;
		}
	}
}
