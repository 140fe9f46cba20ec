/*
 * Runs one round's UI and timer. Other objects send it ActiveHeart, DisableHeart, CheckScore and
 * GameOver. It drains the heart gauge each physics step and sends FailTimeOut to the player when
 * the gauge empties. GameOver stops scoring, saves the best score and shows the result panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlay_GameController : MonoBehaviour {
	public GameObject Playing;
	public GameObject GameOver_UI;
	public GameObject QuitGameUI;
	public GameObject Heart;
	
	public Text GameOver_BestScore_Show;
	public Text GameOver_Score_Show;
	public Text Score_Show;
	
	public GameObject player;
	public AudioSource DeadSound;
	/// <summary>
	/// Static, so it keeps counting across scene reloads, adding one per Start of this controller.
	/// </summary>
	public static int count = 0;
	int Score;
	
	float nowHeartFill;
	bool isHeartActive;
	bool isGameOver = false;
	bool isQuitGame;
	// Use this for initialization
	void Start () {
		count ++;
		SetInitial();
	}
	
	// Key presses are read once per frame; a physics step may run zero or several times in one.
	void Update () {
		CheckQuitGame();
	}
	void FixedUpdate () {
		FillHeart();
	}
	void SetInitial(){
		nowHeartFill = 100;
		
		Playing.SetActive(true);
		Playing.SendMessage ("RunAnimationStart");
		
		GameOver_UI.SetActive(false);
		QuitGameUI.SetActive(false);
	}
	/// <summary>
	/// Quit is checked before the prompt, so the first Escape only opens the prompt; in the other
	/// order one press would do both.
	/// </summary>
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
	void FillHeart(){
		if(isHeartActive && !isGameOver){
			// From 100 at 0.05 per step the gauge empties after 2000 steps, which is 40 s at a
			// 0.02 s fixed step; FailTimeOut repeats each step until isGameOver is set.
			nowHeartFill -= 0.05f;
			Heart.GetComponent<Image>().fillAmount = nowHeartFill / 100;
			if(nowHeartFill <= 0){
				player.SendMessage("FailTimeOut");
			}
		}
	}
	void ActiveHeart(){
		nowHeartFill = 100;
		isHeartActive = true;
	}
	void DisableHeart(){
		isHeartActive = false;
	}
	
	public void CancelQuitGame(){
		isQuitGame = false;
		QuitGameUI.SetActive(false);
	}
	
	void CheckScore(){
		if(isGameOver){
			return;
		}
		Score ++;
		Score_Show.text = "" + Score;
	}
	
	void GameOver(){
		Playing.SetActive(false);
		isGameOver = true;
		
		// Saving first lets the best-score line below show a score that was just beaten.
		SetAllStatus();
		
		GameOver_UI.SetActive(true);
		GameOver_UI.SendMessage("RunAnimationStart");
		GameOver_BestScore_Show.text = "BEST SCORE : " + PlayerPrefs.GetInt("BestScore");
		GameOver_Score_Show.text = "SCORE : " + Score;
		
	}
	void SetAllStatus(){
		if(Score > PlayerPrefs.GetInt("BestScore")){
			PlayerPrefs.SetInt("BestScore", Score);
		}
		
		MyGooglePlayServiceUtil.CheckAllAchievementAndLeaderBoard();
	}
}
