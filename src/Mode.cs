/// <summary>
/// Three session states: playing, game over, and a get-ready screen.
/// </summary>
public enum Mode {
    GameInPlay,
    GameOver,
	GetReadyScreen
}
