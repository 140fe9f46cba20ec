/*
 * Refresh reloads the current scene once the wait time returned by Fading.BeginFade(1) has passed.
 */
using UnityEngine;
using System.Collections;

public class TestNewAdmob : MonoBehaviour {
	
	public void Refresh(){
		StartCoroutine("LoadScene", Application.loadedLevelName);
	}
	
	IEnumerator LoadScene(string sceneName){
		
		float waitTime = gameObject.GetComponent<Fading>().BeginFade(1);
		
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(sceneName);
	}
}
