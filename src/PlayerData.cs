/*
 * Keeps the player's progress, settings and purchases in PlayerPrefs under fixed keys and posts
 * each updated total to the leaderboard service. On first run Awake wipes the prefs and grants one
 * asteroids bonus before marking the run. Mission progress is an integer per galaxy and mission, 0
 * meaning unplayed; GetLastMission turns it into the first unplayed mission, which MissionMenu and
 * ScreenFader use to open the map. SaveProgress folds a finished level's gameUI counters into the
 * stored totals.
 */
using System;
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    public static PlayerData Instance;

    public static int Galaxies = 2;
    /// <summary>
    /// Indexed directly by galaxy number, so galaxy 1 has 10 missions.
    /// </summary>
    public static int[] missionsInGalaxy = new int[] { 3, 10 };
    public int loadedMissionNumber;


    // Get data

    public float GetFXVolume()
    {
        return PlayerPrefs.GetFloat("FXVolume");
    }

    public float GetMusicVolume()
    {
        return PlayerPrefs.GetFloat("MusicVolume");
    }

    public int GetMissionStatus(int campaign, int number)
    {
        // The key is the prefix followed by both numbers, e.g. galaxy 1 mission 4 reads
        // "missionStatus14"; an unsaved mission reads 0.
        return PlayerPrefs.GetInt("missionStatus" + campaign + number);
    }

    /// <summary>
    /// Returns the first mission with status 0, e.g. statuses 2, 1, 0 give 2; if none is 0 it
    /// returns the last index, 9 for galaxy 1.
    /// </summary>
    public int GetLastMission(int campaign) {
        for (int i = 0; i < missionsInGalaxy[campaign]; i++) {
            if (GetMissionStatus(campaign, i) == 0) {
                return i;
            }
        }
        return missionsInGalaxy[campaign]-1; // last mission if the player has gone through the galaxy
    }

    public int GetOpenedGalaxy()
    {
        return PlayerPrefs.GetInt("openedGalaxy");
    }

    public int[] GetBonuses()
    {
        int[] temp = new int[3];
        temp[0] = PlayerPrefs.GetInt("asteroidsBonus");
        temp[1] = PlayerPrefs.GetInt("shrinkerBonus");
        temp[2] = PlayerPrefs.GetInt("slowdownBonus");
        return temp;
    }

    public int GetScore()
    {
        return PlayerPrefs.GetInt("Score");
    }

    public int GetAmountGO()
    {
        return PlayerPrefs.GetInt("Amount_GO");
    }

    public int GetAmountIceCubes()
    {
        return PlayerPrefs.GetInt("Amount_IceCubes");
    }

    public float GetTotalTime()
    {
        return PlayerPrefs.GetFloat("TotalTime");
    }

    public long GetTime()
    {
        // Parses the string SaveTime writes, a DateTime in binary form, so SaveTime must have run
        // first.
        return Convert.ToInt64(PlayerPrefs.GetString("CurrTime"));
    }

    public TimeSpan GetDailyTimer()
    {
        // An empty string means no timer was saved and yields a zero span; otherwise the string
        // holds ticks.
        string temp = PlayerPrefs.GetString("DailyTimer");
        if (temp != string.Empty)
            return TimeSpan.FromTicks(Convert.ToInt64(temp));
        else return TimeSpan.Zero;
    }

    public int loadedGalaxyNumber() {
        // Reads the scene name's last character as a digit, so "ss_2" gives 2; a non-digit gives
        // -1.
        return (int)Char.GetNumericValue(Application.loadedLevelName[Application.loadedLevelName.Length - 1]);
    }

    public bool IsNoAds_Purchased()
    {
        // A purchase counts once its key exists; the stored value is never read.
        return PlayerPrefs.HasKey("IsNoAds_Purchased");
    }

    public bool IsScoreDoubler_Purchased()
    {
        return PlayerPrefs.HasKey("IsScoreDoubler_Purchased");
    }

    public bool IsOpenAllMissions_Purchased()
    {
        return PlayerPrefs.HasKey("IsOpenAllMissions_Purchased");
    }

    public bool IsTurnOffHints()
    {
        return PlayerPrefs.GetInt("TurnOffHints") == 1;
    }


    // Saves

    void Awake()
    {
        Instance = this;

        // for first run 
        if (!PlayerPrefs.HasKey("FirstRun"))
        {
            ResetAll();
        }
        // Written after ResetAll because DeleteAll would remove it; later launches skip the reset.
        PlayerPrefs.SetInt("FirstRun", 1);
    }

    public void ResetAll()
    {
        // Clears every key, FirstRun included, then starts with one asteroids bonus and none of
        // the others.
        PlayerPrefs.DeleteAll();
        SaveBonuses(new int[] {1, 0, 0});
    }

    void Start()
    {
    }

    void Update()
    {

    }

    public void SaveFXVolume(float value)
    {
        PlayerPrefs.SetFloat("FXVolume", value);
    }

    public void SaveMusicVolume(float value)
    {
        PlayerPrefs.SetFloat("MusicVolume", value);
    }

    public void SaveMissionStatus(int campaign, int mission, int value)
    {
        PlayerPrefs.SetInt("missionStatus" + campaign + mission, value);
    }

    public void SaveOpenedGalaxy(int value)
    {
        PlayerPrefs.SetInt("openedGalaxy", value);
    }

    public void SaveBonuses(int[] value)
    {
        // Only a three-element array is saved, in the order asteroids, shrinker, slowdown; any
        // other length logs an error and stores nothing.
        if (value.Length == 3)
        {
            PlayerPrefs.SetInt("asteroidsBonus", value[0]);
            PlayerPrefs.SetInt("shrinkerBonus", value[1]);
            PlayerPrefs.SetInt("slowdownBonus", value[2]);
        }
        else
        {
            Debug.LogError("There are 3 bonuses!!!");
        }
    }

    public void AddScore(int value)
    {
        // Read, add and write, then post the new total rather than the increment.
        PlayerPrefs.SetInt("Score", GetScore() + value);
        SS_GooglePlayServices.Instance.PostScoreToLeaderboard(GetScore());
    }

    public void AddAmount_GO(int value)
    {
        PlayerPrefs.SetInt("Amount_GO", GetAmountGO() + value);
        SS_GooglePlayServices.Instance.PostGOToLeaderboard(GetAmountGO());
    }

    public void AddAmount_IceCubes(int value)
    {
        PlayerPrefs.SetInt("Amount_IceCubes", GetAmountIceCubes() + value);
        SS_GooglePlayServices.Instance.PostIceCubesToLeaderboard(GetAmountIceCubes());
    }

    public void AddTotalTime(float value) {
        PlayerPrefs.SetFloat("TotalTime", GetTotalTime() + value);
        SS_GooglePlayServices.Instance.Check_GameTime((int)GetTotalTime());
    }

    public void SaveTime()
    {
        PlayerPrefs.SetString("CurrTime", System.DateTime.Now.ToBinary().ToString());
    }

    public void SaveDailyTimer(TimeSpan timer)
    {
        PlayerPrefs.SetString("DailyTimer", timer.Ticks.ToString());
    }

    /// <summary>
    /// The level's score is multiplied by the chosen difficulty, so 500 points on difficulty 2 add
    /// 1000.
    /// </summary>
    public void SaveProgress()
    {
        // Adding score
        AddScore(gameUI.Instance.GetScore() * gameUI.Instance.curDifficulty);

        // Adding amount of GO
        AddAmount_GO(gameUI.Instance.GetAmountGO());

        // Adding amount of IceCubes
        AddAmount_IceCubes(gameUI.Instance.GetAmountIceCubes());

        // Adding time
        if (MissionAddProperties.Instance != null)
        {
            // Play time is added in whole seconds since the level loaded, and only when
            // MissionAddProperties exists.
            AddTotalTime(Mathf.Round(Time.timeSinceLevelLoad));
        }

        // List of GO
        foreach (var i in gameUI.Instance.GetListGO())
        {
            // Each GO type keeps its own counter keyed by name, raised by this level's count.
            PlayerPrefs.SetInt(i.Key, PlayerPrefs.GetInt(i.Key) + gameUI.Instance.GetListGO()[i.Key]);
        }
    }

    public void Set_NoAds_Purchased()
    {
        // The flag is written once; later calls leave it unchanged.
        if (!PlayerPrefs.HasKey("IsNoAds_Purchased"))
        {
            PlayerPrefs.SetInt("IsNoAds_Purchased", 1);
        }
    }

    public void Set_ScoreDoubler_Purchased()
    {
        if (!PlayerPrefs.HasKey("IsScoreDoubler_Purchased"))
        {
            PlayerPrefs.SetInt("IsScoreDoubler_Purchased", 1);
        }
    }

    public void Set_OpenAllMissions_Purchased()
    {
        if (!PlayerPrefs.HasKey("IsOpenAllMissions_Purchased"))
        {
            PlayerPrefs.SetInt("IsOpenAllMissions_Purchased", 1);
        }
    }

    public void Set_TurnOffHints(bool on)
    {
        // Stored as 1 or 0 so IsTurnOffHints can compare with 1.
        if (on) 
            PlayerPrefs.SetInt("TurnOffHints", 1);
        else
            PlayerPrefs.SetInt("TurnOffHints", 0);
    }
}
