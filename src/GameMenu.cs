/*
 * Runs the main menu. Each child button's first child image spins at its own random speed. The
 * handlers play a tap sound and forward to the settings, player-data and Google Play singletons,
 * mostly by opening a numbered pause panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameMenu : MonoBehaviour
{
    Image[] buttonsCircle;
    float[] rotationSpeed;
    float rotationScale;

    void Awake()
    {
        if (gameUI.Instance == null)
        {
            Destroy(gameObject);
            Application.LoadLevel("SingletonStart");
            return;
        }

        Localization.Instance.MenuButtons_Localization();
    }

    // Use this for initialization
    void Start()
    {
        // Holds one image and one speed per direct child, so every child needs a child of its own
        // carrying an Image.
        buttonsCircle = new Image[transform.childCount];
        rotationSpeed = new float[transform.childCount];

        for (int i = 0; i < buttonsCircle.Length; i++)
        {
            buttonsCircle[i] = transform.GetChild(i).GetChild(0).GetComponent<Image>();
            rotationSpeed[i] = Random.Range(-1.0f, 1.0f);
        }

        // Spin is speed times width/10 degrees per second: on a 1080-pixel-wide screen a speed of
        // 0.5 turns 54 degrees per second.
        rotationScale = Screen.width / 10.0f;
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < buttonsCircle.Length; i++)
        {
            buttonsCircle[i].transform.Rotate(new Vector3(0, 0, Time.deltaTime * rotationSpeed[i] * rotationScale));
        }
    }

    public void PlayBtn()
    {
        SS_GooglePlayServices.Instance.LogIn(false, true);

        SoundEffectsHelper.Instance.TapPlay();
        int openedGalaxy = PlayerData.Instance.GetOpenedGalaxy();
        // Players who have opened any galaxy get panel 6; others get panel 5.
        if (openedGalaxy > 0)
        {
            Settings_Game.Instance.Pause(6);
        }
        else
        {
            Settings_Game.Instance.Pause(5);
        }
    }

    public void ResetMissions()
    {
        SoundEffectsHelper.Instance.TapPlay();
        PlayerData.Instance.ResetAll();
    }

    public void ResetGoogleStatistics()
    {
        SoundEffectsHelper.Instance.TapPlay();
        SS_GooglePlayServices.Instance.ResetGoogleStatistics();
    }

    /// <summary>
    /// The button itself supplies the panel number passed to Pause.
    /// </summary>
    public void ClickBtn(int number)
    {
        SoundEffectsHelper.Instance.TapPlay();
        Settings_Game.Instance.Pause(number);
    }

    public void ShowLeaderboards()
    {
        SS_GooglePlayServices.Instance.ShowLeaderboard();
    }

    public void RateUs()
    {
        Application.OpenURL("market://details?id=com.examplestudio.SpaceScavenger");
    }
}
