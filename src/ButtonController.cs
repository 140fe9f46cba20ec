/*
 * NextScene and NextHome play the click sound, wait 0.7 s, then load their configured scene;
 * RateMe opens the store link held in StaticWord.
 */
using UnityEngine;
using System.Collections;

public class ButtonController : MonoBehaviour {
	public string nextScene;
	public string homeScene;
	public AudioSource clickSound;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void NextScene(){
		StartCoroutine(LoadScene(nextScene));
	}
	
	public void NextHome(){
		StartCoroutine(LoadScene(homeScene));
	}
	
	public void RateMe(){
		Application.OpenURL(StaticWord.androidMarket);
	}
	IEnumerator LoadScene(string sceneName){
		clickSound.Play();
		yield return new WaitForSeconds(0.7f);
		Application.LoadLevel(sceneName);
	}
}
