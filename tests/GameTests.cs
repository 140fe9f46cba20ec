using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	StringWriter screen = new StringWriter();
	
	public GameTests () {
		foreach(GameObject g in Engine.objects.ToList()){
			// Destroy only takes effect at the end of a frame, so hiding first keeps old objects
			// out of Start, Update, physics and Find until then.
			g.SetActive(false);
			UnityEngine.Object.Destroy(g);
		}
		Console.SetOut(screen);
		// Best scores and unlocks start at 0 in each test, and the default prefs file is left
		// alone.
		PlayerPrefs.path = Path.GetTempFileName();
		MainMenu_GameController.isNotFirst = false;
		MuteButton.isMute = false;
		AudioListener.pause = false;
		Input.acceleration = Vector3.zero;
		Engine.quit = false;
		Engine.fixedSteps = 1;
		Scenes.Register();
	}
	
	int Count (string line) {
		return screen.ToString().Split('\n').Count(l => l == line);
	}
	
	void Load (string scene) {
		Application.LoadLevel(scene);
		Engine.Frame();
	}
	
	void Wait (float seconds) {
		for(int i = 0; i < seconds / Time.deltaTime; i++){
			Engine.Frame();
		}
	}
	
	void Press (KeyCode key) {
		Input.key = key;
		Engine.Frame();
	}
	
	static GameObject Find (string name) {
		return GameObject.Find(name);
	}
	
	[Fact]
	public void MenuSignsInOnceAndAsksBeforeQuitting () {
		Load("MainMenu");
		// Loading the menu twice must still sign in only once.
		Load("MainMenu");
		Wait(0.1f);
		Assert.Equal(1, Count("signed in"));
		Press(KeyCode.Escape);
		Assert.NotNull(Find("QuitGameUI"));
		Scenes.buttons["no"]();
		Assert.Null(Find("QuitGameUI"));
		// After "no", one back press must not quit, but the next one must.
		Press(KeyCode.Escape);
		Assert.False(Engine.quit);
		Press(KeyCode.Escape);
		Assert.True(Engine.quit);
		Assert.DoesNotContain("no receiver", screen.ToString());
	}
	
	[Fact]
	public void PlayFadesOutThenLoadsGamePlayOnce () {
		Load("MainMenu");
		Image fade = Find("Fade").GetComponent<Image>();
		Scenes.buttons["play"]();
		// A double click must give one click sound and one load.
		Scenes.buttons["play"]();
		Wait(0.7f);
		// Fading moves alpha by 0.02 / 0.8 = 0.025 a frame, so 0.7 s of fade-out from the click
		// gives about 0.875, while the load must wait out the full 0.8 s.
		Assert.True(fade.color.a > 0.8f);
		Assert.Equal(0, Count("scene GamePlay"));
		Wait(0.2f);
		Assert.Equal(1, Count("sound Click2Sound"));
		Assert.Equal(1, Count("scene GamePlay"));
	}
	
	[Fact]
	public void LeaderboardShowsAfterSignInAndBothRateButtonsOpenTheStore () {
		Load("MainMenu");
		Scenes.buttons["leaderboard"]();
		// The leaderboard button plays its sound and signs in before it shows the board.
		Assert.Contains("sound Click1Sound\nsigned in\nleaderboard shown", screen.ToString());
		Scenes.buttons["rate"]();
		// Rate is registered by both the menu and Round, and each must open the store page.
		Load("GamePlay");
		Scenes.buttons["rate"]();
		Assert.Equal(2, Count("url " + StaticWord.androidMarket));
	}
	
	[Fact]
	public void MenuMusicOutlastsRefreshButNotGamePlay () {
		Load("MainMenu");
		Wait(0.1f);
		GameObject music = Find("BGSoundPlay");
		// Refresh reloads the menu after about 0.8 s; the music object survives it and plays only
		// once, no BGSound is left, and loading GamePlay drops the music.
		Scenes.buttons["refresh"]();
		Wait(0.7f);
		Assert.Equal(1, Count("scene MainMenu"));
		Wait(0.2f);
		Assert.Equal(2, Count("scene MainMenu"));
		Assert.Same(music, Find("BGSoundPlay"));
		Assert.Null(Find("BGSound"));
		Assert.Equal(1, Count("sound BGSoundPlay"));
		Load("GamePlay");
		Assert.Null(Find("BGSoundPlay"));
	}
	
	[Fact]
	public void MuteIsCarriedToTheNextScenes () {
		Load("MainMenu");
		Scenes.buttons["mute"]();
		// While muted, even a click plays no sound, and the pause and the sprite carry over
		// through GamePlay and back.
		Scenes.buttons["rate"]();
		Assert.Equal(0, Count("sound Click1Sound"));
		Load("GamePlay");
		Wait(0.1f);
		Assert.True(AudioListener.pause);
		Load("MainMenu");
		Wait(0.1f);
		Button button = Find("Mute").GetComponent<Button>();
		Assert.Same(button.GetComponent<MuteButton>().mute, button.image.sprite);
		Scenes.buttons["mute"]();
		Assert.False(AudioListener.pause);
		Assert.Same(button.GetComponent<MuteButton>().notMute, button.image.sprite);
	}
	
	[Fact]
	public void ReplayAndHomeLoadAfterTheClickSound () {
		Load("GamePlay");
		Scenes.buttons["replay"]();
		// Replay must wait for the click sound: no load after 0.6 s, one by 0.8 s.
		Wait(0.6f);
		Assert.Equal(1, Count("scene GamePlay"));
		Wait(0.2f);
		Assert.Equal(2, Count("scene GamePlay"));
		Scenes.buttons["home"]();
		Wait(0.8f);
		Assert.Equal(2, Count("sound ClickSound"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
	
	[Fact]
	public void BackKeyInARoundIsReadOnceAFrame () {
		Load("GamePlay");
		// With zero and then two FixedUpdate calls a frame, one press must open the panel without
		// toggling it twice or quitting.
		Engine.fixedSteps = 0;
		Press(KeyCode.Escape);
		Assert.NotNull(Find("QuitGameUI"));
		Scenes.buttons["no"]();
		Engine.fixedSteps = 2;
		Press(KeyCode.Escape);
		Assert.False(Engine.quit);
		Assert.NotNull(Find("QuitGameUI"));
	}
	
	[Fact]
	public void DogCatchesThenMissesAndTheBestScoreIsKept () {
		// Signing in first lets the score reach the leaderboard line.
		MyGooglePlayServiceUtil.LogInGooglePlay();
		Load("GamePlay");
		Wait(0.1f);
		GameObject dog = Find("Dog");
		// Puts the first cat 3 units along -z from the dog's start, so the tapped run catches it
		// for a point.
		Find("Cat(Clone)").transform.position = new Vector3(0, 0, -3);
		for(int i = 0; i < 25; i++){
			Input.touchCount = 1;
			Engine.Frame();
		}
		Assert.Equal(1, Count("sound Dog_RunSound"));
		Assert.Null(Find("TapToPlay"));
		Assert.Equal(1, Count("text Score_Show: 1"));
		Assert.Equal(1, Count("sound Cat_CatchSound"));
		Wait(2);
		Assert.Equal(dog.transform.position.z, Find("Terrain").transform.position.z, 1);
		Assert.Equal(dog.transform.position.z + 8, Find("Main Camera").transform.position.z, 1);
		Assert.NotNull(Find("Cat(Clone)"));
		// With the next cat gone, the run must end at the fence.
		UnityEngine.Object.Destroy(Find("Cat(Clone)"));
		Input.touchCount = 1;
		Wait(3);
		Assert.Equal(1, Count("sound Hit_WoodSound"));
		Assert.NotNull(Find("GameOver_UI"));
		Assert.Equal(1, Count("text GameOver_Score_Show: SCORE : 1"));
		Assert.Equal(1, Count("text GameOver_BestScore_Show: BEST SCORE : 1"));
		Assert.Equal(1, Count("leaderboard YOUR_LEADERBOARD_ID: 1"));
		// A second round scoring 0 must keep the stored best of 1.
		Load("GamePlay");
		Wait(0.1f);
		UnityEngine.Object.Destroy(Find("Cat(Clone)"));
		Input.touchCount = 1;
		Wait(3);
		Assert.Equal(1, Count("text GameOver_Score_Show: SCORE : 0"));
		Assert.Equal(2, Count("text GameOver_BestScore_Show: BEST SCORE : 1"));
	}
	
	[Fact]
	public void EmptyTimerEndsTheRound () {
		Load("GamePlay");
		Wait(0.1f);
		Find("Cat(Clone)").transform.position = new Vector3(0, 0, -3);
		Input.touchCount = 1;
		// The game-over panel must appear between 39 and 41 s after the tap.
		Wait(39);
		Assert.Null(Find("GameOver_UI"));
		Wait(2);
		Assert.NotNull(Find("GameOver_UI"));
		Assert.Equal(1, Count("sound Dog_FailSound"));
	}
	
	[Fact]
	public void CatsPaceAcrossTheLaneAndMeow () {
		Load("GamePlay");
		Wait(6);
		Transform cat = Find("Cat(Clone)").transform;
		float min = 9, max = -9;
		// 300 frames are 6 s of pacing; the swing must reach 1.4 to 3.1 on each side, even within
		// 0.1.
		for(int i = 0; i < 300; i++){
			Engine.Frame();
			min = Math.Min(min, cat.position.x);
			max = Math.Max(max, cat.position.x);
		}
		Assert.InRange(max, 1.4f, 3.1f);
		Assert.InRange(-min, max - 0.1f, max + 0.1f);
		Assert.Contains("sound Meow", screen.ToString());
	}
	
	[Fact]
	public void BallSteersFallsCollectsAndDiesAtTheTop () {
		Load("MetalBall");
		// Frames run until the ball first lands on a platform.
		while(Count("sound HitSound") == 0){
			Engine.Frame();
		}
		GameObject effect = Find("Hit_Effect(Clone)");
		Transform ball = Find("Ball").transform;
		// The hole to aim for is at the x of the highest BallItem below the ball.
		float gap = Engine.objects.Where(g => g.name == "BallItem" && g.activeInHierarchy && g.transform.position.y < ball.position.y).OrderBy(g => -g.transform.position.y).First().transform.position.x;
		float y = ball.position.y, generator = Find("ObstacleGenerator").transform.position.y;
		int items = Count("sound GetBallSound");
		while(ball.position.y > y - 1){
			// Tilts 0.1 toward the hole each frame until the ball has dropped one unit.
			Input.acceleration = new Vector3(Math.Sign(gap - ball.position.x) * 0.1f, 0, 0);
			Engine.Frame();
		}
		Input.acceleration = Vector3.zero;
		Wait(2);
		Assert.Equal(0, ball.GetComponent<Rigidbody>().velocity.y);
		Assert.DoesNotContain(effect, Engine.objects);
		Assert.True(Count("sound GetBallSound") > items);
		Assert.True(Find("ObstacleGenerator").transform.position.y < generator);
		while(Find("Ball")){
			Engine.Frame();
		}
		Assert.NotNull(Find("GameOver_UI"));
		Wait(10);
		Assert.DoesNotContain(Engine.objects, g => g.name == "Obstacle(Clone)" && g.transform.position.y > Find("Remover").transform.position.y);
	}
	
	[Theory]
	[InlineData(1.5f, 1.6f)]
	[InlineData(2.5f, 2.55f)]
	[InlineData(3.5f, 3.51f)]
	[InlineData(3.995f, 4f)]
	public void CameraSpeedsUpInShrinkingStepsAndStops (float speed, float next) {
		Load("MetalBall");
		GameObject camera = Find("Main Camera");
		MyCameraMove move = camera.GetComponent<MyCameraMove>();
		move.speed = speed;
		camera.SendMessage("SpeedUp");
		Assert.Equal(next, move.speed, 4);
		camera.SendMessage("SetStop");
		float y = camera.transform.position.y;
		Wait(0.5f);
		Assert.Equal(y, camera.transform.position.y);
	}
	
	[Fact]
	public void ThemeFadesToEachLevelColourAndWrapsAround () {
		Load("MetalBall");
		Wait(0.1f);
		GamePlay_ThemeController theme = Find("GameController").GetComponent<GamePlay_ThemeController>();
		// The base colour starts at level 0, two level-ups reach level 2, and a third wraps back
		// to 0.
		Assert.Equal(theme.Block_Lv[0].color, theme.Block_Base.color);
		theme.SendMessage("BlockLevelUp");
		theme.SendMessage("BlockLevelUp");
		Wait(6);
		Assert.Equal(theme.Block_Lv[2].color, theme.Block_Base.color);
		theme.SendMessage("BlockLevelUp");
		Wait(6);
		Assert.Equal(theme.Block_Lv[0].color, theme.Block_Base.color);
	}
	
	[Fact]
	public void SetAllBallClearsTheObstaclesItems () {
		Load("MetalBall");
		Wait(0.1f);
		GameObject obstacle = Engine.objects.Last(g => g.name == "Obstacle(Clone)");
		// The children are Platform, Platform and AllBallLevel, so the last one holds the items.
		Transform balls = obstacle.transform.Cast<Transform>().Last();
		Assert.NotEmpty(balls);
		obstacle.SendMessage("SetAllBall", 1);
		Engine.Frame();
		Assert.Empty(balls);
	}
	
	[Fact]
	public void AchievementsNeedSignInExactScoresAndCountEleventhMonster () {
		// isLoggedIn is static and private, so reflection resets it to test the signed-out case.
		typeof(MyGooglePlayServiceUtil).GetField("isLoggedIn", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		MyGooglePlayServiceUtil.CheckAchievementOnPlay(50);
		MyGooglePlayServiceUtil.LogInGooglePlay();
		MyGooglePlayServiceUtil.CheckAchievementOnPlay(51);
		Assert.DoesNotContain("achievement", screen.ToString());
		MyGooglePlayServiceUtil.CheckAchievementOnPlay(50);
		Assert.Equal(1, Count("achievement YOUR_ACHIEVEMENT_GET_50_POINTS_ID: 100"));
		// Setting Monster2 to Monster12 must unlock the 5-character achievement but not the
		// 11-character one, which needs Monster1 too.
		for(int i = 2; i <= 12; i++){
			PlayerPrefs.SetInt("Monster" + i, 1);
		}
		MyGooglePlayServiceUtil.CheckAchievementUnlockCharacter();
		Assert.Equal(1, Count("achievement YOUR_ACHIEVEMENT_5_CHARACTERS_ID: 100"));
		Assert.Equal(0, Count("achievement YOUR_ACHIEVEMENT_11_CHARACTERS_ID: 100"));
		PlayerPrefs.SetInt("Monster1", 1);
		MyGooglePlayServiceUtil.CheckAchievementUnlockCharacter();
		Assert.Equal(1, Count("achievement YOUR_ACHIEVEMENT_11_CHARACTERS_ID: 100"));
		MyGooglePlayServiceUtil.ShowAchievements();
		Assert.Contains("achievements shown", screen.ToString());
	}
}
