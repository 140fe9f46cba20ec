// Does the engine host's part on the stand-in: builds each scene in code from the game's scripts,
// with blank art, and plays the commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from plain GameObjects and the game's scripts, setting the fields an editor
/// would, and records each button's handler for the click command and the tests.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Holds only the current scene's buttons, since Register's wrapper clears it before every
	/// build.
	/// </summary>
	public static Dictionary<string, Action> buttons = new Dictionary<string, Action>();
	
	public static void Register () {
		Action[] scenes = { MainMenu, GamePlay, MetalBall };
		foreach(Action build in scenes){
			// Keyed by the builder's method name, so LoadLevel("GamePlay") finds GamePlay; foreach
			// gives each lambda its own build.
			Engine.scenes[build.Method.Name] = () => { buttons.Clear(); build(); };
		}
	}
	
	/// <summary>
	/// The parent is set before the position, so x, y, z are world values: under a camera at (0, 0,
	/// -10), a child put at (0, 6, 0) stores local (0, 6, 10) and then moves with the camera.
	/// </summary>
	static GameObject New (string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent == null ? null : parent.transform;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}
	
	static AudioSource Sound (string name, GameObject parent = null) {
		return New(name, 0, 0, 0, parent).AddComponent<AudioSource>();
	}
	
	/// <summary>
	/// The trigger flag picks overlap messages alone over solid push-back; the tag is what scripts
	/// check against.
	/// </summary>
	static GameObject Box (GameObject g, float width, float height, bool trigger, string tag = "Untagged") {
		Collider box = g.AddComponent<Collider>();
		box.size = new Vector3(width, height, 1);
		box.isTrigger = trigger;
		g.tag = tag;
		return g;
	}
	
	/// <summary>
	/// PanelAnimation reads the Animator from its own object, so the two are added together.
	/// </summary>
	static GameObject Panel (string name) {
		GameObject panel = New(name);
		panel.AddComponent<Animator>();
		panel.AddComponent<PanelAnimation>();
		return panel;
	}
	
	static GameObject Prefabs () {
		GameObject prefabs = New("Prefabs");
		// Children of this hidden holder are skipped by updates, physics and Find yet can still be
		// copied; a copy from Instantiate has no parent and so is active.
		prefabs.SetActive(false);
		return prefabs;
	}
	
	static void MainMenu () {
		GameObject music = New("BGSound");
		music.AddComponent<AudioSource>();
		music.AddComponent<BGSoundController>().staticWord = "MainMenu";
		MainMenu_GameController game = New("GameController").AddComponent<MainMenu_GameController>();
		game.QuitGameUI = Panel("QuitGameUI");
		game.QuitGameUI.SetActive(false);
		GameObject ui = New("ButtonController");
		MainMenu_ButtonController menu = ui.AddComponent<MainMenu_ButtonController>();
		menu.Click1Sound = Sound("Click1Sound");
		menu.Click2Sound = Sound("Click2Sound");
		menu.TapToPlaySceneName = "GamePlay";
		ui.AddComponent<Fading>().fadeImage = New("Fade").AddComponent<Image>();
		GameObject mute = New("Mute");
		mute.AddComponent<Button>();
		mute.AddComponent<Image>();
		MuteButton muteButton = mute.AddComponent<MuteButton>();
		// Two separate blank sprites, so the one shown can be told apart by reference.
		muteButton.mute = new Sprite();
		muteButton.notMute = new Sprite();
		New("PlayIcon").AddComponent<ButtonRotate>();
		buttons["play"] = menu.TapToPlay;
		buttons["leaderboard"] = menu.LeaderBoard;
		buttons["rate"] = menu.Rate;
		buttons["mute"] = muteButton.MuteToggle;
		buttons["no"] = game.CancelQuitGame;
		buttons["refresh"] = ui.AddComponent<TestNewAdmob>().Refresh;
	}
	
	/// <summary>
	/// Shared by both play scenes: the texts and heart are children of their panel, so hiding the
	/// panel hides them, and nextScene is the scene that replay reloads.
	/// </summary>
	static GamePlay_GameController Round (GameObject player, string nextScene) {
		GamePlay_GameController game = New("GameController").AddComponent<GamePlay_GameController>();
		game.Playing = Panel("Playing");
		game.GameOver_UI = Panel("GameOver_UI");
		game.QuitGameUI = Panel("QuitGameUI");
		game.Heart = New("Heart", 0, 0, 0, game.Playing);
		game.Heart.AddComponent<Image>();
		game.Score_Show = New("Score_Show", 0, 0, 0, game.Playing).AddComponent<Text>();
		game.GameOver_Score_Show = New("GameOver_Score_Show", 0, 0, 0, game.GameOver_UI).AddComponent<Text>();
		game.GameOver_BestScore_Show = New("GameOver_BestScore_Show", 0, 0, 0, game.GameOver_UI).AddComponent<Text>();
		game.player = player;
		game.DeadSound = Sound("DeadSound");
		ButtonController button = game.gameObject.AddComponent<ButtonController>();
		button.nextScene = nextScene;
		button.homeScene = "MainMenu";
		button.clickSound = Sound("ClickSound");
		buttons["replay"] = button.NextScene;
		buttons["home"] = button.NextHome;
		buttons["rate"] = button.RateMe;
		buttons["no"] = game.CancelQuitGame;
		return game;
	}
	
	/// <summary>
	/// A trigger without a Rigidbody: gravity leaves the dog alone, and its overlaps give
	/// OnTriggerEnter without push-back.
	/// </summary>
	static void GamePlay () {
		GameObject prefabs = Prefabs();
		GameObject dog = Box(New("Dog"), 1, 1, true);
		dog.AddComponent<Animator>();
		MyDogController control = dog.AddComponent<MyDogController>();
		control.Dog_RunSound = Sound("Dog_RunSound");
		control.Dog_FailSound = Sound("Dog_FailSound");
		control.Cat_CatchSound = Sound("Cat_CatchSound");
		control.Hit_WoodSound = Sound("Hit_WoodSound");
		control.Get_ScoreSound = Sound("Get_ScoreSound");
		control.Dog_Fail = New("Dog_Fail", 0, 0, 0, prefabs);
		control.Dog_Success = New("Dog_Success", 0, 0, 0, prefabs);
		control.TapToPlay = New("TapToPlay");
		control.GameController = Round(dog, "GamePlay").gameObject;
		New("MuteMusic").AddComponent<MuteMusic>();
		GameObject cat = Box(New("Cat", 0, 0, 0, prefabs), 1, 1, true, "Cat");
		cat.AddComponent<Animator>();
		MyCatController meows = cat.AddComponent<MyCatController>();
		// The meows are children of the cat, so each copy of the cat gets its own sounds in these
		// fields.
		meows.meow_1 = Sound("Meow1", cat);
		meows.meow_2 = Sound("Meow2", cat);
		meows.meow_3 = Sound("Meow3", cat);
		control.myTerrain = New("Terrain");
		MyTerrainMove terrain = control.myTerrain.AddComponent<MyTerrainMove>();
		terrain.cats = new[]{ cat };
		terrain.player = dog;
		terrain.GenatarorPosition = New("Generator", 0, 0, -20, control.myTerrain);
		// A solid box at z -30 on the terrain; paired with the trigger dog it still only triggers.
		Box(New("Fence", 0, 0, -30, control.myTerrain), 12, 2, false, "Block");
		GameObject camera = New("Main Camera", 0, 6, 8);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<MyCameraDogMove>().player = dog;
	}
	
	static void MetalBall () {
		GameObject prefabs = Prefabs();
		GameObject camera = New("Main Camera", 0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		MyCameraMove move = camera.AddComponent<MyCameraMove>();
		move.speed = 1;
		move.direction = new Vector3(0, -1, 0);
		// Dead and Remover move down with the camera, so a ball that stops falling is reached by
		// the Dead strip 6 above the camera's centre.
		Box(New("Dead", 0, 6, 0, camera), 20, 1, true, "Dead");
		Box(New("Remover", 0, 9, 0, camera), 20, 1, true).AddComponent<MyRemover>();
		GameObject ball = Box(New("Ball", 0, 3, 0), 1, 1, false);
		ball.AddComponent<Rigidbody>();
		MetalBallController control = ball.AddComponent<MetalBallController>();
		control.getBallSound = Sound("GetBallSound");
		control.hitSound = Sound("HitSound");
		control.hit_Effect = New("Hit_Effect", 0, 0, 0, prefabs);
		control.Dead_Effect = New("Dead_Effect", 0, 0, 0, prefabs);
		control.Score_Position = New("Score_Position", -4, 5, 0, camera);
		GamePlay_GameController game = Round(ball, "MetalBall");
		control.GameController = game.gameObject;
		GamePlay_ThemeController theme = game.gameObject.AddComponent<GamePlay_ThemeController>();
		theme.Block_Base = new Material();
		theme.Block_Lv = new[]{ new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1) }.Select(c => new Material{ color = c }).ToArray();
		MyObstacleGenerator generator = New("ObstacleGenerator").AddComponent<MyObstacleGenerator>();
		generator.player = ball;
		generator.Obstacles = new[]{ -3f, 0, 3 }.Select(gap => {
			GameObject obstacle = New("Obstacle", 0, 0, 0, prefabs);
			MyObstacleLevel level = obstacle.AddComponent<MyObstacleLevel>();
			// The two platforms span x from -5 to 5 but leave a 2-wide hole from gap - 1 to gap +
			// 1: for gap -3 the left one is centred at -4.5 and 1 wide (-5 to -4), the right one
			// at 1.5 and 7 wide (-2 to 5).
			Box(New("Platform", (gap - 6) / 2, 0, 0, obstacle), gap + 4, 0.5f, false, "Block");
			Box(New("Platform", (gap + 6) / 2, 0, 0, obstacle), 4 - gap, 0.5f, false, "Block");
			level.AllBallLevel = New("AllBallLevel", 0, 0, 0, obstacle);
			// The collectible sits in the hole under AllBallLevel, which is the obstacle's last
			// child.
			GameObject item = Box(New("BallItem", gap, 0, 0, level.AllBallLevel), 0.5f, 0.5f, true, "ItemLevel1");
			item.AddComponent<MyBallItem>();
			level.BallItems = new[]{ item };
			return obstacle;
		}).ToArray();
	}
}

public static class Program {
	/// <summary>
	/// Registers the builders, asks for the first scene, then runs one command per input line until
	/// input ends or the game quits.
	/// </summary>
	public static void Main (string[] args) {
		Scenes.Register();
		// LoadLevel only records the name; the next Frame call builds the scene at its end, and
		// the scene's scripts start in the frame after.
		Application.LoadLevel(args.Length > 0 ? args[0] : "MainMenu");
		Engine.Frame();
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null){
			string[] word = line.Trim().Split(' ');
			// A missing value is an empty string, on which the parses for wait, key and tilt
			// throw.
			string value = word.Length > 1 ? word[1] : "";
			if(word[0] == "wait"){
				// Seconds become whole 0.02 s frames: wait 1 runs 50, and wait 0.01 runs none,
				// since 0.5 rounds to the even 0.
				for(int i = (int)Math.Round(float.Parse(value) / Time.deltaTime); i > 0 && !Engine.quit; i--){
					Engine.Frame();
				}
			}else if(word[0] == "tap"){
				// Frame clears the touch and the key at its end, so each lasts one frame.
				Input.touchCount = 1;
				Engine.Frame();
			}else if(word[0] == "key"){
				Input.key = Enum.Parse<KeyCode>(value);
				Engine.Frame();
			}else if(word[0] == "tilt"){
				// Runs no frame; the tilt stays until changed and acts in the frames that later
				// commands run.
				Input.acceleration = new Vector3(float.Parse(value), 0, 0);
			}else if(word[0] == "click" && Scenes.buttons.ContainsKey(value)){
				// Runs between frames; a scene it requests is built at the end of the next frame.
				// Unknown names fall through to the help line.
				Scenes.buttons[value]();
			}else if(word[0] == "look"){
				foreach(GameObject g in Engine.objects.Where(g => g.activeInHierarchy)){
					Console.WriteLine(g.name + " " + g.transform.position);
				}
			}else{
				Console.WriteLine("commands: wait SECONDS, tap, key Escape, key G, tilt X, click " + string.Join("|", Scenes.buttons.Keys) + ", look");
			}
		}
	}
}
