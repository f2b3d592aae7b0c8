/// <summary>
/// Four game states; Player_Manager starts in Pause, and the HUD switches to Play.
/// </summary>
public enum GameState { Play, Pause, GameOver, Cutscene }
