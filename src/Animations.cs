/*
 * Counts the debriefing score up on screen. Multiplier sets the starting score and a bonus based
 * on difficulty, and Update then moves that bonus into the shown score one chunk per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Animations : MonoBehaviour 
{
	private int addScore;
	private int score;
	private string scoreTxt;

	void Start()
	{
		
	}

	void Update()
	{
		if (addScore > 0) 
		{
			// The step shrinks with the remainder, so big bonuses finish fast. For example, 250
			// goes up by 100, then 100, then 10 five times.
			if (addScore / 100 > 0) 
			{
				score += 100;
				addScore -= 100;
			} 
			else if (addScore / 10 > 0) 
			{
				score += 10;
				addScore -= 10;
			}
			else 
			{
				score += 1;
				addScore -= 1;
			}
			Debriefing.Instance.txt_Score.text = scoreTxt + score;
		}
	}


	public void Multiplier()
	{
		addScore = 0;
		score = gameUI.Instance.GetScore ();
		scoreTxt = Localization.Instance.Dict_Debriefing ("SCORE")+"\t\t";

		Debriefing.Instance.txt_Score.GetComponent<Animation> ().Play ();

		// At curDifficulty 1 the bonus is zero. At 3, a score of 500 gains 1000.
		addScore = score * (gameUI.Instance.curDifficulty - 1);
	}

	/// <summary>
	/// Only 0 and 1 map to a sound; any other number plays nothing.
	/// </summary>
	public void PlaySound(int number)
	{
		switch (number) 
		{
			case 0:
			{
				SoundEffectsHelper.Instance.Stamp ();
				break;
			}
			case 1:
			{
				SoundEffectsHelper.Instance.Buy ();
				break;
			}
		}
	}
}
