public class StaticWord {
	// Scenes in which the menu music keeps playing.
	public static string[] mainMenu = { "MainMenu" };
	public static string androidMarket = "market://details?id=com.example.game";
}
