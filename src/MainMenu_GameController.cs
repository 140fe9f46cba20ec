/*
 * Signs in to Google Play once per app run and handles the Escape quit prompt: the first press
 * shows it, the second quits, and CancelQuitGame hides it again.
 */
using UnityEngine;

public class MainMenu_GameController : MonoBehaviour {
	public GameObject QuitGameUI;
	bool isQuitGame;
	/// <summary>
	/// Static, so it survives menu reloads and sign-in is not repeated.
	/// </summary>
	public static bool isNotFirst;
	
	void Start(){
		if(!isNotFirst){
			MyGooglePlayServiceUtil.LogInGooglePlay();
			isNotFirst = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		CheckQuitGame();
	}
	void CheckQuitGame(){
		if(Input.GetKeyDown(KeyCode.Escape) && isQuitGame){
			Application.Quit();
		}
		if(Input.GetKeyDown(KeyCode.Escape) && !isQuitGame){
			isQuitGame = true;
			QuitGameUI.SetActive(true);
			QuitGameUI.SendMessage("RunAnimationStart");
		}
	}
	
	public void CancelQuitGame(){
		isQuitGame = false;
		QuitGameUI.SetActive(false);
	}
}
