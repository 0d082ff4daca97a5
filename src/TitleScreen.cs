/*
 * Runs a title menu with Play and Leaderboard choices. Start picks a background by device model,
 * shows the Play highlight when a joystick is present, subscribes to the game service's ready
 * events and initialises the service. Once the service is ready, whether already at Start or
 * through the event, the leaderboard button and the best score appear. Each frame, Update reads
 * Escape, joystick button 0, the arrow keys and the vertical stick, and toggles the selection
 * between the two choices. Leaderboard can only be selected while its button is active. Play loads
 * the "Prototype" scene.
 */
using UnityEngine;

public enum MenuButtonTitle {
    Play,
    Leaderboard
}

public class TitleScreen : MonoBehaviour {
    public Transform tabletBackground, fireTVBackground;
    /// <summary>
    /// True when Input reports at least one joystick name at Start.
    /// </summary>
    bool hasController;
    /// <summary>
    /// Previous frame's stick value. It makes the selection change only when the stick crosses
    /// ±0.5, not on every frame the stick is held.
    /// </summary>
    float lastVertStickValue;
    public Transform playButtonHighlight;
    public Transform leaderboardButtonHighlight;
    /// <summary>
    /// Starts as Play, the enum's first value, because Start never assigns it.
    /// </summary>
    MenuButtonTitle currentButton;
    public AudioClip buttonSound;
    public UILabel nguiBestScore;
    int bestScore;
    public Transform transformLoadingText;
    public Transform transformPlayButton;
    public Transform transformHighScoresButton;
    public Transform transformRateButton;
    public Transform transformMoreAppsButton;
    public Transform transformBestScoreText;

    void Start()
    {
        // The highlights, best score and leaderboard button start hidden; the last two appear only
        // once the service is ready.
        playButtonHighlight.gameObject.SetActive(false);
        leaderboardButtonHighlight.gameObject.SetActive(false);
        transformBestScoreText.gameObject.SetActive(false);
        transformHighScoresButton.gameObject.SetActive(false);

        // One specific device model gets the TV background and an initial Play highlight; every
        // other model gets the tablet background.
        if(SystemInfo.deviceModel.Equals("Amazon AFTB"))
        {
			playButtonHighlight.gameObject.SetActive(true);
            fireTVBackground.gameObject.SetActive(true);
            tabletBackground.gameObject.SetActive(false);
        }
        else
        {
            fireTVBackground.gameObject.SetActive(false);
            tabletBackground.gameObject.SetActive(true);
        }

        hasController = false;
        string[] names = Input.GetJoystickNames();
        // A connected joystick shows the Play highlight, which matches currentButton's default of
        // Play.
        if(names.Length > 0)
        {
            hasController = true;
            playButtonHighlight.gameObject.SetActive(true);
        }

        // Handlers are attached before Init, so they are already in place when initialisation
        // reports its outcome.
        AGSClient.ServiceReadyEvent += serviceReadyHandler;
        AGSClient.ServiceNotReadyEvent += serviceNotReadyHandler;
        
        // Initialize the call the AGSClient
        bool enableServicesInSandbox = true; // set this to true to work with the app's sandbox
        bool callNewGameCircleInit = false; // set to true to call the new PlayerClient.Init() API
        bool enableWhispersync = true; // set to true to enable the Whispersync API
        AGSClient.Init(enableServicesInSandbox, callNewGameCircleInit, enableWhispersync);

		// After setup only the Play button is visible; the rate and more-apps buttons stay hidden.
		transformLoadingText.gameObject.SetActive(false);
		transformPlayButton.gameObject.SetActive(true);
		transformRateButton.gameObject.SetActive(false);
		transformMoreAppsButton.gameObject.SetActive(false);

        // The service may already be ready from an earlier scene load, in which case the ready
        // event may not fire again. The leaderboard button is then shown and the best score read
        // here as well as in serviceReadyHandler.
        if (AGSClient.IsServiceReady()) 
        {
            transformHighScoresButton.gameObject.SetActive(true);
            // The using blocks dispose the game data map and the synced number once the value is
            // read. The key must match the one read in serviceReadyHandler.
            using (AGSGameDataMap gamedata = AGSWhispersyncClient.GetGameData())
            {
                using (AGSSyncableNumber highScore = gamedata.GetHighestNumber("myHighNumber"))
                {
                    bestScore = highScore.AsInt();
                    nguiBestScore.text = "Best Score: " + bestScore.ToString();
                    nguiBestScore.UpdateNGUIText();
                    transformBestScoreText.gameObject.SetActive(true);
                }
            }
        }
    }


    /// <summary>
    /// Only logs; the leaderboard button and the score stay hidden.
    /// </summary>
    private void serviceNotReadyHandler(string error) {
        Debug.Log("Service is NOT ready");
    }
        
    private void serviceReadyHandler() {
        Debug.Log("Service is ready");

		
	// The button is shown before IsServiceReady is checked again, so it appears even if that check
	// fails.
	transformHighScoresButton.gameObject.SetActive(true);
        // Get the highest score that the player has
        if (AGSClient.IsServiceReady()) 
        {
            using (AGSGameDataMap gamedata = AGSWhispersyncClient.GetGameData())
            {
                using (AGSSyncableNumber highScore = gamedata.GetHighestNumber("myHighNumber"))
                {
                    bestScore = highScore.AsInt();
                    nguiBestScore.text = "Best Score: " + bestScore.ToString();
                    nguiBestScore.UpdateNGUIText();
                    transformBestScoreText.gameObject.SetActive(true);
                }
            }
        }
    }



    void UpdateControllerInputMenuMode()
    {

        // Fires on the crossing only. For example, a last value of 0.2 and a current 0.8 toggles
        // once, and holding 0.8 does nothing until the stick returns to 0.5 or below.
        float vertStick = Input.GetAxis("Vertical");
        if((vertStick > 0.5f && lastVertStickValue <= 0.5f) || (vertStick < -0.5f && lastVertStickValue >= -0.5f))
        {
            UpdateMenuSelection();
        }

        lastVertStickValue = vertStick;
    }

    void UpdateMenuSelection()
    {
        // Up and down both simply toggle between the two choices. Moving to Leaderboard requires
        // its button to be active, so the selection stays on Play until the service is ready.
        switch(currentButton)
        {
			case MenuButtonTitle.Play:
				if (transformHighScoresButton.gameObject.activeSelf)
				{
					currentButton = MenuButtonTitle.Leaderboard;
					playButtonHighlight.gameObject.SetActive(false);
					leaderboardButtonHighlight.gameObject.SetActive(true);
				}
			break;
			case MenuButtonTitle.Leaderboard:
				currentButton = MenuButtonTitle.Play;
				playButtonHighlight.gameObject.SetActive(true);
				leaderboardButtonHighlight.gameObject.SetActive(false);
			break;
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Uses GetKey rather than GetKeyDown, so holding Escape requests a quit on every frame.
        if ( Input.GetKey(KeyCode.Escape) ) {
            Application.Quit(); 
        }

        // Joystick button 0 activates whichever choice is currently selected.
        if(Input.GetKeyDown( KeyCode.JoystickButton0))
        {
            switch(currentButton)
            {
            case MenuButtonTitle.Play:
                OnPlayButton();
                break;
            case MenuButtonTitle.Leaderboard:
                OnGameCenterButton();
                break;
            }

        }
        if((Input.GetKeyDown( KeyCode.UpArrow)) || (Input.GetKeyDown( KeyCode.DownArrow)))
        {
            UpdateMenuSelection();
        }

        // Runs every frame, so lastVertStickValue stays current even when no toggle fires.
        UpdateControllerInputMenuMode();
    }

    public void OnRateButton()
    {
        // Only plays the button sound; no rating action follows here.
        audio.PlayOneShot(buttonSound);
    }

    public void OnPlayButton()
    {
        audio.PlayOneShot(buttonSound);
		// All buttons are swapped for the loading text before the scene load starts.
		transformPlayButton.gameObject.SetActive(false);
		transformHighScoresButton.gameObject.SetActive(false);
		transformRateButton.gameObject.SetActive(false);
		transformLoadingText.gameObject.SetActive(true);
		transformMoreAppsButton.gameObject.SetActive(false);
        Application.LoadLevel("Prototype");
    }

    public void OnGameCenterButton()
    {
        audio.PlayOneShot(buttonSound);

        // Without a ready service, the press only plays the sound.
        if (AGSClient.IsServiceReady()) 
        {
            AGSLeaderboardsClient.ShowLeaderboardsOverlay();
        } 
    }
}
