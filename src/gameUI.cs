/*
 * Runs the in-level HUD as a singleton that other scripts reach through Instance. Awake registers
 * the instance and finds the platform. Start caches the platform lights and bonus widgets, and it
 * creates collectedGO. StartGame sets up each mission. From then on, FixedUpdate drives the
 * typewriter dialogs, hints, route progress, goal countdown and fireworks, while Update rolls the
 * score display and runs the freeze meter and the slowdown bonus. Collected objects arrive through
 * ChangeScore, which feeds CheckGoal. Because CheckGoal reads missionGoals, GetMissionGoals must
 * have run first. The mission ends in MissionComplete, reached either by winning the countdown or
 * by the route slider reaching 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

//Class is used to show interface after successfull completing of level
public class gameUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened HUD.
    /// </summary>
    public static gameUI Instance;
    #region VARIABLS
    /// <summary>
    /// Base of the divisor in AddFreezeElement. With curDifficulty 1 the divisor is 10 * 1 * 1.5 -
    /// 5 = 10.
    /// </summary>
    private int scoreToFreeze = 10;
    /// <summary>
    /// Multiplies the freeze divisor, so higher difficulty charges the freeze meter more slowly.
    /// </summary>
    public int curDifficulty = 1;
    //Score and ammount of Game Obj
    private int score = 0;
    /// <summary>
    /// Running count of collected objects. It can drop, because IceCubeDestroy passes negative
    /// amounts. It is also printed on the FPS line.
    /// </summary>
    private int amountGO = 0;
    /// <summary>
    /// Goes up by one per ChangeScore call tagged "IceCube", whatever amountGOValue is.
    /// </summary>
    private int amount_IceCubes = 0;
    /// <summary>
    /// Score gained but not yet shown. Update moves it into score a step at a time, so the counter
    /// visibly rolls up or down.
    /// </summary>
    private int addScore = 0;
    /// <summary>
    /// Returns only the part already rolled into the display; the pending addScore is not included.
    /// </summary>
    public int GetScore()
    {
        return score;
    }
    public int GetAmountGO()
    {
        return amountGO;
    }
    public int GetAmountIceCubes()
    {
        return amount_IceCubes;
    }
    /// <summary>
    /// Returns the same dictionary instance that ChangeScore and ReCalculateCollectedGO update, so
    /// callers see later changes.
    /// </summary>
    public Dictionary<string, int> GetListGO()
    {
        return collectedGO;
    }

    //Platform
    public GameObject platform; //ship that you use to hunt GO objects
    
    //UI
    public Text scoreText; //Shows sore
    public Text FPSText; //Shows FPS
    /// <summary>
    /// Exponentially smoothed frame time that feeds the FPS readout.
    /// </summary>
    private float deltaTime = 0.0f; //Used to calculate FPS
    
    //Freezing
    public Animator btnFreezeAnimator;
    public Image btnFreezeImage;
    /// <summary>
    /// Fill still to be added to the freeze button image. Update drains it at 0.5 per second while
    /// not freezing.
    /// </summary>
    private float freezeIncrement = 0;
    /// <summary>
    /// -1 means no countdown is running. A positive value is the seconds left before a win;
    /// CheckGoal sets it to 5.9 or 9.9.
    /// </summary>
    private float missionComplete_timer = -1; 
    public Button btn_Freezing;
    public GameObject bonusFreezing;

    //Bonuses
    public Button[] Bonuses;

    //Collected GO
    private Dictionary<string,int> collectedGO;
    //Mission Goals
    private Dictionary<string, int> missionGoals;

    //Dialogs
    private bool startDialog = false;
    /// <summary>
    /// When true, FixedUpdate slides both dialog panels off screen until ResetDialogs clears it.
    /// </summary>
    private bool endDialog = false;
    /// <summary>
    /// Guards ShowDialogs so each phrase is laid out only once, until PrintDialog clears it for the
    /// next phrase.
    /// </summary>
    private bool showDialog = false;
    /// <summary>
    /// Set once the whole phrase is visible, either by typing or by a tap. PrintDialog then waits
    /// and moves on instead of typing.
    /// </summary>
    private bool showFullText = false;
    /// <summary>
    /// Holds phrases mixed with the markers "-next-", "-pilot-" and "-commander-". Each of the last
    /// two is followed by an entry used as a sprite name suffix.
    /// </summary>
    private Queue<string>dialogs;
    /// <summary>
    /// Set after Dialogs.StartDialogs has been called for the current start. ShowDialogs clears it
    /// when the queue empties.
    /// </summary>
    public bool startDialogsShown = false;
    /// <summary>
    /// Reports whether a dialog is currently being typed or shown.
    /// </summary>
    public bool IsDialog()
    {
        return startDialog;
    }
    /// <summary>
    /// Characters of the phrase at the head of the queue, filled by ShowDialogs.
    /// </summary>
    private char[] printText;
    /// <summary>
    /// Index of the next character PrintDialog appends.
    /// </summary>
    private int dialogIndex = 0;
    /// <summary>
    /// Fixed-step counter used for the typing delay. Negative values give a longer pause after
    /// sentence ends, and values above 60 end the wait after a phrase.
    /// </summary>
    private int timer = 0;

    public RectTransform leftDlgPnl;
    public RectTransform rightDlgPnl;
    public Text leftDlgTxt;
    public Text rightDlgTxt;

    private Image pilot_image;
    private Image commander_image;

    /// <summary>
    /// The panel and text being typed into. They start on the left in ResetDialogs and swap sides
    /// on each "-next-" marker.
    /// </summary>
    private Text curDlgTxt;
    private RectTransform curDlgPnl;

    /// <summary>
    /// Set by Freezing and cleared in ResetBonuses. While true, Update neither refills nor
    /// re-enables the freeze button.
    /// </summary>
    public bool isFreezing = false;
    
    //Route
    public Slider route;
    /// <summary>
    /// Added to the route slider each fixed step. With a fixed step of 0.02 s and a mission time of
    /// 60 the increment is 0.000333, so the slider reaches 1 after 3000 steps, which is 60 s of
    /// unpaused play.
    /// </summary>
    private float routePathMoving = 0;

    //Timers
    public GameObject almostDone;
    public Text almostDoneText;
    public GameObject pnl_MissionComplete;
    public GameObject txt_TimeIsUp;

    //Pnl_Hints
    public GameObject pnl_Hints;

    //Meteorit stuff
    private int[] bonusesAmount;

    /// <summary>
    /// Indexed like Bonuses: 0 is spent by DestroyAsteroids, 1 by Shrink and 2 by Slowdown.
    /// </summary>
    private Text[] bonusesAmountTxt;
    private Animator[] bonusesAnim;
       
    public GameObject meteoritPrefab;

    public GameObject curMeteorit;

    /// <summary>
    /// The three particle systems Light0 to Light2 under Platform/SpaceShip. Their starting colour
    /// and lifetime are stored alongside so ResetPlatformLights can restore them after Meteorit.
    /// </summary>
    private ParticleSystem[] platformLights;
    private Color[] platformLightColor0;
    private float[] platformLightLifetime0;

    //Sound
    private AudioSource typewriterSound;
    private AudioSource tiktakSound;

    public bool isGameStarted = false;
    public bool isMissionComplete = false;
    public bool isWinner = false;

    //FireWorks
    private float fireworksTimer;
    private bool needFireworks = false;
    /// <summary>
    /// Camera created in MissionComplete on a win; fireworks are spawned against it.
    /// </summary>
    private GameObject FireworksCam;
    //Mission Goals
    public GameObject missionGoalsFolder;
    
    /// <summary>
    /// Faded in or out by FixedUpdate at one alpha unit per second, depending on showButtons.
    /// </summary>
    public CanvasGroup buttonsFolder;
    public Image planetA;
    public Image planetB;
    
    //Time slowdown
    float slowdownTimer = 0f;
    /// <summary>
    /// Full slowdown length. slowdownTimer counts down from it, using scaled Time.deltaTime, so at
    /// timeScale 0.3 it lasts about 23 real seconds.
    /// </summary>
    private float slowdownTimer0 = 7f;
    public Image slowdownTimerImage;

    public bool showButtons = false;
    /// <summary>
    /// Marker created by ShrinkTargetDisplay and destroyed by ResetBonuses.
    /// </summary>
    GameObject shrinkTarget;
    /// <summary>
    /// When true, FixedUpdate shows the mission hints once after the start dialogs, then clears it.
    /// </summary>
    public bool needHints = false;

    /// <summary>
    /// Set to true by Meteorit when the meteorite prefab is spawned.
    /// </summary>
    public bool isMeteoritComing = false;

    /// <summary>
    /// Galaxy 0 gets its own values throughout: a shorter win countdown, a faster freeze meter, a
    /// different hint display and restricted bonuses in StartGame.
    /// </summary>
    public int galaxyNumber;
    public int missionNumber;
    #endregion
    /// <summary>
    /// Runs before any Start, so the platform reference is ready when Start looks up its child
    /// lights.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        platform = GameObject.Find("Platform");
    }
    // Use this for initialization
    void Start()
    {
        //Lights
        platformLights = new ParticleSystem[3];
        platformLightColor0 = new Color[3];
        platformLightLifetime0 = new float[3];
        for (int i = 0; i < platformLights.Length; i++)
        { 
            platformLights[i] = platform.transform.FindChild("SpaceShip")
                .FindChild("Light" + i).GetComponent<ParticleSystem>();
            platformLightColor0[i] = platformLights[i].startColor;
            platformLightLifetime0[i] = platformLights[i].startLifetime;
        }
                
        platformLights[1].startColor = Color.red;
        platformLights[1].startColor = platformLightColor0[1];
        //End Lights

        //Dialogs settings
        ResetDialogs();
        //Dialogs settings End

        pilot_image = rightDlgPnl.FindChild("Image").GetComponent<Image>();
        commander_image = leftDlgPnl.FindChild("Image").GetComponent<Image>();

        //Freezer
        btnFreezeImage.fillAmount = 0;
        //End Freezer

        bonusesAmount = new int[3];

        bonusesAmountTxt = new Text[3];
        bonusesAnim = new Animator[3];
        // The bonus arrays have three slots, filled here from each button's first child Text and
        // its Animator.
        for (int i = 0; i < Bonuses.Length; i++)
        {
            bonusesAmountTxt[i] = Bonuses[i].transform.GetChild(0).GetComponent<Text>();
            bonusesAnim[i] = Bonuses[i].GetComponent<Animator>();
        }

        // Loads the stored bonus counts. ChangeBonusesAmount both updates the buttons and writes
        // the counts back.
        bonusesAmount = PlayerData.Instance.GetBonuses();
        ChangeBonusesAmount(bonusesAmount);
        // Created only here, so ChangeScore, ReCalculateCollectedGO and ResetStatistics must run
        // after Start.
        collectedGO = new Dictionary<string, int>();
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame moves the largest step of 100, 10 or 1 that fits into the pending amount,
        // keeping its sign. A pending 235 shows as +100, +100, +10 three times, then +1 five
        // times, which is ten frames. A pending -12 takes -10, -1, -1.
        if (addScore != 0)
        {
            if (Mathf.Abs(addScore) / 100 > 0)
            {
                score += 100 * (int)Mathf.Sign(addScore);
                addScore -= 100 * (int)Mathf.Sign(addScore);
            }
            else if (Mathf.Abs(addScore) / 10 > 0)
            {
                score += 10 * (int)Mathf.Sign(addScore);
                addScore -= 10 * (int)Mathf.Sign(addScore);
            }
            else
            {
                score += (int)Mathf.Sign(addScore);
                addScore -= (int)Mathf.Sign(addScore);
            }
            scoreText.text = score.ToString();
        }

        // The meter refills only while the freeze effect is not active.
        if (!isFreezing)
        {
            if (freezeIncrement > 0)
            {
                // At 0.5 per second, a pending increment of 1 fills an empty bar over 2 seconds.
                btnFreezeImage.fillAmount += Time.deltaTime * 0.5f;
                freezeIncrement -= Time.deltaTime * 0.5f;
            }
            // Once the fill reaches 0.9 the bar snaps to full, drops any leftover increment and
            // enables the button. The interactable check makes this fire once per charge.
            if (btnFreezeImage.fillAmount >= .9
                && !btn_Freezing.interactable)
            {
                freezeIncrement = 0;
                btnFreezeAnimator.SetTrigger("Highlighted");
                btnFreezeImage.fillAmount = 1;
                btn_Freezing.interactable = true;
                SoundEffectsHelper.Instance.Counter();
            }
        }

        // The slowdown bonus is running while the timer is positive.
        if (slowdownTimer > 0)
        {
            // The ticking sound is fetched on first use and reused until the teardown below
            // destroys it.
            if (tiktakSound == null)
            {
                tiktakSound = SoundEffectsHelper.Instance.TikTak();
            }
            // While the game is paused, the ticking stops and the timer does not advance.
            if (!Settings_Game.Instance.AnyPause())
            {
                if (!tiktakSound.isPlaying)
                {
                    tiktakSound.Play();
                }

                // Fraction of the slowdown left, shown on the radial image.
                var timeRemaining = slowdownTimer / slowdownTimer0;
                slowdownTimerImage.fillAmount = timeRemaining;
                // In the last tenth, pitch and time scale ramp up. At 0.05 left, pitch is 2.25 and
                // timeScale is 0.65. At 0 they reach 3.5 and 1.0, so normal speed returns
                // smoothly.
                if (timeRemaining < 0.1f)
                {
                    tiktakSound.pitch = 1 + ((0.1f - timeRemaining) * 25);
                    Time.timeScale = 0.3f + ((0.1f - timeRemaining) * 7);
                }
                else
                {
                    Time.timeScale = 0.3f;
                }
                slowdownTimer -= Time.deltaTime;
            }
            else
            {
                if (tiktakSound.isPlaying)
                {
                    tiktakSound.Stop();
                }
            }

        }
        else if (slowdownTimerImage.enabled)
        {
            // Runs once after the timer ends, because Slowdown(false) disables the image. It
            // removes the sound object, restores normal time and refreshes bonus button 2.
            Destroy(tiktakSound.gameObject);
            Time.timeScale = 1;
            Slowdown(false);
        }

        //Update FPS
        deltaTime += ((Time.deltaTime) - deltaTime) * 0.1f;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        FPSText.text = string.Format("{0:0.0} ms ({1:0.} fps) \nGO = {2}", msec, fps, amountGO);
    }
    void FixedUpdate()
    {
        // Nothing in the mission flow runs outside game levels.
        if (ScreenFader.Instance.IsItGameLvl())
        {
            if (!isMissionComplete) //show dialogs or hints, wait and hide when time is up
            {
                // Waits until the platform's intro Animation has finished and no dialog is being
                // typed.
                if (isGameStarted && !platform.GetComponent<Animation>().isPlaying
                    && !startDialog)
                {
                    // The first pass starts the dialog sequence. Later passes handle hints and
                    // advance the route.
                    if (!startDialogsShown)
                    {
                        Dialogs.Instance.StartDialogs();
                        startDialogsShown = true;
                    }
                    else //Pilot say good bye, let player play
                    {
                        if (needHints && !endDialog)
                        {
                            if (!PlayerData.Instance.IsTurnOffHints())
                            {
                                // Gameplay is held while the hint panel is up; HideHints resumes
                                // it.
                                Settings_Game.Instance.FakePause();
                                Transform text = pnl_Hints.transform.FindChild("MainText");
                                string hints = string.Empty;
                                // The pyramid level uses its own hint text and child object
                                // instead of the galaxy_mission key.
                                if (Application.loadedLevelName == "PyramidMission")
                                {
                                    hints = Localization.Instance.dict_hints["Pyramid"];
                                    pnl_Hints.transform.FindChild("Pyramid").gameObject.SetActive(true);
                                }
                                else
                                {
                                    //Получаем хинты, составляя наименование из GalaxyNumber_MissionNumber, например 1_2
                                    string key = galaxyNumber + "_" + missionNumber;
                                    hints = Localization.Instance.dict_hints[key];

                                    //делаем игровой объект активным, например 1_2
                                    pnl_Hints.transform.FindChild(key).gameObject.SetActive(true);
                                }
                            //Вывод хинтов разный в зависимости от GalaxyNumber
                                if (galaxyNumber == 0)
                                {
                                    // Galaxy 0 opens pause screen 8 instead of filling in the
                                    // MainText block.
                                    Settings_Game.Instance.Pause(8);
                                }
                                else
                                {
                                    text.FindChild("Text").GetComponent<Text>().text = hints;
                                    text.gameObject.SetActive(true);
                                }
                                pnl_Hints.SetActive(true);
                                // Record and Help stay disabled while hints are shown. HideHints
                                // re-enables them if showButtons is set.
                                Settings_Game.Instance.btn_Record.GetComponent<Button>().interactable = false;
                                Settings_Game.Instance.btn_Help.GetComponent<Button>().interactable = false;
                                // Cleared so the hints appear only once per start.
                                needHints = false;
                            }
                            else
                            {
                                // With hints turned off, only the Help button is re-enabled.
                                Settings_Game.Instance.btn_Help.GetComponent<Button>().interactable = true;
                                needHints = false;
                            }

                        }
                    }
                    // The route advances only while unpaused. When it reaches 1, TimeIsUp ends the
                    // mission as a failure. If routePathMoving is 0, it never advances.
                    if (!Settings_Game.Instance.AnyPause())
                    {
                        if (route.value < 1)
                        {
                            route.value += routePathMoving;
                        }
                        else
                        {
                            TimeIsUp();
                        }
                    }
                }
                // The slide-out moves the left panel left by two panel widths per second. Once it
                // is beyond -1.6 widths, ResetDialogs places both panels and clears endDialog,
                // which ends this branch.
                if (endDialog)
                {
                    //Hide dialog panel
                    if (leftDlgPnl.anchoredPosition.x > leftDlgPnl.rect.width * -1.6f)
                    {
                        leftDlgPnl.anchoredPosition -= new Vector2(2 * Time.fixedDeltaTime * leftDlgPnl.rect.width, 0);
                    }
                    else
                    {
                        ResetDialogs();
                    }

                    if (rightDlgPnl.anchoredPosition.x < 1 + leftDlgPnl.rect.width * 1.6f)
                    {
                        // The right panel slides out in step, moving right by the left panel's
                        // width.
                        rightDlgPnl.anchoredPosition
                                    += new Vector2(2 * Time.fixedDeltaTime * leftDlgPnl.rect.width, 0);
                    }
                }
                else if (startDialog && !ScreenFader.Instance.IsLoading())
                {
                    // Typing waits while the screen fader is still loading.
                    PrintDialog();
                }

                // Counts the win countdown down in fixed steps and shows the "almost done"
                // indicator while it runs.
                if (missionComplete_timer > Time.fixedDeltaTime)
                {
                    missionComplete_timer -= Time.fixedDeltaTime;
                    if (!almostDone.activeSelf)
                    {
                        almostDone.SetActive(true);
                    }
                }
                else if (missionComplete_timer <= Time.fixedDeltaTime && missionComplete_timer > -1)
                {
                    isWinner = true;
                    MissionComplete();
                }

                // Buttons fade in while showButtons is set and fade out otherwise.
                if (showButtons)
                {
                    if (buttonsFolder.alpha != 1)
                    {
                        buttonsFolder.alpha += Time.fixedDeltaTime;
                    }
                }
                else
                {
                    buttonsFolder.alpha -= Time.fixedDeltaTime;
                }
            }
            else if (needFireworks)
            {
                // After the mission ends, fireworks keep going off at random intervals of up to
                // one second.
                if (fireworksTimer <= 0)
                {
                    SpecialEffectsHelper.Instance.Fireworks(FireworksCam);
                    fireworksTimer = Random.Range(0f, 1.0f);
                }
                else
                {
                    fireworksTimer -= Time.fixedDeltaTime;
                }
            }
        }
    }

    //Move the current dialog panel in and print its text
    private void PrintDialog()
    {
        showButtons = false;
        //Open dialog panel from undisplayed coord, offsets to center
        if (curDlgTxt == leftDlgTxt)
        {
            if (leftDlgPnl.anchoredPosition.x < 0)
            {
                leftDlgPnl.anchoredPosition
                        += new Vector2(1.5f * Time.fixedDeltaTime * leftDlgPnl.rect.width, 0);
                return;
            }
        }
        if (curDlgTxt == rightDlgTxt)
        {
            if (rightDlgPnl.anchoredPosition.x > 0)
            {
                rightDlgPnl.anchoredPosition
                        -= new Vector2(1.5f * Time.fixedDeltaTime * leftDlgPnl.rect.width, 0);
                return;
            }
        }

        // The typewriter sound is fetched lazily, once per object lifetime.
        if (typewriterSound == null)
            typewriterSound = SoundEffectsHelper.Instance.typeWriter();

        if (dialogIndex < printText.Length && !showFullText)
        {
            if (timer > 1)
            {
                curDlgTxt.text += printText[dialogIndex];
                //If print the end of sentenes - set pause
                if (printText[dialogIndex] == '.' || printText[dialogIndex] == '?' || printText[dialogIndex] == '!')
                {
                    // -20 makes the next character wait 22 extra steps, so sentences are visibly
                    // separated. The typing sound is silenced during the pause.
                    timer = -20;
                    if (typewriterSound.isPlaying)
                    {
                        typewriterSound.Stop();
                    }
                }
                else
                {
                    timer = 0;
                    if (!typewriterSound.isPlaying)
                    {
                        typewriterSound.Play();
                    }
                }

                dialogIndex++;
            }
            else
            {
                timer++;
            }
        }
        else
        {
            // Reached when typing finishes or after ShowFullText was tapped. timer keeps counting
            // from wherever it was, so a phrase ending in '.' waits about 81 steps rather than 61.
            showFullText = true;
            if (typewriterSound.isPlaying)
            {
                typewriterSound.Stop();
            }
            //If all symbols printed - wait some time and show next dialog
            timer++;
            if (timer > 60)
            {
                // Drops the finished phrase. What follows in the queue decides the next speaker
                // and portraits.
                dialogs.Dequeue();
                if (dialogs.Count > 0)
                {
                    //Next dialog begin
                    showFullText = false;
                    showDialog = false;

                    // "-next-" swaps the typing side between the left and right panels and is then
                    // removed.
                    if (dialogs.Peek() == "-next-")
                    {
                        if (curDlgPnl == leftDlgPnl)
                        {
                            curDlgTxt = rightDlgTxt;
                            curDlgPnl = rightDlgPnl;
                        }
                        else
                        {
                            curDlgTxt = leftDlgTxt;
                            curDlgPnl = leftDlgPnl;
                        }
                        dialogs.Dequeue();
                    }

                    if (dialogs.Peek() == "-pilot-")
                    {
                        dialogs.Dequeue();
                        // The entry after "-pilot-" is appended to the path. For example,
                        // "_normal" loads Pilot_normal, the default that ResetDialogs sets.
                        pilot_image.sprite = Resources.Load<Sprite>("Textures/UI/Monstroclopedia/Pilot" + dialogs.Dequeue());
                    }

                    if (dialogs.Peek() == "-commander-")
                    {
                        dialogs.Dequeue();
                        commander_image.sprite = Resources.Load<Sprite>("Textures/UI/Monstroclopedia/Commander" + dialogs.Dequeue());
                    }

                    // Clears the counters so typing restarts at the first character. Because
                    // showDialog was cleared, ShowDialogs lays out the new phrase.
                    dialogIndex = timer = 0;
                    ShowDialogs();
                }
                else
                {
                    // The queue is empty. showFullText is true at this point, so HideDialogs
                    // starts the slide-out.
                    HideDialogs();
                }

            }
        }
    }

    //Dialogs
    private void Counter()
    {
        SoundEffectsHelper.Instance.Counter();
        almostDoneText.text = ((int)((missionComplete_timer / 2) + 0.5f)).ToString();
        almostDone.GetComponent<Animation>().Play();
    }
    /// <summary>
    /// An empty queue ends the dialog phase. It shows the buttons, resets the panels, clears
    /// startDialogsShown, switches KinematicOnOff off and loads the mission goals.
    /// </summary>
    public void ShowDialogs()
    {
        if (dialogs.Count == 0)
        {
            showButtons = true;
            ResetDialogs();

            startDialogsShown = false;
            Settings_Game.Instance.KinematicOnOff(false);
            GetMissionGoals();

            return;
        }

        // Pauses gameplay only at the first phrase, while no dialog is active yet.
        if (!startDialog)
        {
            Settings_Game.Instance.FakePause();
        }

        // Lays out the phrase at the head of the queue without removing it. PrintDialog dequeues
        // it later.
        if (!showDialog && dialogs.Count > 0)
        {
            string phrase = dialogs.Peek();
            printText = phrase.ToCharArray();
            // The font scales with screen width; a 1080-pixel-wide screen gives size 54.
            curDlgTxt.fontSize = (int)(Screen.width / 20 + 0.5);
            curDlgTxt.text = string.Empty;
            // Short phrases get about 25 characters per row at 20 units per row. A 60-character
            // phrase rounds to 2 rows, which is 40 units. Longer ones get 0.6 units per character,
            // so 150 characters gives 90.
            if (printText.Length < 100)
            {
                curDlgPnl.sizeDelta = new Vector2(curDlgPnl.sizeDelta.x, ((int)((printText.Length / 25f) + 0.5)) * 20);
            }
            else
            {
                curDlgPnl.sizeDelta = new Vector2(curDlgPnl.sizeDelta.x, (printText.Length) * 0.6f);
            }
            // startDialog makes FixedUpdate call PrintDialog on every fixed step.
            startDialog = true;
            showDialog = true;
        }
    }
    //Listener for text panel (confirm entering)
    public void ShowFullText()
    {
        if (!showFullText)
        {
            {
                if (leftDlgPnl.anchoredPosition.x >= 0)
                {
                    showFullText = true;
                    curDlgTxt.text = dialogs.Peek();
                }
            }
        }
    }

    //Hide all dialogs and prepare for next dialogs set
    public void HideDialogs()
    {
        HideHints();
        if (showFullText)
        {
            endDialog = true;
            startDialog = false;

            Settings_Game.Instance.FakePause();


            GetMissionGoals();
            showButtons = true;

            if (MissionAddProperties.Instance.GetLastDialog() == -2)
            {
                Debriefing.Instance.OpenNewMissions();
            }
        }

    }

    /// <summary>
    /// Fills child i of missionGoalsFolder for the i-th goal in dictionary order, so the folder
    /// needs at least as many children as there are goals. Child 0 gets the gray icon, child 1 the
    /// coloured icon at zero horizontal fill, and child 2 the text "0/N".
    /// </summary>
    private void GetMissionGoals()
    {
        missionGoals = MissionGoals.Instance.GetMissionGoals();

        if (missionGoals.Count > 0)
        {
            int i = 0;
            foreach (var entry in missionGoals)
            {
                Transform goal = missionGoalsFolder.transform.GetChild(i);
                goal.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/UI/Icons/" + entry.Key + "Gray");
                goal.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/UI/Icons/" + entry.Key);
                goal.GetChild(1).GetComponent<Image>().fillMethod = Image.FillMethod.Horizontal;
                goal.GetChild(1).GetComponent<Image>().fillAmount = 0;
                goal.GetChild(2).GetComponent<Text>().text = "0/" + entry.Value.ToString();
                goal.gameObject.SetActive(true);
                i++;
            }
        }
    }

    /// <summary>
    /// Resumes any pause and hides the panel along with all its children, including the per-mission
    /// hint object turned on in FixedUpdate. It re-enables Record and Help only when the buttons
    /// are meant to be visible.
    /// </summary>
    public void HideHints()
    {
        if (pnl_Hints.activeSelf)
        {
            if (Settings_Game.Instance.AnyPause())
            {
                Settings_Game.Instance.FakePause();
            }
            pnl_Hints.SetActive(false);
            foreach (Transform item in pnl_Hints.transform)
            {
                item.gameObject.SetActive(false);
            }
            if (showButtons)
            {
                Settings_Game.Instance.btn_Record.GetComponent<Button>().interactable = true;
                Settings_Game.Instance.btn_Help.GetComponent<Button>().interactable = true;
            }
        }

        // Puts back the route display hidden by ShowHideRoute, once.
        if (returnRoute)
        {
            returnRoute = false;
            route.transform.parent.gameObject.SetActive(true);
        }
    }

    //Clear some variables and prepare this class for next Level/Dialogs
    public void ResetDialogs()
    {
        HideHints();
        // Both panels are parked 1.6 widths off screen, the right one sized by the left panel's
        // width. PrintDialog slides them in from there.
        leftDlgPnl.anchoredPosition = new Vector2(-1 * leftDlgPnl.rect.width * 1.6f, 0);
        rightDlgPnl.anchoredPosition = new Vector2(1 + leftDlgPnl.rect.width * 1.6f, 0);
        // Caps the text size at one twelfth of the panel width; a 600-unit panel gives 50.
        leftDlgTxt.resizeTextMaxSize = (int)(leftDlgPnl.rect.width / 12);
        rightDlgTxt.resizeTextMaxSize = (int)(rightDlgPnl.rect.width / 12);
        leftDlgTxt.text = string.Empty;
        rightDlgTxt.text = string.Empty;

        if (pilot_image != null)
        {
            pilot_image.sprite = Resources.Load<Sprite>("Textures/UI/Monstroclopedia/Pilot_normal");
        }
        if (commander_image != null)
        {
            commander_image.sprite = Resources.Load<Sprite>("Textures/UI/Monstroclopedia/Commander_normal");
        }

        dialogIndex = 0;
        timer = 0;
        // Each dialog set begins on the left panel.
        curDlgTxt = leftDlgTxt;
        curDlgPnl = leftDlgPnl;
        showFullText = false;
        startDialog = false;
        endDialog = false;
        showDialog = false;
    }
    public void SetDialogs(Queue<string> dialogs_)
    {
        // Keeps the caller's queue object. PrintDialog dequeues from it directly, so the caller's
        // queue empties as the dialog plays.
        dialogs = dialogs_;
    }

    //Collect GO
    public void ChangeScore(int scoreValue, int amountGOValue, string tag)
    {
        // The purchased multiplier applies to every change, including the negative ones from
        // IceCubeDestroy.
        scoreValue = scoreValue*SS_OpenIAB.ScoreDoubler_Purchased;
        addScore += scoreValue;
        // The "score" entry holds the full total including the part still rolling. ChangeScore(10,
        // 2, "A") with a multiplier of 2 adds 20 to it and 2 to collectedGO["A"].
        if (collectedGO.ContainsKey("score"))
        {
            collectedGO["score"] += scoreValue;
        }
        else
        {
            collectedGO.Add("score", scoreValue);
        }

        amountGO += amountGOValue;
        // Ice cubes are only counted here, not stored under their tag. Their contents are tracked
        // through ReCalculateCollectedGO.
        if (tag == "IceCube")
        {
            amount_IceCubes++;
            SS_GooglePlayServices.Instance.InGame_Check_IceCubeAmount(amount_IceCubes);
        }
        else
        {
            // An empty tag, as passed by IceCubeDestroy, changes only the score and amount totals.
            if (tag != string.Empty)
            {
                if (collectedGO.ContainsKey(tag))
                {
                    collectedGO[tag] += amountGOValue;
                }
                else
                {
                    collectedGO.Add(tag, amountGOValue);
                }
            }
        }

        // Passes score plus pending, so the check sees the real total while the display is still
        // rolling.
        SS_GooglePlayServices.Instance.InGame_Check_Score(score + addScore);
        SS_GooglePlayServices.Instance.InGame_Check_GOAmount(amountGO);

        CheckGoal();
    }

    //if we put icecube in spaceship
    public void ReCalculateCollectedGO(Dictionary<string, int> IceCubeGO)
    {
        foreach (var item in IceCubeGO)
        {
            if (collectedGO.ContainsKey(item.Key))
            {
                collectedGO[item.Key] -= item.Value;
            }
        }
        CheckGoal();
    }

    /// <summary>
    /// A goal counts as met when the collected amount is at least the target. A goal whose type was
    /// never collected counts as unmet. When every goal is met and no countdown is running, the
    /// countdown starts. Any unmet goal during a countdown cancels it. After MissionComplete clears
    /// missionGoals, this returns at once.
    /// </summary>
    private void CheckGoal()
    {
        if (missionGoals.Count == 0)
        {
            return;
        }

        bool isReachAllGoal = true;
        int i = 0;
        foreach (var goal in missionGoals)
        {
            Transform child = missionGoalsFolder.transform.GetChild(i);
            if (collectedGO.ContainsKey(goal.Key))
            {
                // For example, 3 collected of a target of 5 gives a fill of 0.6 and the text
                // "3/5".
                float d = (float)collectedGO[goal.Key] / missionGoals[goal.Key];
                child.GetChild(1).GetComponent<Image>().fillAmount = d;
                string txt = collectedGO[goal.Key].ToString() + "/" + missionGoals[goal.Key].ToString();
                child.GetChild(2).GetComponent<Text>().text = txt;
                if (missionGoals[goal.Key] > collectedGO[goal.Key])
                {
                    isReachAllGoal = false;
                    child.GetChild(2).GetComponent<Text>().color = new Color(0.789f, 0.789f, 0.789f);
                }
                else
                {
                    child.GetChild(2).GetComponent<Text>().color = new Color(0.629f, 0.887f, 0.594f);
                    child.GetComponent<Animation>().PlayQueued("GoalReached");
                }
            }
            else
            {
                isReachAllGoal = false;
            }
            i++;
        }

        // Starting only from -1 keeps repeated calls from restarting a running countdown or
        // stacking Counter invocations.
        if (isReachAllGoal && missionComplete_timer == -1)
        {
            if (galaxyNumber == 0)
            {
                missionComplete_timer = 5.9f;
            }
            else
            {
                missionComplete_timer = 9.9f;
            }
            InvokeRepeating("Counter", 0f, 2f);
        }
        else if (!isReachAllGoal && missionComplete_timer > 0)
        {
            ResetAlmostDone();
        }
    }

    /// <summary>
    /// Stops the Counter calls, hides the indicator and returns the timer to idle (-1). The stop
    /// sound is skipped on a win, which keeps the win from being marked by a stop sound.
    /// </summary>
    private void ResetAlmostDone()
    {
        if (IsInvoking("Counter"))
        {
            CancelInvoke("Counter");
        }
        if (almostDone.activeSelf)
        {
            almostDone.SetActive(false);
            if (!isWinner)
            {
                SoundEffectsHelper.Instance.CounterStop();
            }
        }

        missionComplete_timer = -1;
    }

    /// <summary>
    /// Clears the run's counters, collected objects and flags so StartGame can start over.
    /// missionGoals is not touched.
    /// </summary>
    public void ResetStatistics()
    {
        score = 0;
        addScore = 0;
        amountGO = 0;
        amount_IceCubes = 0;
        scoreText.text = "0";

        ResetAlmostDone();

        collectedGO.Clear();

        isMissionComplete = false;
        isGameStarted = false;
        isWinner = false;
    }
    
    //Bonuses

    //Freezer and meteorit events
    public void Freezing()
    {
        if (Hints.Instance.enabled)
        {
            Hints.Instance.timeToFreeze = 0;
        }
        btnFreezeAnimator.SetTrigger("Freeze");
        btn_Freezing.interactable = false;

        SoundEffectsHelper.Instance.Freeze();
        isFreezing = true;
    }
    /// <summary>
    /// Charges only while the meter is empty or filling and no freeze is running. With difficulty 2
    /// the divisor is 10 * 2 * 1.5 - 5 = 25, so a value of 5 adds 0.2. In galaxy 0 that becomes
    /// 0.34.
    /// </summary>
    public void AddFreezeElement(int value)
    {

        if (!btn_Freezing.IsInteractable() && !isFreezing)
        {
            var step = value / (scoreToFreeze * curDifficulty * 1.5f - 5);
            if (galaxyNumber == 0)
            {
                step *= 1.7f;
            }
            freezeIncrement += step;
        }
    }

    //BONUSES
    public void ChangeBonusesAmount(int[] value)
    {
        for (int i = 0; i < value.Length; i++)
        {
            if (!(Time.timeScale < 1 && i == 2))
            {
                if (value[i] <= 0)
                {
                    bonusesAnim[i].SetTrigger("Disabled");
                    Bonuses[i].interactable = false;
                    bonusesAmountTxt[i].text = string.Empty;
                }
                else
                {
                    bonusesAnim[i].SetTrigger("Normal");
                    Bonuses[i].interactable = true;
                    bonusesAmountTxt[i].text = value[i].ToString();
                }
            }
        }
        PlayerData.Instance.SaveBonuses(value);
    }

    /// <summary>
    /// Destroys asteroids within radius 6 of the origin, shakes the camera, spends one bonus 0 and
    /// fully charges the freeze button straight away.
    /// </summary>
    public void DestroyAsteroids()
    {
        DestroyAsteroidsinRadius(6f);
        Camera.main.GetComponent<CameraShake>().shake = 2f;
        SoundEffectsHelper.Instance.MeteoritExplosion();
        bonusesAmount = PlayerData.Instance.GetBonuses();
        bonusesAmount[0] -= 1;
        ChangeBonusesAmount(bonusesAmount);
        btnFreezeAnimator.SetTrigger("Highlighted");
        btn_Freezing.interactable = true;
        btnFreezeImage.fillAmount = 1;
    }

    /// <summary>
    /// ON starts the slowdown at timeScale 0.3 for 7 seconds and spends one bonus 2. ON while
    /// already running only cuts the remaining time to 0.7 s. OFF re-enables the button if any are
    /// left, and otherwise refreshes all buttons.
    /// </summary>
    public void Slowdown(bool ON)
    {
        bonusesAmount = PlayerData.Instance.GetBonuses();
        if (ON)
        {
            if (slowdownTimerImage.enabled)
            {
                // 0.7 s is exactly the point where the final ramp in Update begins. So a second
                // press, for example with 5 s left, jumps straight into the speed-up.
                if (slowdownTimer > (slowdownTimer0 / 10))
                {
                    slowdownTimer = slowdownTimer0 / 10;
                }
            }
            else
            {
                Time.timeScale = 0.3f;
                slowdownTimer = slowdownTimer0;
                slowdownTimerImage.fillAmount = 1;
                bonusesAmount[2] -= 1;
                ChangeBonusesAmount(bonusesAmount);
                bonusesAmountTxt[2].text = bonusesAmount[2].ToString();
                bonusesAnim[2].SetTrigger("Disabled");
                SoundEffectsHelper.Instance.Slowdown();
            }
        }
        else
        {
            if (!ON && bonusesAmount[2] > 0)
            {
                Bonuses[2].interactable = true;
                bonusesAnim[2].SetTrigger("Normal");
            }
            else
            {
                ChangeBonusesAmount(bonusesAmount);
            }
        }
        // The radial timer is shown only while slowed, and the count text only when not.
        slowdownTimerImage.enabled = ON;
        bonusesAmountTxt[2].enabled = !ON;
    }

    //Coping of destroy green asteroids, but without changing the score and collected GO.
    //We need them for improved collider.
    private void DestroyAsteroidsinRadius(float radius)
    {
        Collider[] hitColliders = Physics.OverlapSphere(Vector3.zero, radius);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            if (hitColliders[i].gameObject.tag == "Asteroid")
            {
                hitColliders[i].GetComponent<GO_Asteroid>().DestroyAsteroid(false, i % 2 == 0);
            }
        }
    }

    //Freeze Target beam variables
    private void ShrinkGOinRadius(Vector3 position, float radius)
    {
        Vector3 beamPos = Camera.main.ScreenToWorldPoint(position);
        beamPos.z = 0;
        Collider[] hitColliders = Physics.OverlapSphere(beamPos, radius);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            if (hitColliders[i].gameObject.tag != "Asteroid" && hitColliders[i].gameObject.name != "TopTop"
                && hitColliders[i].gameObject.name != "Carrot_Cap" && hitColliders[i].gameObject.tag != "IceCube")
            {
                hitColliders[i].GetComponent<GO_Script>().ShrinkGO();
                
            }
            if (hitColliders[i].gameObject.tag == "IceCube")
            {
                hitColliders[i].GetComponent<GO_IceCube>().ShrinkGO();
            }
        }
    }

    /// <summary>
    /// Disables bonus 1 while the target is placed. Shrink re-enables it through
    /// ChangeBonusesAmount if any remain.
    /// </summary>
    public void ShrinkTargetDisplay()
    {
        shrinkTarget = SpecialEffectsHelper.Instance.ShrinkTargetCreate();
        SoundEffectsHelper.Instance.Teleport();
        Bonuses[1].interactable = false;
        bonusesAnim[1].SetTrigger("Pressed");
    }

    /// <summary>
    /// Spends one bonus 1 and shrinks objects within radius 1 of the given screen position.
    /// </summary>
    public void Shrink(Vector3 position)
    {
        bonusesAmount = PlayerData.Instance.GetBonuses();
        bonusesAmount[1] -= 1;
        ChangeBonusesAmount(bonusesAmount);
        ShrinkGOinRadius(position, 1f);
        SoundEffectsHelper.Instance.IceCubeCreate();
    }


    //Reset Bonuses' variables on Restart button press
    public void ResetBonuses()
    {
        if (shrinkTarget != null)
        {
            Destroy(shrinkTarget);
        }
        // Zeroing the timer lets Update tear down a running slowdown on the next frame, which
        // restores timeScale and the bonus button.
        slowdownTimer = 0;
        btn_Freezing.interactable = false;
        isFreezing = false;
        btnFreezeImage.fillAmount = 0;
        btnFreezeAnimator.SetTrigger("Normal");
    }

    /// <summary>
    /// Ends the mission as a loss when the route slider fills.
    /// </summary>
    private void TimeIsUp()
    {
        isWinner = false;
        MissionComplete();
    }

    /// <summary>
    /// On a win, or always in the pyramid level, it adds a depth-only camera 100 units along x for
    /// the fireworks, plays the success sounds and sets the title. Otherwise it shows the time-up
    /// text. Setting isMissionComplete moves FixedUpdate into its fireworks branch. Clearing
    /// missionGoals makes later CheckGoal calls return early.
    /// </summary>
    public void MissionComplete()
    {
        ResetAlmostDone();
        SoundEffectsHelper.Instance.StopMusic(true);
        var text = pnl_MissionComplete.transform.GetChild(0).GetComponent<Text>();
        
        if (isWinner || Application.loadedLevelName == "PyramidMission")
        {
            needFireworks = true;
            FireworksCam = new GameObject("FireworksCamera");
            FireworksCam.transform.position += new Vector3(100, 0, 0);
            FireworksCam.AddComponent<Camera>().clearFlags = CameraClearFlags.Depth;
            

            SoundEffectsHelper.Instance.TaDa();
            SoundEffectsHelper.Instance.Fireworks();
            if (Application.loadedLevelName == "PyramidMission")
            {
                text.text = Localization.Instance.Dict_Debriefing("YOUR\nRESULTS");
            }
            else
            { text.text = Localization.Instance.Dict_Debriefing("MISSION COMPLETE"); }
            
            txt_TimeIsUp.SetActive(false);
        }
        else
        {
            needFireworks = false;
            txt_TimeIsUp.SetActive(true);
            SoundEffectsHelper.Instance.Failure();
            text.text = Localization.Instance.Dict_Debriefing("MISSION FAILED");
        }

        Settings_Game.Instance.CompleteMission();
        isMissionComplete = true;
        // Hides every goal slot and resets its text colour for the next mission.
        foreach (Transform goal in missionGoalsFolder.transform)
        {
            goal.GetChild(2).GetComponent<Text>().color = new Color(0.789f, 0.789f, 0.789f);
            goal.gameObject.SetActive(false);
        }
        if (missionGoals.Count > 0)
        {
            missionGoals.Clear();
        }
        
        showButtons = false;
        pnl_MissionComplete.SetActive(true);
        Debriefing.Instance.ShowDebriefing();
    }

    /// <summary>
    /// Turns all three platform lights red with a short lifetime as a warning, then spawns the
    /// meteorite at this object's position. ResetPlatformLights restores them.
    /// </summary>
    public void Meteorit()
    {
        for (int i = 0; i < platformLights.Length; i++)
        {
            platformLights[i].startColor = Color.red;
            platformLights[i].startLifetime = .25f;
            platformLights[i].emissionRate = 1;
        }
        Instantiate(meteoritPrefab, transform.position, Quaternion.identity);
        isMeteoritComing = true;
    }

    /// <summary>
    /// Reverses the ice cube's score and amount through ChangeScore with an empty tag. It then
    /// removes its contents from collectedGO and deactivates the cube rather than destroying it.
    /// </summary>
    public void IceCubeDestroy(GameObject iceCube)
    {
        var GO = iceCube.GetComponent<GO_IceCube>();
        ChangeScore(-1 * GO.GO_Score,
            -1 * GO.GO_Amount, string.Empty);
        ReCalculateCollectedGO(GO.containedGO);

        iceCube.SetActive(false);
    }

    public void ResetPlatformLights()
    {
        for (int i = 0; i < platformLights.Length; i++)
        {
            platformLights[i].startColor = platformLightColor0[i];
            platformLights[i].startLifetime = platformLightLifetime0[i];
            platformLights[i].emissionRate = 0;
        }
    }

    //Some things for mission to start
    public void StartGame()
    {
        if (!ScreenFader.Instance.IsItGameLvl())
            return;

        galaxyNumber = PlayerData.Instance.loadedGalaxyNumber();
        missionNumber = PlayerData.Instance.loadedMissionNumber;

        showButtons = false;

        var canvas = route.GetComponent<CanvasGroup>();
        // A mission time of 0 keeps the route still and hidden, so TimeIsUp is never reached.
        if (MissionAddProperties.Instance.GetMissionTime() == 0) //Bonus/Daily missions
        {
            routePathMoving = 0;
            canvas.alpha = 0;
        }
        else
        {
            routePathMoving = Time.fixedDeltaTime / MissionAddProperties.Instance.GetMissionTime();
            canvas.alpha = 1;
        }
        route.transform.FindChild("Time").gameObject.SetActive(false);
        isGameStarted = true;
        startDialogsShown = false;

        if (galaxyNumber == 0 && missionNumber == 2)
        {
            var planetAResource = "Textures/UI/MissionPlanets/1/6";
            var planetBResource = "Textures/UI/MissionPlanets/Station";

            planetA.sprite = Resources.Load<Sprite>(planetAResource);
            planetB.sprite = Resources.Load<Sprite>(planetBResource);
            planetA.transform.parent.gameObject.SetActive(true);
            planetB.transform.parent.gameObject.SetActive(true);
        }
        else if (Application.loadedLevelName == "DailyMission")
        {
            int random = UnityEngine.Random.Range(0, 10);
            int random2 = UnityEngine.Random.Range(0, 10);
            // Keeps the two planets different by shifting the second one step, staying within 0 to
            // 9. A pair of 9 and 9 becomes 9 and 8; 4 and 4 becomes 4 and 5.
            if (random2 == random)
            {
                if (random2 == 9)
                {
                    random2--;
                }
                else
                {
                    random2++;
                }
            }
            var planetAResource = "Textures/UI/MissionPlanets/1/" + random;
            var planetBResource = "Textures/UI/MissionPlanets/1/" + random2;

            planetA.sprite = Resources.Load<Sprite>(planetAResource);
            planetB.sprite = Resources.Load<Sprite>(planetBResource);
            planetA.transform.parent.gameObject.SetActive(true);
            planetB.transform.parent.gameObject.SetActive(true);
        }
        else if (galaxyNumber > 0 && MissionAddProperties.Instance.GetMissionTime() > 0)
        {
            var planetAResource = "Textures/UI/MissionPlanets/" + galaxyNumber.ToString()
                                + "/" + missionNumber.ToString();
            var planetBResource = string.Empty;
            // The next planet is the following mission's. The last mission of a galaxy gets the
            // station instead. With 8 missions, mission 6 shows 7, and mission 7 shows Station.
            if (missionNumber < (PlayerData.missionsInGalaxy[galaxyNumber] - 1))
            {
                planetBResource = "Textures/UI/MissionPlanets/" + galaxyNumber.ToString()
                                + "/" + (missionNumber + 1).ToString();
            }
            else
            { planetBResource = "Textures/UI/MissionPlanets/Station"; }

            planetA.sprite = Resources.Load<Sprite>(planetAResource);
            planetB.sprite = Resources.Load<Sprite>(planetBResource);
            planetA.transform.parent.gameObject.SetActive(true);
            planetB.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            planetA.transform.parent.gameObject.SetActive(false);
            planetB.transform.parent.gameObject.SetActive(false);
        }

        bonusFreezing.SetActive(true);
        for (int i = 0; i < Bonuses.Length; i++)
        {
            Bonuses[i].gameObject.SetActive(true);
        }
        // Galaxy 0 introduces features gradually. Mission 0 has no bonuses and no freeze, mission
        // 1 has freeze only, and mission 2 adds bonus 0.
        if (galaxyNumber == 0)
        {
            Settings_Game.Instance.btn_Help.SetActive(true);
            HowToPlay.Instance.SetCards(missionNumber);
            if (missionNumber == 0)
            {
                Hints.Instance.timeToTapGO = 15;
                Hints.Instance.timeToTapAsteroids = 0;
                bonusFreezing.SetActive(false);
                for (int i = 0; i < Bonuses.Length; i++)
                {
                    Bonuses[i].gameObject.SetActive(false);
                }
            }
            else if (missionNumber == 1)
            {
                Hints.Instance.timeToFreeze = 15;
                Hints.Instance.timeToFreezeGO = 15;
                for (int i = 0; i < Bonuses.Length; i++)
                {
                    Bonuses[i].gameObject.SetActive(false);
                }
            }
            else if (missionNumber == 2)
            {
                Hints.Instance.timeToFreeze = 15;
                Hints.Instance.timeToFreezeGO = 15;
                for (int i = 1; i < Bonuses.Length; i++)
                {
                    Bonuses[i].gameObject.SetActive(false);
                }
            }
        }
        bonusesAmount = PlayerData.Instance.GetBonuses();
        ChangeBonusesAmount(bonusesAmount);

        CreateObj.Instance.Init();
    }

    //Route
    bool returnRoute = false;
    /// <summary>
    /// Hides the route display only if it is visible, so HideHints restores only what was hidden
    /// here.
    /// </summary>
    public void ShowHideRoute()
    {
        if (route.transform.parent.gameObject.activeSelf)
        {
            returnRoute = true;
            route.transform.parent.gameObject.SetActive(false);
        }
    }
}
