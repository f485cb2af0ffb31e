/// <summary>
/// The screens in the order of SceneTransitionManager.TUTORIAL, MAIN_MENU and GAME_PLAY.
/// </summary>
public enum Scene {
	Tutorial,
	MainMenu,
	GamePlay
}
