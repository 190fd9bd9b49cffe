/*
 * Runs a swipeable pager of help cards. SetCards picks a set of card prefabs, and CreateCards
 * clones them side by side into mainPnl, each with localized text and a matching indicator dot in
 * sw. Dragging or the arrow buttons change targetCard, and Update then moves mainPnl toward that
 * card's offset while keeping x between -fullWidth and 0. When the motion stops, ResetAnimations
 * plays only the current card's animation and enables only the arrows that have a card to go to.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlay : MonoBehaviour
{
	public static HowToPlay Instance;
	public GameObject howToPlayPnl;
	public RectTransform mainPnl, switchPnl;
	public ScrollRect scroll;
	public Button scrollBtnL, scrollBtnR;
	/// <summary>
	/// Indicator colours: the first marks the current card, and the second (white at alpha 53/255)
	/// marks the rest.
	/// </summary>
	Color green = new Color(1 / 255f * 0, 1 / 255f * 217, 1 / 255f * 148), gray = new Color(1, 1, 1, 53 / 255f);
	bool lerpCard;
	int targetCard;
	float targetPos;
	RectTransform[] cards, sw;
	/// <summary>
	/// Leftmost allowed x offset of mainPnl, equal to the width of all cards but one.
	/// </summary>
	float fullWidth;

	void Awake()
	{
		Instance = this;
	}
	void Update()
	{
		if (mainPnl.anchoredPosition.x > 0)
			mainPnl.anchoredPosition = Vector2.zero;
		else if (mainPnl.anchoredPosition.x < -fullWidth)
			mainPnl.anchoredPosition = new Vector2(-fullWidth, 0);
		if (lerpCard)
		{
			float cur = mainPnl.anchoredPosition.x;
			// The step handed to Utility.CurToReq grows with frame time, at twice the screen width
			// per second.
			mainPnl.anchoredPosition = new Vector2(Utility.CurToReq(mainPnl.anchoredPosition.x, targetPos, Screen.width * 2 * Time.deltaTime), 0);
			// A frame that leaves x unchanged ends the move and restarts the card animations.
			if (cur == mainPnl.anchoredPosition.x)
			{
				lerpCard = false;
				ResetAnimations();
			}
		}
	}
	void CreateCards()
	{
		for (int i = 0; i < cards.Length; i++)
		{
			// The name is read before cloning because Unity appends "(Clone)" to copies, and it
			// forms the localization keys name_0 and name_1.
			string name = cards[i].name;
			cards[i] = Instantiate(cards[i], Vector3.zero, Quaternion.identity) as RectTransform;
			cards[i].SetParent(mainPnl, false);
			cards[i].anchoredPosition = new Vector2(i * cards[i].rect.width, 0);
			cards[i].transform.FindChild("Txt1").GetComponent<Text>().text = Localization.Instance.dict_howToPlay[name + "_0"];
			cards[i].transform.FindChild("Txt2").GetComponent<Text>().text = Localization.Instance.dict_howToPlay[name + "_1"];
			sw[i] = Instantiate(Resources.Load<RectTransform>("Prefabs/UI/HowToPlay/Sw"));
			sw[i].SetParent(scroll.transform.parent.FindChild("Sw"), false);
			// Centres the row of dots under the card: with 4 dots 20 wide and cards 800 wide, dot
			// 0 sits at x 370 and dot 3 at 430, seven dot heights up.
			sw[i].anchoredPosition = new Vector2(cards[i].rect.width / 2 - (sw.Length - 1) * sw[i].rect.width / 2 + i * sw[i].rect.width, sw[i].rect.height * 7);
			if (i == 0)
				sw[i].GetComponent<Image>().color = green;
			else
				sw[i].GetComponent<Image>().color = gray;
		}
		// With 4 cards 800 wide this is 2400, so x stays within [-2400, 0].
		fullWidth = (cards.Length - 1) * cards[0].rect.width;
		mainPnl.anchoredPosition = Vector2.zero;
		ResetAnimations();
	}
	public void DragEnd()
	{
		float x = mainPnl.anchoredPosition.x;
		// Counts card widths dragged past the current card toward the next one: with width 800,
		// targetCard 1 and x -1100, v is 0.375, which is above a quarter, so the target becomes
		// card 2.
		float v = (x - targetCard * -cards[0].rect.width) / -cards[0].rect.width;
		if (v > 1 / 4f)
			targetCard++;
		else if (v < -1 / 4f)
			targetCard--;
		targetPos = targetCard * -cards[0].rect.width;
		lerpCard = true;
		swUpdate();
	}
	public void NextPrev(int summand)
	{
		// Presses are ignored until the current move finishes.
		if (lerpCard) return;
		targetCard += summand;
		targetPos = targetCard * -cards[0].rect.width;
		lerpCard = true;
		swUpdate();
	}
	void swUpdate()
	{
		for (int i = 0; i < sw.Length; i++)
		{
			if (i == targetCard)
				sw[i].GetComponent<Image>().color = green;
			else
				sw[i].GetComponent<Image>().color = gray;
		}
	}
	public void OnDrag()
	{
		StopAnimations();
		lerpCard = false;
	}
	void ResetAnimations()
	{
		if (cards == null) return;
		for (int i = 0; i < cards.Length; i++)
		{
			Animation anim = cards[i].GetComponent<Animation>();
			if (anim != null)
			{
				// Rewinding, sampling and stopping puts each card's animation at its first frame,
				// and then only the current card's animation is played again.
				anim.Rewind();
				anim.Play();
				anim.Sample();
				anim.Stop();
				if (i == targetCard)
					anim.Play();
			}
		}
		// Arrows are disabled on the first and last card.
		scrollBtnL.interactable = targetCard != 0;
		scrollBtnR.interactable = targetCard != cards.Length - 1;
	}
	void StopAnimations()
	{
		if (cards == null) return;
		Animation anim = cards[targetCard].GetComponent<Animation>();
		if (anim != null)
			anim.Stop();
	}
	public void TurnON()
	{
		if (cards == null)
			SetCards(-1);
		howToPlayPnl.SetActive(true);
		if (ScreenFader.Instance.IsItGameLvl())
		{
			Settings_Game.Instance.btn_Pause.GetComponent<Button>().interactable = false;
			Settings_Game.Instance.btn_Help.GetComponent<Button>().interactable = false;
		}
		ResetAnimations();
	}
	public void TurnOff()
	{
		StopAnimations();
	}
	public void SetCards(int option)
	{
		// Old cards and dots are destroyed first, and Unity removes them at the end of the frame.
		cards = null;
		sw = null;
		foreach (Transform t in mainPnl.transform)
			Destroy(t.gameObject);
		foreach (Transform t in switchPnl.transform)
			Destroy(t.gameObject);
		// Option -1 shows every child of the panel and hides Btn_Close, while the other options
		// hide the first four children and show Btn_Close.
		if (option == -1)
		{
			foreach (Transform t in howToPlayPnl.transform)
				t.gameObject.SetActive(true);
			howToPlayPnl.transform.FindChild("Btn_Close").gameObject.SetActive(false);
		}
		else
		{
			for (int i = 0; i < 4; i++)
				howToPlayPnl.transform.GetChild(i).gameObject.SetActive(false);
			howToPlayPnl.transform.FindChild("Btn_Close").gameObject.SetActive(true);
		}
		switch (option)
		{
			case -1:
				cards = Resources.LoadAll<RectTransform>("Prefabs/UI/HowToPlay/Cards");
				break;
			case 0:
				cards = new RectTransform[2];
				cards[0] = Resources.Load<RectTransform>("Prefabs/UI/HowToPlay/Cards/00");
				cards[1] = Resources.Load<RectTransform>("Prefabs/UI/HowToPlay/Cards/02");
				break;
			case 1:
				cards = new RectTransform[4];
				cards[0] = Resources.Load<RectTransform>("Prefabs/UI/HowToPlay/Cards/03");
				cards[1] = Resources.Load<RectTransform>("Prefabs/UI/HowToPlay/Cards/04");
				cards[2] = Resources.Load<RectTransform>("Prefabs/UI/HowToPlay/Cards/05");
				cards[3] = Resources.Load<RectTransform>("Prefabs/UI/HowToPlay/Cards/06");
				break;
			case 2:
				cards = new RectTransform[4];
				cards[0] = Resources.Load<RectTransform>("Prefabs/UI/HowToPlay/Cards/01");
				cards[1] = Resources.Load<RectTransform>("Prefabs/UI/HowToPlay/Cards/07");
				cards[2] = Resources.Load<RectTransform>("Prefabs/UI/HowToPlay/Cards/08");
				cards[3] = Resources.Load<RectTransform>("Prefabs/UI/HowToPlay/Cards/11");
				break;
		}
		if (cards != null)
			sw = new RectTransform[cards.Length];
		// Each new set starts at the first card.
		targetCard = 0;
		CreateCards();
	}
}
