/*
 * The leaderboard and rate buttons play a click, then open the leaderboard or the store link.
 * TapToPlay starts a fade and loads the play scene after the returned wait time.
 */
using UnityEngine;
using System.Collections;

public class MainMenu_ButtonController : MonoBehaviour {
	public AudioSource Click1Sound;
	public AudioSource Click2Sound;
	public string TapToPlaySceneName;
	
	bool isTapToPlay;
	
	public void LeaderBoard(){
		Click1Sound.Play();
		MyGooglePlayServiceUtil.ShowLeaderboard();
	}
	
	public void Rate(){
		Click1Sound.Play();
		Application.OpenURL(StaticWord.androidMarket);
	}
	
	public void TapToPlay(){
		// isTapToPlay is never reset here, so further taps during the fade start no second load.
		if(!isTapToPlay){
			isTapToPlay = true;
			Click2Sound.Play();
			StartCoroutine("LoadScene", TapToPlaySceneName);
		}
	}
	
	IEnumerator LoadScene(string sceneName){
		
		float waitTime = gameObject.GetComponent<Fading>().BeginFade(1);
		
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(sceneName);
	}
}
