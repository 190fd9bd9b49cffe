/*
 * Picks per-mission settings at scene start from the scene name and the loaded galaxy and mission
 * numbers. These settings are the route progress points where a meteor event fires, the mission
 * time, the dialog shown at the end, and whether hints are on. Update calls
 * gameUI.Instance.Meteorit when the route slider passes the next point, at most once per frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionAddProperties : MonoBehaviour
{
	public static MissionAddProperties Instance;
	Queue<float> meteorits;
	/// <summary>
	/// Stays 200 unless a mission below overrides it.
	/// </summary>
	float missionTime = 200;
	/// <summary>
	/// Stays -1 unless a mission below chooses a dialog, and LastDialog sets it to -2 after showing
	/// it.
	/// </summary>
	int lastDialog = -1;
	bool needHints;

	public float GetMissionTime()
	{
		return missionTime;
	}
	public int GetLastDialog()
	{
		return lastDialog;
	}
	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		int curGLev = PlayerData.Instance.loadedGalaxyNumber();
		int curMLev = PlayerData.Instance.loadedMissionNumber;
		// Every mission queues its points in ascending order, so Peek always returns the next one
		// to reach.
		meteorits = new Queue<float>();
		foreach (Transform t in gameUI.Instance.pnl_Hints.transform)
			t.gameObject.SetActive(false);
		// Scene names are checked before the galaxy number, so Test_Scene is reached only when the
		// galaxy is neither 0 nor 1.
		if (Application.loadedLevelName == "DailyMission")
		{
			meteorits.Enqueue(Random.Range(0.25f, 0.65f));
			lastDialog = 0;
			missionTime = 300;
		}
		else if (Application.loadedLevelName == "PyramidMission")
		{
			needHints = true;
			missionTime = 0;
		}
		else if (curGLev == 0)
		{
			needHints = true;
			switch (curMLev)
			{
				case 0:
					missionTime = 0;
					break;
				case 1:
					missionTime = 0;
					break;
				case 2:
					lastDialog = 1;
					meteorits.Enqueue(0.5f);
					break;
			}
		}
		else if (curGLev == 1)
		{
			switch (curMLev)
			{
				case 0:
					needHints = true;
					break;
				case 1:
					break;
				case 2:
					missionTime = 190;
					break;
				case 3:
					meteorits.Enqueue(0.5f);
					missionTime = 190;
					break;
				case 4:
					meteorits.Enqueue(0.2f);
					meteorits.Enqueue(0.7f);
					missionTime = 190;
					break;
				case 5:
					meteorits.Enqueue(0.2f);
					meteorits.Enqueue(0.5f);
					meteorits.Enqueue(0.8f);
					missionTime = 200;
					break;
				case 6:
					meteorits.Enqueue(0.3f);
					meteorits.Enqueue(0.7f);
					missionTime = 250;
					break;
				case 7:
					meteorits.Enqueue(0.5f);
					missionTime = 140;
					break;
				case 8:
					meteorits.Enqueue(0.65f);
					missionTime = 200;
					break;
				case 9:
					meteorits.Enqueue(0.2f);
					meteorits.Enqueue(0.5f);
					meteorits.Enqueue(0.75f);
					lastDialog = 2;
					missionTime = 300;
					break;
			}
			// Scales only galaxy 1 times: difficulty 2 gives a factor of 1.2, so 190 becomes 228.
			missionTime *= gameUI.Instance.curDifficulty * 0.2f + 0.8f;
		}
		else if (Application.loadedLevelName == "Test_Scene")
		{
			missionTime = 0;
		}
		gameUI.Instance.needHints = needHints;
	}
	void Update()
	{
		if (meteorits.Count > 0 && gameUI.Instance.route.value > meteorits.Peek())
		{
			meteorits.Dequeue();
			gameUI.Instance.Meteorit();
		}
	}
	public void LastDialog()
	{
		gameUI.Instance.pnl_MissionComplete.SetActive(false);
		gameUI.Instance.isMissionComplete = false;
		Settings_Game.Instance.mainScreenCanvas.alpha = 1;
		Settings_Game.Instance.mainScreenCanvas.blocksRaycasts = true;
		Dialogs.Instance.AnotherDialogs(lastDialog);
		lastDialog = -2;
	}
}
