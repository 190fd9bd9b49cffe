/*
 * Drives an encyclopedia screen with two parts: a top carousel of three cards, and a bottom strip
 * of small stamps, one per entry. Awake builds the entry table, and Start creates the cards and
 * stamps from it. Drag and tap callbacks set targets that Update animates toward. When a card
 * swipe settles, Update shifts curCard, rebuilds the three cards around it and slides the stamp
 * strip to the matching stamp. curCard links the two views, and both read the info table.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wiki : MonoBehaviour
{

	public static Wiki Instance;

	public RectTransform mainPnl, bottomPnl;
    public ScrollRect topScroll, bottomScroll;
	bool lerpCard, lerpStamp;
	float targetCard, targetStampPos;

	/// <summary>
	/// Index into info of the entry shown on the centre card, card[1]; it is kept in
	/// 0..info.Length-1.
	/// </summary>
	int curCard = 3;
	/// <summary>
	/// Countdown in seconds until the stamp strip snaps back to curCard. Any value of -5 or below
	/// disables it until StampDragEnd resets it.
	/// </summary>
	float timer = 2;
    bool firstStart = true;
	/// <summary>
	/// Slot 0 is the left neighbour, slot 1 the centre card and slot 2 the right neighbour.
	/// </summary>
	RectTransform[] card = new RectTransform[3];

	RectTransform[] stamp;
	float oneStampSize, allStampSize;

	/// <summary>
	/// Each entry holds seven strings. Slots 0-4 are the texts copied into a card's "Info"
	/// children, slot 5 is the sprite name under Textures/UI/Monstroclopedia, and slot 6 is a
	/// category letter: "A", "H" or "D".
	/// </summary>
	string[][] info = new string[12][];

	void Awake ()
	{
		Instance = this;

		info[0] = new string[]
		{ Localization.Instance.Dict_Wiki("Кусака"),
			Localization.Instance.dict_wikiInfo["Кусака"],
			Localization.Instance.Dict_Wiki("Crytony"),
			Localization.Instance.Dict_Wiki("Unknown"),
			"25",
			"elefant", "A"
		};

		info[1] = new string[]
		{ Localization.Instance.Dict_Wiki("Космопузик"),
			Localization.Instance.dict_wikiInfo["Космопузик"],
			Localization.Instance.Dict_Wiki("Gastrit"),
			Localization.Instance.Dict_Wiki("No abilities"),
			"20",
			"bowling", "A"
		};

		info[2] = new string[]
		{ Localization.Instance.Dict_Wiki("Космокапля"),
			Localization.Instance.dict_wikiInfo["Космокапля"],
			Localization.Instance.Dict_Wiki("Tieksaran"),
			Localization.Instance.Dict_Wiki("Teleportation"),
			"30",
			"pear", "A"
		};
		
		info[3] = new string[]
		{ Localization.Instance.Dict_Wiki("Космоваза"),
			Localization.Instance.dict_wikiInfo["Космоваза"],
			Localization.Instance.Dict_Wiki("Charmon"),
			Localization.Instance.Dict_Wiki("Velcro"),
			"15",
			"vaza", "A"
		};
		
		info[4] = new string[]
		{ Localization.Instance.Dict_Wiki("Космоёж"),
			Localization.Instance.dict_wikiInfo["Космоёж"],
			Localization.Instance.Dict_Wiki("Unknown"),
			Localization.Instance.Dict_Wiki("Fighter"),
			"65",
			"hedgehog", "A"
		};
		
		info[5] = new string[]
		{ Localization.Instance.Dict_Wiki("Надувала"),
			Localization.Instance.dict_wikiInfo["Надувала"],
			Localization.Instance.Dict_Wiki("Pluvalor"),
			Localization.Instance.Dict_Wiki("Enlarger"),
			"45",
			"amka", "A"
		};
		
		info[6] = new string[]
		{ Localization.Instance.Dict_Wiki("Космофиксер"),
			Localization.Instance.dict_wikiInfo["Космофиксер"],
			Localization.Instance.Dict_Wiki("Stonewill"),
			Localization.Instance.Dict_Wiki("Petrify"),
			"45",
			"pillow", "A"
		};
		
		info[7] = new string[]
		{ Localization.Instance.Dict_Wiki("Космоовощ"),
			Localization.Instance.dict_wikiInfo["Космоовощ"],
			Localization.Instance.Dict_Wiki("Earth"),
			Localization.Instance.Dict_Wiki("Fast Grower"),
			"20",
			"carrot", "A"
		};

        // "H" entries put a localized text in slot 4, which the card labels "Rank" instead of a
        // price.
        info[8] = new string[]
        { Localization.Instance.Dict_Wiki("Captain"),
            Localization.Instance.dict_wikiInfo["Captain"],
            Localization.Instance.Dict_Wiki("Earth"),
            Localization.Instance.Dict_Wiki("Boss"),
            Localization.Instance.Dict_Wiki("General"),
            "Commander_normal", "H"
        };

        info[9] = new string[]
        { Localization.Instance.Dict_Wiki("Pilot"),
            Localization.Instance.dict_wikiInfo["Pilot"],
            Localization.Instance.Dict_Wiki("Venus"),
            Localization.Instance.Dict_Wiki("Pilot"),
            Localization.Instance.Dict_Wiki("Scavenger"),
            "Pilot_normal", "H"
        };

        // "D" entries carry a plain price string and hide the card's 4th panel.
        info[10] = new string[]
        { Localization.Instance.Dict_Wiki("Scavenger-2387"),
            Localization.Instance.dict_wikiInfo["Scavenger-2387"],
            "---",
            "---",
            "65 425",
            "Platform_icon", "D"
        };

        info[11] = new string[]
        { Localization.Instance.Dict_Wiki("Disintegrator-3000"),
            Localization.Instance.dict_wikiInfo["Disintegrator-3000"],
            "---",
		    "---",
		    "24 125",
            "Desintegrator_icon", "D"
        };
    }

	void Start ()
	{
		// Sized here rather than at the field so it matches info, which Awake has already filled.
		stamp = new RectTransform[info.Length];

		CreateCards ();
		CreateStamps ();
	}

	void Update ()
	{
	    if (firstStart)
        {
            // Runs the first stamp snap once the whole screen has moved to x >= 0.
            if (this.transform.GetComponent<RectTransform>().anchoredPosition.x >= 0)
            {
                LerpStamp();
                firstStart = false;
            }
        }

		// Keeps a drag from pulling the carousel more than one panel width either way.
		if (mainPnl.anchoredPosition.x > mainPnl.rect.width)
        {
			mainPnl.anchoredPosition = new Vector2 (mainPnl.rect.width, 0);
		}
		if (mainPnl.anchoredPosition.x < -mainPnl.rect.width)
        {
			mainPnl.anchoredPosition = new Vector2 (-mainPnl.rect.width, 0);
		}

		if (lerpCard) {
			float old = mainPnl.anchoredPosition.x;
			mainPnl.anchoredPosition = new Vector2 (Utility.CurToReq (mainPnl.anchoredPosition.x, targetCard, 3 * Screen.width * Time.deltaTime), 0);

			// When a CurToReq step leaves x unchanged, the carousel has reached targetCard. A
			// positive target shows the left card, so curCard goes back one.
			if (old == mainPnl.anchoredPosition.x) {
				lerpCard = false;
				if (targetCard > 0)
					curCard--;
				else if (targetCard < 0)
					curCard++;

				// Wraps around the ends, so moving left from entry 0 lands on 11 and moving right
				// from 11 lands on 0.
				if (curCard < 0) {
					curCard = info.Length - 1;
				} else if (curCard > info.Length - 1) {
					curCard = 0;
				}

				// Rebuilds the cards around the new curCard; this also resets mainPnl to zero.
				CreateCards ();
				LerpStamp ();
			}
		}

		if (lerpStamp) {
			float old = bottomPnl.anchoredPosition.x;
			bottomPnl.anchoredPosition = new Vector2 (Utility.CurToReq (bottomPnl.anchoredPosition.x, targetStampPos, 3 * Screen.width * Time.deltaTime), 0);

			if (old == bottomPnl.anchoredPosition.x)
				lerpStamp = false;
		}

		if (timer > 0) {
			timer -= Time.deltaTime;
		} else if (timer > -5) {
			LerpStamp ();
			timer = -10;
		}
	}

	void CreateCards ()
	{
		for (int i = 0; i < card.Length; i++) {
			if (card[i] != null) {
				// A card within 5 units of the centre is kept as the new centre; the side cards
				// are destroyed.
				if (card[i].anchoredPosition.x <= 5 && card[i].anchoredPosition.x >= -5)
					continue;
				Destroy (card[i].gameObject);
			}
		}

		// Assumes child 0 of mainPnl is the card kept at the centre.
		card [1] = mainPnl.GetChild (0).GetComponent<RectTransform> ();
		mainPnl.anchoredPosition = Vector2.zero;

		for (int i = 0; i < card.Length; i+= 2) {
			card [i] = SpecialEffectsHelper.Instance.Wiki_TopPnl ().GetComponent<RectTransform>();
			card [i].SetParent (mainPnl, false);
			// Places slot 0 at -width and slot 2 at +width, one card width either side of the
			// centre.
			card [i].anchoredPosition = new Vector2 (-card [1].rect.width + i * card [1].rect.width, 0);
		}

		for (int i = 0; i < card.Length; i++) {
			int index;
			// curCard-1+i only ranges from -1 to info.Length, so a single wrap is enough. For
			// example, curCard 0 gives indexes 11, 0 and 1.
			if (curCard - 1 + i < 0){
				index = info.Length - 1;
			} else if (curCard - 1 + i > info.Length - 1) {
				index = 0;
			} else {
				index = curCard - 1 + i;
			}

			//Инфо
			Transform information = card [i].FindChild ("Info");
			// The number of Info children decides how many leading entry strings are shown.
			for (int j = 0; j < information.childCount; j++) {
                information.GetChild(j).GetComponent<Text>().text = info[index][j];
			}

            //Картинка
			card [i].FindChild ("Photo").GetChild (0).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Textures/UI/Monstroclopedia/" + info [index] [5]);

            //Есть ли информация про ранг
            Text price_rank = null;
            for (int j = 0; j < card[i].childCount; j++)
            {
                if (card[i].GetChild(j).tag == "PriceRank")
                {
                    price_rank = card[i].GetChild(j).GetComponent<Text>();
                    break;
                }
            }

            if (price_rank != null)
            {
                // Only "H" entries say "Rank"; both "A" and "D" entries say "Black Market Price".
                if (info[index][6] == "H")
                {
                    price_rank.text = "Rank";
                }
                else
                {
                    price_rank.text = "Black Market Price";
                }
            }

			//Поищем 4ую панель
			GameObject _4thPnl = card [i].FindChild ("4th Panel").gameObject;
            if (info[index][6] == "A")
            {
                // For "A" entries, shows the PlayerPrefs integer stored under the entry's sprite
                // name (0 if none is stored).
                _4thPnl.transform.FindChild("Txt_R4").GetComponent<Text>().text = PlayerPrefs.GetInt(info[index][5]) + "";
                _4thPnl.SetActive(true);
            }
            else
            {
                _4thPnl.SetActive(false);
            }

            Localization.Instance.WikiTopPnl_Localization(card[i]);
		}
    }

	void CreateStamps ()
	{
		for (int i = 0; i < info.Length; i++) {
			stamp [i] = SpecialEffectsHelper.Instance.Wiki_Stamp ().GetComponent<RectTransform>();
			stamp [i].SetParent (bottomPnl, false);
			// Stamps sit 1.4 widths apart. With a width of 100, they start at x = 0, 140, 280, and
			// so on.
			stamp [i].anchoredPosition = new Vector2 ((i * 1.4f) * stamp [i].rect.width, 0);
			// The name is the stamp's info index as text.
			stamp [i].name = i + "";
			stamp [i].GetChild (1).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Textures/UI/Monstroclopedia/" + info [i] [5]);
		}

		oneStampSize = (1.4f * stamp [0].rect.width);
		// The length of the whole strip, e.g. 12 * 140 = 1680 with a width of 100.
		allStampSize = info.Length * oneStampSize;
	}

	public void CheckStamps ()
	{
		for (int i = 0; i < stamp.Length; i++) {
			// Moves a stamp that has drifted past either bound by one full strip length, so the
			// strip appears endless.
			if (stamp [i].position.x < Screen.width - allStampSize * 0.9f) {
				stamp [i].anchoredPosition += new Vector2 (allStampSize, 0);
			} else if (stamp [i].position.x > allStampSize * 0.9f) {
				stamp [i].anchoredPosition -= new Vector2 (allStampSize, 0);
			}
		}
	}

	public void DragEnd ()
	{
		float moving = mainPnl.anchoredPosition.x;
		// Drops in the next step of the Update loop, which then animates to the chosen snap point.
		targetCard = FindNearest (moving);

		lerpCard = true;
	}

	public void StampDragEnd ()
	{
		// Restarts the 2-second wait before the strip recentres on curCard.
		timer = 2;
	}
	public void StampDragStart ()
	{
		// Stops the timed snap while the user is dragging the stamps.
		timer = -10;
	}

	public void OnDrag () {
		// Lets the user grab the carousel mid-animation; DragEnd later picks a new target.
		lerpCard = false;
	}

	float FindNearest (float f)
	{
		float ret = 0;

		// A drag past one third of the card width commits to a neighbour. With a width of 900, x =
		// 350 returns 900 (previous card) and x = 250 returns 0.
		if (f > card [1].rect.width / 3) {
			ret = card [1].rect.width;
		} else if (f < -card [1].rect.width / 3) {
			ret = -card [1].rect.width;
		}

		return ret;
	}

	void LerpStamp ()
	{
		// Moves the strip so the current stamp lands at the strip's origin. This reads the stamp's
		// latest position, including any shift made by CheckStamps.
		targetStampPos = -stamp [curCard].anchoredPosition.x;
		lerpStamp = true;

		// Only the current stamp keeps its Outline highlight.
		for (int i = 0; i < info.Length; i++)
			stamp [i].GetComponent<Outline> ().enabled = false;
		stamp [curCard].GetComponent<Outline> ().enabled = true;
	}

    public void TapStamp(int index)
    {
        // Jumps straight to the tapped entry without the card slide animation.
        curCard = index;
        CreateCards();
        LerpStamp();
    }
}
