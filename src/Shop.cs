/*
 * Drives a two-page shop panel and its score display. ShopSwitch toggles the target page, and
 * Update slides mainPnl one screen width per second toward it. LoadShopInfo and Check refresh the
 * score text, price colours, button states and bonus counts from PlayerData. Purchases and gifts
 * change PlayerData at once, while changeScore lets Update roll the shown score toward the new
 * total in chunks.
 */
using UnityEngine;
using UnityEngine.UI;


public class Shop : MonoBehaviour
{
	public static Shop Instance; 

	public RectTransform mainPnl;
	private RectTransform pnl1;

	private bool bonusesPage;
	private bool rotate;

	public Text txt_score;
	public Text[] txt_scoreCost;
	public Text[] txt_bonusesAmount;

	private int score;
	private int changeScore;

	private Color defColor = new Color(77f/255f, 210f/255f, 167f/255f);
	private Color redColor = new Color(0.9375f, 0.43359375f, 0.43359375f);


	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		pnl1 = mainPnl.GetChild (1).GetComponent<RectTransform> ();
		// The second child is placed one panel width to the right, so sliding mainPnl left by that
		// width brings it into view.
		pnl1.anchoredPosition += new Vector2 (mainPnl.rect.width, 0);
	}

	void Update()
	{
		if (rotate) 
		{
			if (bonusesPage)
			{
				// The panel slides left until it passes -width, then snaps to exactly -width. The
				// return slide stops once x reaches 1 and snaps to 0.
				if (mainPnl.localPosition.x > - mainPnl.rect.width)
					mainPnl.anchoredPosition -= new Vector2 (Time.deltaTime * Screen.width, 0 );
				else
				{
					rotate = false;
					mainPnl.anchoredPosition = new Vector2(- mainPnl.rect.width, 0 );
				}
			} 
			else 
			{
				if (mainPnl.localPosition.x < 1)
					mainPnl.anchoredPosition += new Vector2 (Time.deltaTime * Screen.width, 0 );
				else
				{
					rotate = false;
					mainPnl.anchoredPosition = new Vector2 (0, 0);
				}
			}
		}

		if (changeScore != 0)
		{
			int sign = (int)Mathf.Sign (changeScore);
			// The chunk size follows the magnitude of the change. For example, -1250 goes -1000,
			// -100, -100, then -10 five times, taking eight frames.
			if (Mathf.Abs (changeScore)/1000 > 0)
			{
				score += sign * 1000;
				changeScore -= sign * 1000;
			}
			else if (Mathf.Abs (changeScore) / 100 > 0)
			{
				score += sign*100;
				changeScore -= sign*100;
			}
			else if (Mathf.Abs (changeScore) / 10 > 0)
			{
				score += sign*10;
				changeScore -= sign*10;
			}
			else
			{
				score += sign;
				changeScore -= sign;
			}
			txt_score.text = score.ToString (); 
		}
	}

	public void ShopSwitch()
	{
		SoundEffectsHelper.Instance.TapPlay ();

		bonusesPage = !bonusesPage;
		// Score and prices reload only when switching to the bonuses page.
		if (bonusesPage)
			LoadShopInfo ();
		rotate = true;
	}

	public void LoadShopInfo()
	{
		score = PlayerData.Instance.GetScore();
		txt_score.text = score.ToString ();

		Check ();
	}
	public void Check()
	{
		for (int i = 0; i < txt_scoreCost.Length; i++) 
		{
			// Prices are parsed back from the label text, so each cost label must hold a plain
			// integer. The button toggled is the one on the label's parent.
			if (int.Parse (txt_scoreCost [i].text) <= PlayerData.Instance.GetScore ())
			{
				txt_scoreCost [i].color = defColor;
				txt_scoreCost [i].transform.parent.GetComponent<Button> ().interactable = true;
			}
			else
			{
				txt_scoreCost [i].color = redColor;
				txt_scoreCost [i].transform.parent.GetComponent<Button> ().interactable = false;
			}
		}
		ShowBonusesAmount ();
	}

	public void BuyBonus(int number)
	{
		// Increase number of Bonuses
		int[] t = PlayerData.Instance.GetBonuses ();
		// Bonus counts use the same index as the price labels. The stored score drops at once, and
		// the display follows through changeScore.
		t[number]++;
		PlayerData.Instance.SaveBonuses (t);
		int cost = int.Parse (txt_scoreCost[number].text);
		PlayerData.Instance.AddScore (- cost);
		changeScore -= cost;
		SoundEffectsHelper.Instance.Buy ();

		Check ();
	}
	/// <summary>
	/// Adds amount bonuses without touching the score, then refreshes the labels.
	/// </summary>
	public void BuyBonusForMoney(int number, int amount)
	{
		int[] t = PlayerData.Instance.GetBonuses ();
		t[number] += amount;
		PlayerData.Instance.SaveBonuses(t);

		SoundEffectsHelper.Instance.Buy ();
		Check ();
	}

	private void ShowBonusesAmount()
	{
		int[] temp = PlayerData.Instance.GetBonuses ();
		for (int i = 0; i < txt_bonusesAmount.Length; i++)
		{
			// The stored bonus array must have at least as many entries as there are labels.
			txt_bonusesAmount [i].text = temp[i].ToString();
		}
	}

	public void Gift()
	{
		PlayerData.Instance.AddScore (5000);
		// The 5000 is stored at once and counted up on screen by Update.
		changeScore += 5000;
		Check ();
	}

	public void BuySoundtrack()
	{
		// Opens an external store page in the system browser.
		Application.OpenURL ("https://play.google.com/store/music/artist/example?id=ARTIST_ID");
	}
}
