/// <summary>
/// Names two menu buttons: a retry choice and a leaderboard choice.
/// </summary>
public enum MenuButtonGameOver {
    TryAgain,
    Leaderboard
}
