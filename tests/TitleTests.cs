using UnityEngine;
using Xunit;

public class TitleTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this resets the shared static Input and
    /// Application state before every test.
    /// </summary>
    public TitleTests()
    {
        Input.joystickNames = new string[0];
        Input.axes.Clear();
        Input.keysHeld.Clear();
        Application.loadedLevelName = null;
        Application.quitRequested = false;
    }

    /// <summary>
    /// Visibility is judged by the object's own activeSelf flag, not by whether its parents are
    /// active.
    /// </summary>
    static bool Shown(Transform part)
    {
        return part.gameObject.activeSelf;
    }

    [Fact]
    public void StartOnATabletShowsTheBestScoreOnlyWhenSignedIn()
    {
        AGSWhispersyncClient.GetGameData().GetHighestNumber("myHighNumber").Set(321);
        TitleScreen title = Program.StartTitle("Tablet", true);
        Assert.True(Shown(title.tabletBackground) && Shown(title.transformPlayButton));
        Assert.False(Shown(title.fireTVBackground) || Shown(title.playButtonHighlight) || Shown(title.leaderboardButtonHighlight));
        Assert.False(Shown(title.transformLoadingText) || Shown(title.transformRateButton) || Shown(title.transformMoreAppsButton));
        Assert.True(Shown(title.transformHighScoresButton) && Shown(title.transformBestScoreText));
        Assert.Equal("Best Score: 321", title.nguiBestScore.text);

        // Reloaded while the service is already ready, the scene gets no ready event.
        title = Program.StartTitle("Tablet", true);
        Assert.True(Shown(title.transformHighScoresButton) && Shown(title.transformBestScoreText));

        // The log is captured because the not-ready case is reported only as console text.
        string log = Log.Of(() => title = Program.StartTitle("Tablet", false));
        Assert.Contains("Service is NOT ready", log);
        Assert.False(Shown(title.transformHighScoresButton) || Shown(title.transformBestScoreText));
    }

    [Fact]
    public void StartOnFireTVOrWithAJoystickHighlightsPlay()
    {
        TitleScreen title = Program.StartTitle("Amazon AFTB", false);
        Assert.True(Shown(title.playButtonHighlight) && Shown(title.fireTVBackground));
        Assert.False(Shown(title.tabletBackground));

        // A joystick name gives a tablet the Play highlight while it keeps the tablet background.
        Input.joystickNames = new[] { "Gamepad" };
        title = Program.StartTitle("Tablet", false);
        Assert.True(Shown(title.playButtonHighlight) && Shown(title.tabletBackground));
    }

    [Fact]
    public void ArrowsAndStickCrossingsMoveTheHighlight()
    {
        TitleScreen title = Program.StartTitle("Tablet", true);
        Program.Press(title, KeyCode.DownArrow);
        Assert.True(Shown(title.leaderboardButtonHighlight) && !Shown(title.playButtonHighlight));
        Program.Press(title, KeyCode.UpArrow);
        Assert.True(Shown(title.playButtonHighlight) && !Shown(title.leaderboardButtonHighlight));

        // Held over two frames, the stick moves the highlight once; a second crossing moves it back.
        Input.axes["Vertical"] = -0.8f;
        title.gameObject.SendMessage("Update");
        title.gameObject.SendMessage("Update");
        Assert.True(Shown(title.leaderboardButtonHighlight));
        // The stick is returned to rest before crossing upward, so the next Update sees a new
        // crossing.
        Input.axes["Vertical"] = 0f;
        title.gameObject.SendMessage("Update");
        Input.axes["Vertical"] = 0.8f;
        title.gameObject.SendMessage("Update");
        Assert.True(Shown(title.playButtonHighlight) && !Shown(title.leaderboardButtonHighlight));

        // Started on Fire TV with the service not ready, Down leaves Play highlighted.
        title = Program.StartTitle("Amazon AFTB", false);
        Program.Press(title, KeyCode.DownArrow);
        Assert.True(Shown(title.playButtonHighlight) && !Shown(title.leaderboardButtonHighlight));
    }

    [Fact]
    public void JoystickButtonPressesTheHighlightedButton()
    {
        TitleScreen title = Program.StartTitle("Tablet", true);
        // overlaysShown is static and can carry counts from earlier tests, so the checks compare
        // against the value read here.
        int overlays = AGSLeaderboardsClient.overlaysShown;
        Program.Press(title, KeyCode.DownArrow);
        // With the leaderboard button highlighted, the press shows one overlay and plays one
        // sound, and no level loads.
        Program.Press(title, KeyCode.JoystickButton0);
        Assert.Equal(overlays + 1, AGSLeaderboardsClient.overlaysShown);
        Assert.Single(title.audio.playedClips);
        Assert.Null(Application.loadedLevelName);

        Program.Press(title, KeyCode.UpArrow);
        // Pressing Play adds a second sound, hides the play and high-score buttons, shows the
        // loading text and loads "Prototype".
        Program.Press(title, KeyCode.JoystickButton0);
        Assert.Equal(new[] { title.buttonSound, title.buttonSound }, title.audio.playedClips);
        Assert.False(Shown(title.transformPlayButton) || Shown(title.transformHighScoresButton));
        Assert.True(Shown(title.transformLoadingText));
        Assert.Equal("Prototype", Application.loadedLevelName);

        // When the service is not ready, the Game Center handler still plays its sound on the new
        // screen's audio but shows no overlay.
        title = Program.StartTitle("Tablet", false);
        title.OnGameCenterButton();
        Assert.Single(title.audio.playedClips);
        Assert.Equal(overlays + 1, AGSLeaderboardsClient.overlaysShown);
    }

    [Fact]
    public void RateButtonSoundsAndEscapeHeldQuits()
    {
        TitleScreen title = Program.StartTitle("Tablet", false);
        title.gameObject.SendMessage("OnRateButton");
        Assert.Equal(new[] { title.buttonSound }, title.audio.playedClips);

        // Update with no keys held must not quit, and it quits only once Escape is in keysHeld.
        title.gameObject.SendMessage("Update");
        Assert.False(Application.quitRequested);
        Input.keysHeld.Add(KeyCode.Escape);
        title.gameObject.SendMessage("Update");
        Assert.True(Application.quitRequested);
    }
}
