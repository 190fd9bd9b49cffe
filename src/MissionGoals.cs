/*
 * Builds the goal table for the loaded mission, mapping object tags, or "score", to the count
 * required. The same dictionary is cleared and refilled on every call, so a table returned earlier
 * changes when GetMissionGoals is called again. Daily missions draw a random target for every tag
 * in MyObjects.GO_tags, which must already be filled. Galaxy 1 targets are then scaled by
 * difficulty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionGoals : MonoBehaviour
{
	public static MissionGoals Instance;
	Dictionary<string, int> missionGoals;
	
	void Awake()
	{
		Instance = this;
	}
	void Start()
	{
		missionGoals = new Dictionary<string, int>();
	}
	void Update()
	{
	}

	public Dictionary<string, int> GetMissionGoals()
	{
		int curGLev = PlayerData.Instance.loadedGalaxyNumber();
		int curMLev = PlayerData.Instance.loadedMissionNumber;
		missionGoals.Clear();
		if (Application.loadedLevelName == "DailyMission")
		{
			// Random.Range with int bounds excludes the upper one, so each target is 2 to 4, and a
			// tag repeated in GO_tags would make Add throw.
			for (int i = 0; i < MyObjects.GO_tags.Length; i++)
				missionGoals.Add(MyObjects.GO_tags[i], Random.Range(2, 5));
		}
		else if (Application.loadedLevelName == "Test_Scene")
		{
			missionGoals.Add("vaza", 2);
		}
		else if (curGLev == 0)
		{
			// Galaxy 0 targets are used as listed, without difficulty scaling.
			switch (curMLev)
			{
				case 0:
					missionGoals.Add("bowling", 3);
					break;
				case 1:
					missionGoals.Add("elefant", 5);
					missionGoals.Add("bowling", 3);
					break;
				case 2:
					missionGoals.Add("elefant", 3);
					missionGoals.Add("hedgehog", 2);
					missionGoals.Add("bowling", 2);
					break;
			}
		}
		else if (curGLev == 1)
		{
			switch (curMLev)
			{
				case 0:
					missionGoals.Add("vaza", 14);
					break;
				case 1:
					missionGoals.Add("pear", 5);
					missionGoals.Add("bowling", 2);
					missionGoals.Add("hedgehog", 1);
					missionGoals.Add("elefant", 1);
					break;
				case 2:
					missionGoals.Add("pillow", 6);
					missionGoals.Add("elefant", 2);
					missionGoals.Add("bowling", 2);
					missionGoals.Add("hedgehog", 1);
					break;
				case 3:
					missionGoals.Add("vaza", 5);
					missionGoals.Add("pillow", 2);
					missionGoals.Add("pear", 2);
					missionGoals.Add("bowling", 1);
					missionGoals.Add("hedgehog", 1);
					break;
				case 4:
					missionGoals.Add("carrot", 5);
					missionGoals.Add("bowling", 2);
					missionGoals.Add("vaza", 2);
					missionGoals.Add("pillow", 1);
					break;
				case 5:
					missionGoals.Add("elefant", 2);
					missionGoals.Add("bowling", 2);
					missionGoals.Add("carrot", 2);
					missionGoals.Add("hedgehog", 2);
					missionGoals.Add("pillow", 2);
					break;
				case 6:
					missionGoals.Add("score", 500);
					break;
				case 7:
					missionGoals.Add("bowling", 8);
					missionGoals.Add("carrot", 2);
					missionGoals.Add("hedgehog", 2);
					missionGoals.Add("pear", 1);
					break;
				case 8:
					missionGoals.Add("amka", 5);
					missionGoals.Add("elefant", 3);
					missionGoals.Add("pillow", 2);
					missionGoals.Add("hedgehog", 1);
					missionGoals.Add("pear", 1);
					break;
				case 9:
					missionGoals.Add("score", 800);
					missionGoals.Add("bowling", 3);
					missionGoals.Add("vaza", 3);
					missionGoals.Add("elefant", 3);
					missionGoals.Add("amka", 2);
					missionGoals.Add("carrot", 2);
					missionGoals.Add("pillow", 2);
					missionGoals.Add("hedgehog", 2);
					missionGoals.Add("pear", 2);
					break;
			}
			// Score goals round down to a multiple of 50: at difficulty 2 their factor is 2.3, so
			// 800 becomes 1840 and then 1800. Item counts round up: at difficulty 2 their factor
			// is 1.85, so 14 becomes 25.9 and then 26.
			float d = gameUI.Instance.curDifficulty;
			// Keys are copied to a list so that values can be rewritten while looping.
			foreach (var key in missionGoals.Keys.ToList())
				if (key == "score")
					missionGoals[key] = (int)(missionGoals[key] * (0.05f * d * d + 1.15f * d - 0.2f) / 50) * 50;
				else
					missionGoals[key] = Mathf.CeilToInt(missionGoals[key] * (0.15f * d * d + 0.4f * d + 0.45f));
		}
		return missionGoals;
	}
}
