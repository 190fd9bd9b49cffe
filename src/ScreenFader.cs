/*
 * Keeps a loading overlay alive across scenes: LoadLevel records the target and shows the canvas
 * with a random hint, FixedUpdate fades it in, and full cover starts an asynchronous scene load.
 * When that load finishes, Update switches menu or game settings and music, prepares or shows
 * interstitial ads, and sets fadeReq to 1 so FixedUpdate fades the overlay out and disables it.
 * After fading into the mission menu it reopens the last galaxy with progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScreenFader : MonoBehaviour {

    public static ScreenFader Instance;
    public LoadingSymbols symbols;

    private AsyncOperation async;

    private Canvas canvas;
    public CanvasGroup canvasGroup;

    /// <summary>
    /// Requested cover: 0 asks for full opacity before loading, 1 for fading out; alpha is driven
    /// toward 1 - fadeReq.
    /// </summary>
    private float fadeReq = 1f;
    /// <summary>
    /// Alpha moves 1.8 per second, so a full fade takes about 0.56 s.
    /// </summary>
    private const float fadeSpeed = 1.8f;

    private string levelName = string.Empty;

    /// <summary>
    /// Set when the load shows the symbols; decides whether an interstitial is shown on return to a
    /// menu.
    /// </summary>
    private bool longLoading;
    private bool itWasGameLvl;

    void Awake() {
        Instance = this;
    }

	// Use this for initialization
    void Start()
    {
        TurnOnOff(Application.loadedLevelName);

        canvas = GetComponent<Canvas>();
        canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0f;
        DontDestroyOnLoad(gameObject);
    }
	
	// Update is called once per frame
	void Update () {
        // Runs once per finished load because async is cleared at once.
        if (async != null && async.isDone)
        {
            async = null;

            TurnOnOff(Application.loadedLevelName);

            // Leaving a game level for a menu resets the HowToPlay cards.
            if (itWasGameLvl && !IsItGameLvl()) {
                HowToPlay.Instance.SetCards(-1);
            }

            Settings_Game.Instance.ResetLevel();

            fadeReq = 1f;

            // Entering a game level prepares an interstitial; returning to a menu after a long
            // load shows one.
            if (IsItGameLvl()) {
                SS_Ads.Instance.CreateInterstitialAd();
            }
            else {
                if (longLoading) SS_Ads.Instance.ShowInterstitialAd();
            }
        }
	}

    void FixedUpdate() {
        if (fadeReq == 1f && canvas.enabled) {
            canvasGroup.alpha -= fadeSpeed * Time.fixedDeltaTime;
            if (canvasGroup.alpha <= 0f) {
                canvasGroup.alpha = 0f;
                canvas.enabled = false;
                symbols.enabled = false;

                // The zoom starts automatically only when a galaxy above 0 is opened and its first
                // unplayed mission is past 0.
                if (Application.loadedLevelName == "SelectMission") {
                    int openedGalaxy = PlayerData.Instance.GetOpenedGalaxy();
                    int lastMission = PlayerData.Instance.GetLastMission(openedGalaxy);
                    if (openedGalaxy > 0 && lastMission > 0 && MissionMenu.Instance != null)
                        MissionMenu.Instance.LoadCampaign(openedGalaxy);
                }
            }
        } else if (fadeReq < 1f) {
            float targetAlpha = 1f - fadeReq;

            // Alpha steps toward the target once per fixed step and snaps when within one step; at
            // full cover with a pending scene the load starts and the name is cleared.
            if (canvasGroup.alpha > targetAlpha + fadeSpeed * Time.fixedDeltaTime) {
                canvasGroup.alpha -= fadeSpeed * Time.fixedDeltaTime;
            } else if (canvasGroup.alpha < targetAlpha - fadeSpeed * Time.fixedDeltaTime) {
                canvasGroup.alpha += fadeSpeed * Time.fixedDeltaTime;
            } else {
                canvasGroup.alpha = targetAlpha;
                if (fadeReq == 0f && levelName != string.Empty) {
                    AsyncLoadLevel(levelName);
                    levelName = string.Empty;
                }
            }
        }
    }

    public void LoadLevel(string levelName_, bool needSymbols) {
        if (IsLoading()) return;

        levelName = levelName_;

        _LoadLevel(needSymbols);
    }

    public void LoadLevel(int galaxyNumber, int missionNumber, bool needSymbols) {
        if (IsLoading()) return;

        // Game scenes are named "ss_" plus the galaxy number; the mission index travels through
        // PlayerData.
        levelName = "ss_" + galaxyNumber; 
        PlayerData.Instance.loadedMissionNumber = missionNumber;
        
        _LoadLevel(needSymbols);
    }

    private void _LoadLevel(bool needSymbols) {
        itWasGameLvl = IsItGameLvl();

        longLoading = needSymbols;

        if (needSymbols) {
            symbolsOnOff(true);
        } else {
            symbolsOnOff(false);
        }
			
        canvas.enabled = true;

        // The first hint entry is a prefix, followed by a random entry from 1 to 7, since the int
        // Random.Range excludes its upper bound.
        transform.FindChild("Hint_Text").GetComponent<Text>().text = 
            Localization.Instance.dict_loadingHints[0] + Localization.Instance.dict_loadingHints[Random.Range(1, 8)];

        fadeReq = 0f;
    }

    private void symbolsOnOff(bool sw) {
        symbols.enabled = sw;
        // Children 1 to 3 are switched together with the symbols component.
        for (int i = 1; i <= 3; i++) {
            transform.GetChild(i).gameObject.SetActive(sw);
        }
    }

    public bool IsLoading() {
        // True from LoadLevel until the async load is done, so calls during a load are ignored:
        // levelName covers the fade-in, async the load.
        return levelName != string.Empty || async != null;
    }

    void AsyncLoadLevel(string levelName) {    
        async = Application.LoadLevelAsync(levelName);
        Load();
    }

    IEnumerator Load()
    {
        yield return async;
    }

    public bool IsItGameLvl() {
        string temp = Application.loadedLevelName;
        // Any scene other than the three menu scenes counts as a game level.
        return temp != "SelectMission" && temp != "SingletonStart" && temp != "GameMenu";
    }

    private void TurnOnOff(string loadingLevel) {
        // Menu or game settings and music are chosen from the scene currently loaded.
        if (!IsItGameLvl()) {
            Settings_Game.Instance.SettingsMenu();
            SoundEffectsHelper.Instance.PlayMenuMusic(true);
        }
        else {
            Settings_Game.Instance.SettingsGame();
            SoundEffectsHelper.Instance.PlayLevelMusic(true);
        }
    }

}
