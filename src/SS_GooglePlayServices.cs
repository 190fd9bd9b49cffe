using UnityEngine;

#if !UNITY_EDITOR && UNITY_ANDROID
using GooglePlayGames;
#endif

public class SS_GooglePlayServices : MonoBehaviour {
	
	public static SS_GooglePlayServices Instance;


	void Awake()
	{
		Instance = this;
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	public void Init()  {

#if !UNITY_EDITOR && UNITY_ANDROID
        PlayGamesPlatform.Activate();
#endif
	
	}
	

	
	public void InGame_Check_Score (int amount)
	{
	}
	
	public void InGame_Check_GOAmount (int amount)
	{
		
		if (amount >= 100){
			Achievement_Collector_3();
		}
		else if (amount >= 45){
			Achievement_Collector_2();
		}
		else if (amount >= 15){
			Achievement_Collector_1();
		}
	}
	
	
	public void InGame_Check_IceCubeAmount (int amount)
	{
		
		if (amount >= 30){
			Achievement_Builder_3();
		}
		else if (amount >= 20){
			Achievement_Builder_2();
		}
		else if (amount >= 10){
			Achievement_Builder_1();
		}
	}
	
	
	public void Check_MissionTime (int amount){
	}
	
	public void Check_GameTime(int amount)
	{
		if (amount/3600 >= 5)
		{
			Achievement_TrueGamer_1();
		}
		else if (amount/3600 >= 3)
		{
			Achievement_TrueGamer_2();
		}
		else if (amount/3600 >= 1)
		{
			Achievement_TrueGamer_3();
		}
	}
	
	
	void Achievement_Builder_1(){
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress ("ACHIEVEMENT_BUILDER_1_ID", 100.0f, (bool success) => {
			});
		}
	}
	
	void Achievement_Builder_2(){
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress ("ACHIEVEMENT_BUILDER_2_ID", 100.0f, (bool success) => {
			});
		}
	}
	
	void Achievement_Builder_3(){
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress ("ACHIEVEMENT_BUILDER_3_ID", 100.0f, (bool success) => {
			});
		}
	}


    //COLLECTOR
    void Achievement_Collector_1()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress("ACHIEVEMENT_COLLECTOR_1_ID", 100.0f, (bool success) =>
            {
            });
        }
    }

	void Achievement_Collector_2 ()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress ("ACHIEVEMENT_COLLECTOR_2_ID", 100.0f, (bool success) => {
			});
		}
	}

	void Achievement_Collector_3 ()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress ("ACHIEVEMENT_COLLECTOR_3_ID", 100.0f, (bool success) => {
			});
		}
	}



    //TRUE GAMER
	void Achievement_TrueGamer_1 ()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress ("ACHIEVEMENT_TRUEGAMER_1_ID", 100.0f, (bool success) => {
			});
		}
	}
	
	
	void Achievement_TrueGamer_2 ()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress ("ACHIEVEMENT_TRUEGAMER_2_ID", 100.0f, (bool success) => {
			});
		}
	}
	
	
	void Achievement_TrueGamer_3 ()
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress ("ACHIEVEMENT_TRUEGAMER_3_ID", 100.0f, (bool success) => {
			});
		}
	}
	
	
	//GALAXY COMPLETED

	public void GalaxyCompleted (int number) {
		if (Social.localUser.authenticated)
		{
			switch (number)
			{
			case 0:
				Social.ReportProgress ("ACHIEVEMENT_GALAXY_1_ID", 100.0f, (bool success) => {
				});
				break;
			case 1:
				Social.ReportProgress ("ACHIEVEMENT_GALAXY_2_ID", 100.0f, (bool success) => {
				});
				break;
				
			}
		}
	}
	
	
	//LEADERBOARDS
	
    public void PostScoreToLeaderboard(int score)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, "LEADERBOARD_SCORE_ID", (bool success) =>
            {
            });
        }
    }

    public void PostGOToLeaderboard(int score)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, "LEADERBOARD_GO_ID", (bool success) =>
            {
            });
        }
    }

    public void PostIceCubesToLeaderboard(int score)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, "LEADERBOARD_ICECUBES_ID", (bool success) =>
            {
            });
        }
    }
	

	
	public void ShowLeaderboard ()
	{
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
		} 
		else 
		{
			LogIn (true, false);
		}
	}
	
	public void ResetGoogleStatistics ()
	{
	}

	public void LogIn(bool showLeadboard, bool silentMode)
	{
		if (!Social.localUser.authenticated) {
            Social.localUser.Authenticate ((bool success) => {
                if (!success)
                {
                  if (!silentMode)
                    Settings_Game.Instance.Message("LogInFailed");
                }
                else
                {
                    if (showLeadboard)
                    Social.ShowLeaderboardUI();

                }


                    });
		
		}
	}

	
	
	void OnDestroy()
	{

	}
}
