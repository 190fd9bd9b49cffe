/*
 * Shows the end-of-mission summary and routes the player onward. ShowDebriefing resets the panel
 * and builds four localized lines as character arrays. FixedUpdate then types them out one
 * character every fifth fixed step, line after line, and calls BonusCheck once all are shown.
 * TapScreen either skips the typing or, once it is finished, opens the last dialog or calls
 * OpenNewMissions, which saves progress and loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Debriefing : MonoBehaviour {
	#region refs
	public static Debriefing Instance;

	public Text txt_Score;
	public Text txt_go_Amount;
	public Text txt_iceCube_Created;
	public Text txt_elapsedTime;
	public GameObject bonusFolder;
	#endregion

	private char[] score;
	private char[] go_Amount;
	private char[] iceCube_Created;
	private char[] elapsedTime;
	private int index;
	private int skipper;
	private int intElapsedTime;
	/// <summary>
	/// Set once all text is shown, whether typed out or skipped; after that FixedUpdate stops and
	/// the next TapScreen moves on.
	/// </summary>
	private bool wasTapped;

	void Awake () {
		Instance=this;
	}

	void Start () {
		
	}
	
	void Update () {
		
	}

	void FixedUpdate()
	{
	if (!wasTapped)
	{
		if (skipper%5==0)
		{
			// One running index spans all four arrays: with a 10-character score line, index 0–9
			// writes score and index 10 writes go_Amount[0].
			if (index<score.Length)
			{
				txt_Score.text+=score[index];
			}
			else if (index-score.Length<go_Amount.Length)
			{
				txt_go_Amount.text+=go_Amount[index-score.Length];
			}
			else if (index-score.Length-go_Amount.Length<iceCube_Created.Length)
			{
				txt_iceCube_Created.text+=iceCube_Created[index-score.Length-go_Amount.Length];
			}
			else if (index-score.Length-go_Amount.Length-iceCube_Created.Length<elapsedTime.Length)
			{
				txt_elapsedTime.text+=elapsedTime[index-score.Length-go_Amount.Length-iceCube_Created.Length];
			}
			else
			{
				wasTapped=true;
				BonusCheck();
			}
			index++;
		}
		skipper++;
	}
	}

	public void ShowDebriefing()
	{
		// FixedUpdate does not run while timeScale is 0, so the typing effect depends on this
		// reset.
		Time.timeScale=1;
		SoundEffectsHelper.Instance.MeteoritAlarmDestroy();
		bonusFolder.SetActive(false);
		index=0;
		skipper=0;
		wasTapped=false;
		intElapsedTime=(int)Time.timeSinceLevelLoad;
		txt_Score.text=string.Empty;
		txt_go_Amount.text=string.Empty;
		txt_iceCube_Created.text=string.Empty;
		txt_elapsedTime.text=string.Empty;
		// Sampling each clip at time 0 puts the animated objects back at their first frame before
		// the panel is shown again.
		txt_Score.GetComponent<Animation>().clip.SampleAnimation(txt_Score.gameObject, 0);
		bonusFolder.GetComponent<Animation>().clip.SampleAnimation(bonusFolder.gameObject, 0);
		score=(Localization.Instance.Dict_Debriefing("SCORE")+"\t\t"+gameUI.Instance.GetScore()).ToCharArray();
		go_Amount=(Localization.Instance.Dict_Debriefing("COLLECTED ALIENS")+"\t\t"+gameUI.Instance.GetAmountGO()).ToCharArray();
		iceCube_Created=(Localization.Instance.Dict_Debriefing("ICE CUBES CREATED")+"\t\t"+gameUI.Instance.GetAmountIceCubes()).ToCharArray();
		elapsedTime=(Localization.Instance.Dict_Debriefing("ELAPSED TIME")+"\t\t"+intElapsedTime+Localization.Instance.Dict_Debriefing("sec.")).ToCharArray();
	}
	private void BonusCheck()
	{
		int curDificulty=gameUI.Instance.curDifficulty;
		// The multiplier badge appears only for a win on a difficulty above 1.
		if(curDificulty>1 && gameUI.Instance.isWinner)
		{
			bonusFolder.transform.FindChild("Txt_Multiplier").GetComponent<Text>().text="X"+curDificulty;
			bonusFolder.SetActive(true);
		}

	}
	public void TapScreen()
	{
		if (wasTapped)
		{
			if (MissionAddProperties.Instance.GetLastDialog()!=-1 && gameUI.Instance.isWinner)
			{
				MissionAddProperties.Instance.LastDialog();
			}
			else
			{
				OpenNewMissions();
			}
		}
		else
		{
			txt_Score.text=new string(score);
			txt_go_Amount.text=new string(go_Amount);
			txt_iceCube_Created.text=new string(iceCube_Created);
			txt_elapsedTime.text=new string(elapsedTime);
			wasTapped=true;
			BonusCheck();
		}
	}
	public void OpenNewMissions()
	{
		//check status:done or failed
		int curGalaxy=gameUI.Instance.galaxyNumber;
		int curMission=gameUI.Instance.missionNumber;
		if (gameUI.Instance.isWinner)
		{
			if (Application.loadedLevelName!="DailyMission")
			{
				//check last mission in galaxy
				if (curMission<PlayerData.missionsInGalaxy[curGalaxy]-1)
				{
					if (curGalaxy==0)
					{
						ScreenFader.Instance.LoadLevel(curGalaxy, curMission+1, true);
					}
					else
					{
						ScreenFader.Instance.LoadLevel("SelectMission", true);
					}
				}
				else 
				{
					//open new galaxy for the first time
					if (curGalaxy==0 && PlayerData.Instance.GetOpenedGalaxy()==0)
					{
						PlayerData.Instance.SaveOpenedGalaxy(1);
						for(int i=0;i<PlayerData.missionsInGalaxy[0];i++)
						{
							PlayerData.Instance.SaveMissionStatus(0, i, 0);
						}
					}
					SS_GooglePlayServices.Instance.GalaxyCompleted(curGalaxy);
					ScreenFader.Instance.LoadLevel("SelectMission", true);
				}
				//saving best difficulty reached
				if (gameUI.Instance.curDifficulty>PlayerData.Instance.GetMissionStatus(curGalaxy,curMission))
				{
					PlayerData.Instance.SaveMissionStatus(curGalaxy,curMission,gameUI.Instance.curDifficulty);
				}
			}
			else
			{
				// A daily win adds 3, 1 and 2 to the three bonus counters, stores the current time
				// and starts a countdown just under one day.
				int[] dailyBonuses=PlayerData.Instance.GetBonuses();
				dailyBonuses[0]=dailyBonuses[0]+3;
				dailyBonuses[1]=dailyBonuses[1]+1;
				dailyBonuses[2]=dailyBonuses[2]+2;	
				PlayerData.Instance.SaveBonuses(dailyBonuses);

				PlayerData.Instance.SaveTime();
				System.TimeSpan dayTime= new System.TimeSpan(23,59,59);
				PlayerData.Instance.SaveDailyTimer(dayTime);
				ScreenFader.Instance.LoadLevel("GameMenu", true);
			}
		}
		else
		{
			ScreenFader.Instance.LoadLevel("GameMenu", true);
		}
	}

}
