/*
 * Keeps one background music object playing across scene loads. The first instance renames itself
 * BGSoundPlay, persists and plays, and later copies destroy themselves. After each load it stays
 * only if the scene name contains a listed entry, and then it removes that scene's own BGSound.
 */
using UnityEngine;

public class BGSoundController : MonoBehaviour {
	public string staticWord;
	string[] dontDestroyInScene;
	// Use this for initialization
	void Start () {
		if(!GameObject.Find("BGSoundPlay")){
			gameObject.name = "BGSoundPlay";
		}else{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		gameObject.GetComponent<AudioSource>().Play();
	}
	
	void OnLevelWasLoaded(){
		
		if(gameObject.name != "BGSoundPlay"){
			return;
		}
		bool check = false;
		
		
		if(staticWord == "MainMenu"){
			dontDestroyInScene = StaticWord.mainMenu;
		}
		
		
		
		for(int i=0; i<dontDestroyInScene.Length; i++){
			if(Application.loadedLevelName.Contains(dontDestroyInScene[i])){
				check = true;
			}
		}
		
		
		if(!check){
			// Destroy takes effect at frame end, so renaming first stops a Find for BGSoundPlay
			// from matching it meanwhile.
			gameObject.name = "BGSoundDestroy";
			Destroy(gameObject);
		}else{
			if(GameObject.Find("BGSound")){
				Destroy(GameObject.Find("BGSound").gameObject);
			}
		}
	}
	
}
