/*
 * Runs the overlay screens of the menus and missions through one toggle, Pause. Its first call
 * hides the main UI and opens the panel chosen by its number, and its next call closes every child
 * of the pause canvas and restores play. Escape in Update, the mode, difficulty, training and
 * mission buttons all go through that toggle, so each opening call needs exactly one matching
 * closing call. KinematicOnOff freezes or releases the physics objects and is shared by Pause,
 * FakePause and CompleteMission. ResetLevel puts the UI back in its starting state and sets the
 * game-level flag that Pause reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class Settings_Game : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so if a second instance is created, the later one replaces it.
	/// </summary>
	public static Settings_Game Instance;
    public GameObject btn_Pause;
    public GameObject btn_Record;
    public GameObject btn_Help;
    /// <summary>
    /// Only this flag decides whether Pause opens or closes. The Switch argument matters only when
    /// opening.
    /// </summary>
    bool isPause;
    /// <summary>
    /// Set only by FakePause and cleared by FakePause or ResetLevel. While it is true, physics
    /// stays frozen even after a real pause closes.
    /// </summary>
    bool isFakePause;
    public GameObject skipDialogs;
    public GameObject lvlShadow;
    
    public CanvasGroup mainScreenCanvas;
    public CanvasGroup pauseScreenCanvas;
    GameObject routePlanets;
    GameObject settingsPnl;
        GameObject settingsPnl_Game;
        GameObject settingsPnl_Menu;
        GameObject askForTrainingPnl;
        GameObject chooseModePnl;
        GameObject chooseDifficultyPnl;
        GameObject messagePnl;
        GameObject btn_MissionSelect;
        GameObject btn_MissionRestart;
    GameObject exitPnl;
    GameObject wikiPnl;
    GameObject shopPnl;
    GameObject aboutPnl;
    GameObject menuButtons;

    /// <summary>
    /// Holds the panel number of the open pause so Escape can pass it back. Because Pause only
    /// toggles, any value closes it. The close branch resets it to 0.
    /// </summary>
    int pauseSwitch;

    public GameObject glassFX;
    public Image glassFXImage;

    /// <summary>
    /// Set only in ResetLevel from ScreenFader.IsItGameLvl. It decides whether pausing freezes
    /// physics and time, switches the audio snapshot and blurs the screen.
    /// </summary>
    bool isGameLVL;

    /// <summary>
    /// Mission index that SetDifficulty loads within the campaign selected in MissionMenu.
    /// </summary>
    public int loadingMission;

    GameObject shipImg;

    public Button veteranDiffBtn;

    /// <summary>
    /// pauseScreenCanvas.blocksRaycasts is also set by Message and CompleteMission without touching
    /// isPause, so this reports a pause in those cases too.
    /// </summary>
    public bool AnyPause()
    {
        return pauseScreenCanvas.blocksRaycasts || isFakePause;
    }

	void Awake ()
    {
        // Set in Awake so that other scripts can use it in their Start.
        Instance = this;
        
    }

    /// <summary>
    /// Caches panels by exact child names. If a child is renamed, FindChild returns null and the
    /// following .gameObject throws.
    /// </summary>
    void Start ()
    {
        exitPnl = transform.FindChild("ExitPnl").gameObject;
        exitPnl.SetActive(false);

        wikiPnl = transform.FindChild("WikiPnl").gameObject;
        wikiPnl.SetActive(false);

        shopPnl = transform.FindChild("ShopPnl").gameObject;
        shopPnl.SetActive(false);

        aboutPnl = transform.FindChild("AboutPnl").gameObject;
        aboutPnl.SetActive(false);

        askForTrainingPnl = transform.FindChild("AskForTrainingPnl").gameObject;
        askForTrainingPnl.SetActive(false);
        chooseModePnl = transform.FindChild("ChooseModePnl").gameObject;
        chooseModePnl.SetActive(false);
        chooseDifficultyPnl = transform.FindChild("ChooseDifficultyPnl").gameObject;
        chooseDifficultyPnl.SetActive(false);

        messagePnl = transform.FindChild("MessagePnl").gameObject;
        messagePnl.SetActive(false);

        settingsPnl = transform.FindChild("SettingsPnl").gameObject;
        settingsPnl_Game = settingsPnl.transform.FindChild("SettingsPnl_Game").gameObject;
        settingsPnl_Menu = settingsPnl.transform.FindChild("SettingsPnl_Menu").gameObject;
        btn_MissionSelect = settingsPnl.transform.FindChild("Btn_MissionSelect").gameObject;
        btn_MissionRestart  = settingsPnl.transform.FindChild("Btn_MissionRestart").gameObject;
        // The checkbox's Image being enabled is how a checked state is shown. TurnOffHints flips
        // this same Image.
        settingsPnl.transform.FindChild("Btn_TurnOffHints").FindChild("CheckBox").GetComponent<Image>().enabled = PlayerData.Instance.IsTurnOffHints();
        settingsPnl.SetActive(false);
        // Starts in the menu layout. It still works after settingsPnl is deactivated because the
        // check in SettingsMenu tests only that the object exists.
        SettingsMenu();

    }

    void Update ()
    {
        // The checks run in priority order: a visible mission-complete panel first, then game
        // levels, then an open menu pause, then the scene name.
        if ( Input.GetKeyDown(KeyCode.Escape) )
        {
            if(gameUI.Instance.pnl_MissionComplete.activeSelf)
            {
                Debriefing.Instance.TapScreen();
                return;
            }

            if(isGameLVL)// кнопка назад в сцене игровых миссий
            {
                // Because Pause toggles, Escape both opens and closes the pause in a mission.
                Pause(1);// показать паузу в сцене миссий
                if(gameUI.Instance.pnl_Hints.activeSelf)
                { 
                    gameUI.Instance.HideDialogs();
                    gameUI.Instance.ShowFullText();
                }
            }
            else
            {
                if(isPause)//кнопка назад когда мы на главной странице программы
                {
                    Pause(pauseSwitch);//скрыть паузу текущего меню
                }
                else
                {
                    // With a campaign selected, reloading SelectMission returns to the campaign
                    // list. Otherwise the fader goes back to GameMenu.
                    if(Application.loadedLevelName == "SelectMission")//кнопка назад в окне миссий
                    {
                        if (MissionMenu.Instance.isCampaignSelected())                        
                            Application.LoadLevel("SelectMission");//в окне выбора миссий. показать компании
                        else
                            ScreenFader.Instance.LoadLevel("GameMenu", false);
                    }
                    if(Application.loadedLevelName == "GameMenu")//кнопка назад в меню
                    {
                        Pause(0);//показать выход из программы
                    }
                }
            }
        }
    }

	public void Temp()
	{
		MissionMenu.Instance.OpenMission();

	}



    public void Pause(int Switch)
    {
        // While the fader is loading, the call is ignored, so neither the state nor isPause
        // changes.
        if (ScreenFader.Instance.IsLoading())
            return;

        ScreenFader.Instance.canvasGroup.alpha = 0;

        // Buttons and its sibling Ship exist only in the menu scene, so they are looked up lazily
        // and stay null in missions.
        if(menuButtons == null)
            if(GameObject.Find("Buttons") != null)
            {
                menuButtons = GameObject.Find("Buttons");
                shipImg = menuButtons.transform.parent.FindChild("Ship").gameObject;
            }

        if(routePlanets == null)
        {
            routePlanets = GameObject.Find("RoutePlanets");
        }

        if(isPause == false)
        {
            pauseSwitch = Switch;

            // In missions the audio moves to the pause snapshot and the main canvas stops taking
            // taps. Physics is frozen here only if a fake pause has not already frozen it.
            if (isGameLVL)
            {
                SoundEffectsHelper.Instance.pauseSnapshot.TransitionTo(0.01f);
                mainScreenCanvas.blocksRaycasts = false;
                if (!isFakePause)
                {
                    KinematicOnOff(true);
                }
                    
            }

    


            if(menuButtons != null)
                menuButtons.SetActive(false);

            pauseScreenCanvas.blocksRaycasts = true;
            mainScreenCanvas.alpha = 0f;
            if(routePlanets != null)
                routePlanets.SetActive(false);

            // Panel numbers: 0 exit, 1 settings, 2 wiki, 3 shop, 4 about, 5 training question, 6
            // play mode, 7 difficulty, 8 how to play. Any other number opens nothing but still
            // sets isPause, so the next call closes it.
            switch (Switch)
            {
                case 0:
                    shipImg.SetActive(true);
                    exitPnl.SetActive(true);
                break;

                case 1:
                {

                    // Time stops and the blur shows only in missions. In menus, settings opens
                    // over running time.
                    if (isGameLVL)
                    {
                        btn_Record.GetComponent<Button>().interactable = false;
                        btn_Help.GetComponent<Button>().interactable = false;
                        glassFXImage.enabled = true;//draw blur effect 
                        glassFX.SetActive(true);
                        Time.timeScale = 0;
                    }

                    settingsPnl.SetActive(true);
                }
                break;

                case 2:
                    wikiPnl.SetActive(true);
                break;

                case 3:
                    shopPnl.SetActive(true);
                    Shop.Instance.LoadShopInfo();
                break;

                case 4:
                    aboutPnl.SetActive(true);
                break;

                case 5:
                {
                    Text text1 = askForTrainingPnl.transform.FindChild("Text1").GetComponent<Text>();
                    Text text2 = askForTrainingPnl.transform.FindChild("Text2").GetComponent<Text>();
                    // The wording depends on whether the last mission of campaign 0 is 0. For
                    // example, a value of 0 shows Training_0 and Training_1, and any other value
                    // shows Training_2 and Training_3.
                    if(PlayerData.Instance.GetLastMission(0) == 0)
                    {
                        text1.text = Localization.Instance.dict_menu2["Training_0"];
                        text2.text = Localization.Instance.dict_menu2["Training_1"];
                    }
                    else
                    {
                        text1.text = Localization.Instance.dict_menu2["Training_2"];
                        text2.text = Localization.Instance.dict_menu2["Training_3"];
                    }
                    
                    askForTrainingPnl.SetActive(true);
                }
                break;

                case 6:
                    chooseModePnl.SetActive(true);
                break;

                case 7:
                    chooseDifficultyPnl.SetActive(true);
                break;

                case 8://HowToPlay
                    // Unlike the other game-level panels, how-to-play returns to the default
                    // snapshot. In a mission it shows the hint child named galaxy_mission, for
                    // example "2_5" for galaxy 2 and mission 5, and makes the main canvas visible
                    // again.
                    SoundEffectsHelper.Instance.defSnapshot.TransitionTo(0.05f);
                    HowToPlay.Instance.TurnON();
                    if(isGameLVL)
                    {
                        gameUI.Instance.ShowHideRoute();
                        gameUI.Instance.pnl_Hints.transform.FindChild(gameUI.Instance.galaxyNumber.ToString() + "_" + gameUI.Instance.missionNumber.ToString()).gameObject.SetActive(true);
                        gameUI.Instance.pnl_Hints.SetActive(true);
                        mainScreenCanvas.alpha = 1f;
                    }
                break;

                default:
                break;
            }

            // The dialog skip button is hidden while paused and shown again by the close branch.
            if(gameUI.Instance.IsDialog())
                skipDialogs.SetActive(false);

            
           
            isPause = true;
        }

        else //выход из паузы
        {
            pauseSwitch = 0;

 

            if(menuButtons != null)
            {
                menuButtons.SetActive(true); 
                shipImg.SetActive(false);
            }

            // Every panel under the pause canvas is deactivated, whichever one was opened,
            // including the message panel.
            foreach (Transform child in pauseScreenCanvas.transform)
            {
                child.gameObject.SetActive(false);
            }
            // During a fake pause, physics stays frozen and the glass object stays active with
            // only its blur image turned off, which brings back the fake-pause look.
            if(!isFakePause)
            {
                glassFX.SetActive(false);
                if (isGameLVL)
                {
                    KinematicOnOff(false);
                }
                    
            }
            else
            {
                glassFXImage.enabled = false;
            }
            

            if (isGameLVL)
            {
                mainScreenCanvas.alpha = 1;
                mainScreenCanvas.blocksRaycasts = true;
  
                // The buttons become tappable again only if gameUI allows buttons. Otherwise they
                // stay disabled as Pause or ResetLevel left them.
                if(gameUI.Instance.showButtons)
                {
                    btn_Record.GetComponent<Button>().interactable = true;
                    btn_Help.GetComponent<Button>().interactable = true;
                    btn_Pause.GetComponent<Button>().interactable = true;
    
                }
            }
            
            pauseScreenCanvas.blocksRaycasts = false;

            if(routePlanets != null)
                routePlanets.SetActive(true);

            if(gameUI.Instance.IsDialog())
                skipDialogs.SetActive(true);

            // Time scale and the default snapshot are restored on every close, in menus too.
            Time.timeScale = 1.0F;
            SoundEffectsHelper.Instance.defSnapshot.TransitionTo(0.05f);
            isPause = false;
        }

    }

    /// <summary>
    /// Each call toggles. Freezing shows the glass without blur and the skip button while time
    /// keeps running at scale 1. Pause later reads isFakePause so it does not refreeze or release
    /// physics.
    /// </summary>
    public void FakePause()
    {
        Time.timeScale = 1.0F;
        if (!isFakePause)//включить фейк паузу
        {
            KinematicOnOff(true);
            glassFXImage.enabled = false;
            glassFX.SetActive(true);
            skipDialogs.SetActive(true);
            isFakePause = true;
        }
        else//выключить фейк паузу
        {
            KinematicOnOff(false);
            glassFX.SetActive(false);
            glassFXImage.enabled = true;
            skipDialogs.SetActive(false);
            isFakePause = false;
        }

    }
    
    /// <summary>
    /// Freezes physics, hides and blocks the main UI and shows the blur. It leaves isPause and
    /// Time.timeScale as they are.
    /// </summary>
    public void CompleteMission()
    {
        KinematicOnOff(true);
        mainScreenCanvas.blocksRaycasts = false;
        mainScreenCanvas.alpha = 0f;
        pauseScreenCanvas.blocksRaycasts = true;
        glassFXImage.enabled = true;//draw blur effect 
        glassFX.SetActive(true);
        btn_Pause.SetActive(false);
        btn_Record.SetActive(false);
        btn_Help.SetActive(false);

    }





    public void MissionRestart()
    {
        // Closing the pause first restores the time scale, the input and the snapshot before the
        // current scene reloads.
        if(isPause)
            Pause(1);

        
        gameUI.Instance.HideHints();

            ScreenFader.Instance.LoadLevel(Application.loadedLevelName, false);

    }

    public void MissionSelect()
    {
        // Like MissionRestart, it closes an open pause so time is running before GameMenu loads.
        if(isPause)
            Pause(1);
        ScreenFader.Instance.LoadLevel("GameMenu", true); 


    }

    /// <summary>
    /// Undoes the settings part of a mission pause without clearing isPause or the pause canvas's
    /// blocksRaycasts.
    /// </summary>
    void CloseSettingsPnl()
    {
        settingsPnl.SetActive(false);
        Time.timeScale = 1;
        mainScreenCanvas.alpha = 1;
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so removing children while iterating over the
    /// folder does not skip any.
    /// </summary>
    void ClearFolders()
    {

        foreach (Transform child in MyObjects.GO_Folder)
        {
            if(child != null)
            Destroy(child.gameObject);
        }

        foreach (Transform child in MyObjects.VoicesFolder)
        {
            if(child != null)
            Destroy(child.gameObject);
        }
    }



    /// <summary>
    /// Progress is saved before the spawned objects and the UI state are cleared. isFakePause is
    /// cleared directly, without calling FakePause, so KinematicOnOff is not called here.
    /// </summary>
    public void ResetLevel() 
    {

        PlayerData.Instance.SaveProgress();

        ClearFolders();

        gameUI.Instance.ResetStatistics();
        gameUI.Instance.ResetPlatformLights();

        if(Game.Instance != null)
            Game.Instance.Reset_Scale();

        gameUI.Instance.ResetDialogs();
        gameUI.Instance.btnFreezeImage.fillAmount = 0;
        if(gameUI.Instance.btnFreezeAnimator != null)
            gameUI.Instance.btnFreezeAnimator.SetTrigger("Normal");

            

        if(ScreenFader.Instance.IsItGameLvl())
        {
            
            // The record button is shown only in PyramidMission. Record and help start
            // non-tappable until a pause closes with gameUI.showButtons true.
            isGameLVL = true;
            btn_Pause.SetActive(true);
            if(Application.loadedLevelName == "PyramidMission")
            {
                btn_Record.SetActive(true);
            }

            btn_Record.GetComponent<Button>().interactable = false;
            btn_Help.GetComponent<Button>().interactable = false;
        }
        else
        {
            isGameLVL = false;
            btn_Pause.SetActive(false);
            btn_Record.SetActive(false);
            btn_Help.SetActive(false);
        }

        pauseScreenCanvas.blocksRaycasts = false;
        


        isFakePause = false;

        if(gameUI.Instance.pnl_MissionComplete.activeSelf)
        {
            gameUI.Instance.pnl_MissionComplete.SetActive(false);
        }
        
        if(glassFX.activeSelf)
            glassFX.SetActive(false);
        
        gameUI.Instance.StartGame();
        
        skipDialogs.SetActive(false);

        foreach (Transform go in gameUI.Instance.missionGoalsFolder.transform)
        {
            // Child index 2 of each goal must be its Text. It goes back to a uniform grey, 0.789
            // on each channel, before the goal is hidden.
            go.GetChild(2).GetComponent<Text>().color = new Color(0.789f, 0.789f, 0.789f);
            go.gameObject.SetActive(false);
        }

        gameUI.Instance.ResetBonuses();
    }





    /// <summary>
    /// Mission layout: game settings, restart and select buttons and the level shadow are shown,
    /// and the main canvas is visible and tappable. SettingsMenu sets the opposite.
    /// </summary>
    public void SettingsGame()
    {
        if(settingsPnl)
        {
            settingsPnl_Game.SetActive(true);
            settingsPnl_Menu.SetActive(false);
            btn_MissionSelect.SetActive(true);
            btn_MissionRestart.SetActive(true);
            lvlShadow.SetActive(true);
            mainScreenCanvas.alpha = 1;
            mainScreenCanvas.blocksRaycasts = true;
        
        }
    }

    public void SettingsMenu()
    {
        if(settingsPnl)
        {
            settingsPnl_Game.SetActive(false);
            settingsPnl_Menu.SetActive(true);
            btn_MissionSelect.SetActive(false);
            btn_MissionRestart.SetActive(false);
            lvlShadow.SetActive(false);
            mainScreenCanvas.alpha = 0;
            mainScreenCanvas.blocksRaycasts = false;
        }
    }

    public void KinematicOnOff(bool value)
    {
        // True freezes and false releases. The flag is also published in CreateObj.KinematicPause.
        // Every child of GO_Folder must have a Rigidbody, GO_Script and MeshCollider, or
        // GetComponent returns null and the loop throws.
        CreateObj.KinematicPause = value;

        foreach (Transform gO in MyObjects.GO_Folder)
        {
           gO.GetComponent<Rigidbody>().isKinematic = value;
           gO.GetComponent<GO_Script>().enabled = !value;
           gO.GetComponent<MeshCollider>().enabled = !value;
           if(gO.GetComponent<BoxCollider>())
                gO.GetComponent<BoxCollider>().enabled = !value;
        }

        if (SpecialEffectsHelper.Instance.iceCubePoolHost != null)
        {
            foreach (Transform iceCube in SpecialEffectsHelper.Instance.iceCubePoolHost.transform)
            {
                // Only active pooled objects are switched. Inactive ice cubes and asteroids keep
                // the state they had.
                if (iceCube.gameObject.activeSelf)
                {
                    iceCube.GetComponent<Rigidbody>().isKinematic = value;
                    iceCube.GetComponent<GO_IceCube>().enabled = !value;
                    iceCube.GetComponent<MeshCollider>().enabled = !value;
                }
            }
        }
        if (SpecialEffectsHelper.Instance.asteroidPoolHost != null)
        {
            foreach (Transform asteroid in SpecialEffectsHelper.Instance.asteroidPoolHost.transform)
            {
                if (asteroid.gameObject.activeSelf)
                {
                    asteroid.GetComponent<Rigidbody>().isKinematic = value;
                    asteroid.GetComponent<MeshCollider>().enabled = !value;
                }
            }
        }

        if (gameUI.Instance.curMeteorit != null)
        {
            GameObject meteorit = gameUI.Instance.curMeteorit;
            meteorit.GetComponent<Rigidbody>().isKinematic = value;
            meteorit.GetComponent<GO_Meteorit>().enabled = !value;
            // The meteorite's collider sits on its child named GO_Meteorit, not on the root.
            meteorit.transform.FindChild("GO_Meteorit").GetComponent<MeshCollider>().enabled = !value;
        }
    }

    public void LoadTrainingMission(bool yes)
    {

        // Pause(5) closes the open training panel in both branches. Declining marks galaxy 1 as
        // opened and then opens the play-mode panel.
        if(yes)// Load training mission
        {
            Pause(5);
            ScreenFader.Instance.LoadLevel(0, PlayerData.Instance.GetLastMission(0), true);
        }
        else//exit training panel and show next one
        {
            Pause(5);
            PlayerData.Instance.SaveOpenedGalaxy(1);
            Pause(6);
        }
    }


    public void PlayMode(int number)
    {
        SoundEffectsHelper.Instance.TapPlay();
        // Pause(6) closes the mode panel before the load starts. Campaign leaves the difficulty
        // unchanged, Pyramid sets 2, and Daily and Endless set 1. A number outside 0 to 3 only
        // plays the tap sound and hides the menu buttons.
        switch (number)
        {
            case 0://Campaign
                Pause(6);
                ScreenFader.Instance.LoadLevel("SelectMission", false);
            break;

            case 1://Peramid
                Pause(6);
                ScreenFader.Instance.LoadLevel("PyramidMission", true);
                gameUI.Instance.curDifficulty = 2;
            break;

            case 2://Daily
                Pause(6);
                ScreenFader.Instance.LoadLevel("DailyMission", true);
                gameUI.Instance.curDifficulty = 1;
            break;

            case 3://Endless
                Pause(6);
                ScreenFader.Instance.LoadLevel(0, PlayerData.Instance.GetLastMission(0), true);
                gameUI.Instance.curDifficulty = 1;
            break;
        }

        
        // While the chosen scene loads, the menu buttons are replaced by the ship image.
        if(menuButtons)
        {
            menuButtons.SetActive(false);
            shipImg.SetActive(true);
        }

    }


    public void SetDifficulty(int value)
    {
        gameUI.Instance.curDifficulty = value;
        // Pause(7) closes the difficulty panel, then the mission loadingMission of the selected
        // campaign loads with the new difficulty.
        Pause(7);
        ScreenFader.Instance.LoadLevel(MissionMenu.Instance.GetCampaignNumber(), loadingMission, true);
    }


    public void Message(string type)
    {
        // An unknown type shows this default. Known types are looked up in dict_hints under the
        // same key.
        string message = "Oops...";
        switch (type)
        {
            case "ConnectionFailed":
                message =  Localization.Instance.dict_hints["ConnectionFailed"];
            break;
            case "PurchaseFailed":
                message =  Localization.Instance.dict_hints["PurchaseFailed"];
            break;
            case "PurchaseSucceded":
                message =  Localization.Instance.dict_hints["PurchaseSucceded"];
            break;
            case "LogInFailed":
                message =  Localization.Instance.dict_hints["LogInFailed"];
            break;
            case "NotReady":
                message =   Localization.Instance.dict_hints["NotReady"];
            break;
        }
        messagePnl.transform.FindChild("Text").GetComponent<Text>().text  = message;
        // Blocks taps beneath without setting isPause, so AnyPause reports a pause while the
        // message is up.
        pauseScreenCanvas.blocksRaycasts = true;
        messagePnl.SetActive(true);
    }


    public void TurnOffHints()
    {
        Image cb = settingsPnl.transform.FindChild("Btn_TurnOffHints").FindChild("CheckBox").GetComponent<Image>(); 
        // The checkbox's visible state is the stored value, so the two stay in step.
        cb.enabled = !cb.enabled;
        PlayerData.Instance.Set_TurnOffHints(cb.enabled);

    }

    public void Exit()
    {
        Application.Quit();
    
    }

    void OnApplicationQuit() 
    {
        // On quit, this calls moveTaskToBack(true) on the current Android activity through
        // UnityPlayer, using Unity's Java bridge.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
        jo.Call<bool>("moveTaskToBack", true);
    }
}
