/*
 * Static wrappers around Unity's Social API with the Google Play Games platform. Sign-in records
 * its result in isLoggedIn, and score, achievement and leaderboard reports are skipped while it is
 * false. An achievement is unlocked by reporting 100 percent progress, and every report ignores
 * its result callback. The show methods sign in again on each call and open their UI only on
 * success.
 */
using UnityEngine;

public class MyGooglePlayServiceUtil : MonoBehaviour {
	
	// id leaderboard and achievement
	static string leaderBoard = "YOUR_LEADERBOARD_ID";
	static string Get50Points = "YOUR_ACHIEVEMENT_GET_50_POINTS_ID";
	static string Get100Points = "YOUR_ACHIEVEMENT_GET_100_POINTS_ID";
	static string Get200Points = "YOUR_ACHIEVEMENT_GET_200_POINTS_ID";
	static string Get300Points = "YOUR_ACHIEVEMENT_GET_300_POINTS_ID";
	static string Get500Points = "YOUR_ACHIEVEMENT_GET_500_POINTS_ID";
	static string Get1000Points = "YOUR_ACHIEVEMENT_GET_1000_POINTS_ID";
	static string Play10Games = "YOUR_ACHIEVEMENT_PLAY_10_GAMES_ID";
	static string Play50Games = "YOUR_ACHIEVEMENT_PLAY_50_GAMES_ID";
	static string Play100Games = "YOUR_ACHIEVEMENT_PLAY_100_GAMES_ID";
	static string Play500Games = "YOUR_ACHIEVEMENT_PLAY_500_GAMES_ID";
	static string GetFirstCharacter = "YOUR_ACHIEVEMENT_FIRST_CHARACTER_ID";
	static string Get5Characters = "YOUR_ACHIEVEMENT_5_CHARACTERS_ID";
	static string Get11Characters = "YOUR_ACHIEVEMENT_11_CHARACTERS_ID";
	
	
	//--------------------------------------//
	static bool isLoggedIn = false;
	
	public static void LogInGooglePlay(){
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		// Authenticate reports through the callback, which may run after this method returns, so
		// calls made right after it still see the old isLoggedIn.
		Social.localUser.Authenticate((bool success) => {
			if(success){
				isLoggedIn = true;
			}else{
				isLoggedIn = false;
			}
		});
	}
	
	public static void CheckAchievementOnPlay(int score){
		// check achievement
		if(isLoggedIn){
			// Only exact matches count, so each goal is reported only for that very score, for
			// example 50 but not 51.
			if(score == 50){
				Social.ReportProgress(Get50Points, 100, (bool successScore) => {});
			}
			if(score == 100){
				Social.ReportProgress(Get100Points, 100, (bool successScore) => {});
			}
			if(score == 200){
				Social.ReportProgress(Get200Points, 100, (bool successScore) => {});
			}
			if(score == 300){
				Social.ReportProgress(Get300Points, 100, (bool successScore) => {});
			}
			if(score == 500){
				Social.ReportProgress(Get500Points, 100, (bool successScore) => {});
			}
			if(score == 1000){
				Social.ReportProgress(Get1000Points, 100, (bool successScore) => {});
			}
		}
	}
	
	public static void CheckAchievementUnlockCharacter(){
		// xu ly thanh tuu monster
		if(isLoggedIn){
			int amountMonster = 12;	// tong so monster
			int countUnlock = 0;	// so mon unlock
			
			// Counting from 1 up to below 12 reads Monster1 to Monster11, so countUnlock tops out
			// at 11, the last threshold.
			for(int i=1; i<amountMonster; i++){
				if(PlayerPrefs.GetInt("Monster" + i) == 1){
					countUnlock ++;
				}
			}
			// The thresholds are checked separately, so 5 unlocks report both the first-character
			// and the five-character achievements.
			if(countUnlock >= 1){
				Social.ReportProgress(GetFirstCharacter, 100, (bool successScore) => {});
			}
			if(countUnlock >= 5){
				Social.ReportProgress(Get5Characters, 100, (bool successScore) => {});
			}
			if(countUnlock >= 11){
				Social.ReportProgress(Get11Characters, 100, (bool successScore) => {});
			}
		}
	}
	
	
	
	
	
	
	public static void CheckAllAchievementAndLeaderBoard(){
		// check tong diem
		if(isLoggedIn){
			// Sends the stored best score, not this round's score, so SetAllStatus saves it before
			// calling here.
			Social.ReportScore(PlayerPrefs.GetInt("BestScore"), leaderBoard, (bool success) => {});
		}
		
	}
	
	
	
	
	
	//--------------------------------
	public static void ShowAchievements(){
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		Social.localUser.Authenticate((bool success) => {
			if(success){
				isLoggedIn = true;
				Social.ShowAchievementsUI();
			}else{
				isLoggedIn = false;
			}
		});
	}
	
	public static void ShowLeaderboard(){
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		Social.localUser.Authenticate((bool success) => {
			if(success){
				isLoggedIn = true;
				Social.ShowLeaderboardUI();
			}else{
				isLoggedIn = false;
			}
		});
	}
}
