/*
 * Shows the logo with the UI hidden and keeps SINGLETONES alive across loads. A tap loads
 * GameMenu, shows the UI and starts Google Play services.
 */
using UnityEngine;

public class Starter : MonoBehaviour {

    public Canvas logoScreen;
    public Canvas UI;

    GameObject singletons;
	void Start () 
    {
        UI.enabled = false;
        logoScreen.enabled = true;
        singletons = GameObject.Find("SINGLETONES");
        if(singletons != null)
            DontDestroyOnLoad(singletons);

        SoundEffectsHelper.Instance.PlayMenuMusic(true);
	}


    public void Tap_logoScreen()
    {
        ScreenFader.Instance.LoadLevel("GameMenu", false);
        UI.enabled = true;
        SS_GooglePlayServices.Instance.Init();
    }
}
