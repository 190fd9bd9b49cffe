/*
 * Shows timed gameplay hints during a mission. While hints are allowed, Update builds up idle
 * timers outside pauses. When a timer passes its threshold, Update opens the hint panel with
 * either a text hint or an animated hand placed over a target in viewport space, then schedules
 * HideHints for the clip's length. HideHints closes everything and pulls each positive timer back
 * three seconds. A separate hurry-up countdown appears once the mission progress slider enters its
 * last fifteen or so seconds. Start reads the gameUI, MissionGoals and MissionAddProperties
 * singletons, so these must exist first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Hints : MonoBehaviour 
{
	public static Hints Instance;

	private RectTransform handHintsRect;
	private Transform fastHints;
	private Image pointImg;

	private Vector2 handHints_AnchorDef;
	private Vector2 handHints_CenterPos;
	private Vector2 freezeBtnPos;

	private Animator handHintsAnim;

	private GameObject hints_GO;
	public GameObject hints_Asteroid;

	/// <summary>
	/// These are idle counters in seconds, compared in Update against fixed thresholds (15, 7, 5
	/// and 17) rather than against these starting values. For example, timeToTapGO starts at 7, so
	/// its first hint comes after about 8 idle seconds.
	/// </summary>
	public float timeToTapGO = 7;
	public float timeToFreeze = 5;
	public float timeToFreezeGO = 2;
	public float timeToTapAsteroids = 10;

	private Dictionary<string,int> missionGoals;
	private bool flag_hurryUp;
	private Text timeHurryUp;
	private float last15sec;


	void Awake()
	{
		Instance = this;
	}

	void Start () 
	{
		handHintsRect = gameUI.Instance.pnl_Hints.transform.FindChild ("Hand_Hints").GetComponent<RectTransform> ();
		handHintsAnim = handHintsRect.GetComponent<Animator> ();
		pointImg = handHintsRect.GetComponent<Image> ();

		handHints_AnchorDef = handHintsRect.anchorMax;
		// This is half the hand's default anchor size. Subtracting it from a target's viewport
		// point centres the hand on that target.
		handHints_CenterPos = new Vector2 (0.5f*handHints_AnchorDef.x, 0.5f*handHints_AnchorDef.y);
		// Only the freeze button's y is kept, with x set to 0. Update passes this to
		// ScreenToViewportPoint, which treats it as a screen-pixel position.
		freezeBtnPos = new Vector2 (0, gameUI.Instance.bonusFreezing.transform.position.y);


		fastHints = gameUI.Instance.pnl_Hints.transform.FindChild ("Fast_Hints");

		missionGoals = MissionGoals.Instance.GetMissionGoals ();

		timeHurryUp = gameUI.Instance.route.transform.FindChild ("Time").GetComponent<Text> ();
		// This is the slider fraction at which 15.9 s of the mission remain; a 60 s mission gives
		// (60 - 15.9) / 60 ≈ 0.735. Update skips the check when the mission time is 0.
		last15sec = (MissionAddProperties.Instance.GetMissionTime () - 15.9f)/MissionAddProperties.Instance.GetMissionTime ();
	}

	void OnDestroy()
	{
		if (handHintsRect != null) 
		{
			// Restores the hand's default anchors, since hints move them around the screen.
			handHintsRect.anchorMin = Vector2.zero;
			handHintsRect.anchorMax = handHints_AnchorDef;
		}
	}

	void Update()
	{	
		// Time is up
		if (MissionAddProperties.Instance.GetMissionTime () != 0 && (gameUI.Instance.route.value >= last15sec))
		{
			// Remaining seconds equal (1 - progress) × mission time, truncated. For example,
			// progress 0.9 in a 60 s mission shows 6.
			timeHurryUp.text = ((int)((1f - gameUI.Instance.route.value) * MissionAddProperties.Instance.GetMissionTime ())).ToString ();

			// The flag makes the "time is up" text hint and sound play only once, while the number
			// keeps updating every frame.
			if (!flag_hurryUp) 
			{
				timeHurryUp.gameObject.SetActive (true);

				fastHints.gameObject.SetActive (true);
				gameUI.Instance.pnl_Hints.SetActive (true);
				SoundEffectsHelper.Instance.HandHint ();
				GameObject textGO = fastHints.FindChild ("TimeIsUp").gameObject;
				textGO.SetActive (true);
				Invoke ("HideHints", textGO.GetComponent<Animation> ().clip.length);

				flag_hurryUp = true;
			}
		}

		// Hints run only when hints are turned on, no hint or how-to-play panel is open, no
		// meteorite, almost-done or hurry-up display is showing, and the game buttons are shown.
		if (!PlayerData.Instance.IsTurnOffHints() 
			&& (gameUI.Instance.pnl_Hints.activeSelf == false) &&  HowToPlay.Instance.howToPlayPnl.activeSelf == false
			&& !gameUI.Instance.isMeteoritComing && !gameUI.Instance.almostDone.activeSelf && !timeHurryUp.gameObject.activeSelf && gameUI.Instance.showButtons) 
		{
			if (!Settings_Game.Instance.AnyPause ()) 
			{
				timeToTapGO += Time.deltaTime;
				// Freeze-button idle time grows only while that button is clickable. Asteroid idle
				// time grows only when the button isn't clickable but the freeze bonus is visible.
				if (gameUI.Instance.btn_Freezing.IsInteractable ())
					timeToFreeze += Time.deltaTime;
				else if (gameUI.Instance.bonusFreezing.activeSelf)
					timeToTapAsteroids += Time.deltaTime;
				if (gameUI.Instance.isFreezing)
					timeToFreezeGO += Time.deltaTime;
			}
						

			// The branch order sets the priority: freeze-in-progress, then freeze button, then
			// goal object, then asteroid. At most one hint opens per frame, and while freezing the
			// others never fire.
			if (gameUI.Instance.isFreezing) 
			{
				if (timeToFreezeGO > 5 && gameUI.Instance.isFreezing) 
				{
					fastHints.gameObject.SetActive (true);
					gameUI.Instance.pnl_Hints.SetActive (true);
					SoundEffectsHelper.Instance.HandHint ();
					GameObject hintObj = fastHints.FindChild ("Freeze").gameObject; 
					hintObj.SetActive (true);
					Invoke ("HideHints", hintObj.GetComponent<Animation> ().clip.length);
					timeToFreezeGO = 0;
				}
			}
			else if (timeToFreeze > 7 && gameUI.Instance.btn_Freezing.IsInteractable()) 
			{
				// Anchors the hand at the freeze button's viewport point, without the centring
				// offset used for world targets.
				Vector2 pointPos = Camera.main.ScreenToViewportPoint (freezeBtnPos);
				handHintsRect.anchorMin = pointPos;
				handHintsRect.anchorMax = handHints_AnchorDef + pointPos;

				pointImg.enabled = false;
				handHintsRect.gameObject.SetActive (true);
				gameUI.Instance.pnl_Hints.SetActive (true);
				handHintsAnim.SetTrigger ("OneTap");
				SoundEffectsHelper.Instance.HandHint ();

				// Looks up the one-tap clip so HideHints waits exactly as long as it plays. If no
				// clip matches, length stays 0 and the hint hides almost at once.
				float length = 0;
				foreach (AnimationClip anim in handHintsAnim.runtimeAnimatorController.animationClips) 
				{
					if (anim.name == "HandOneTap")
						length = anim.length;
				}
				Invoke ("HideHints", length);

				// In galaxy 0 the counter restarts at 6, so the next freeze hint comes after about
				// 1 more idle second instead of 7.
				if (gameUI.Instance.galaxyNumber == 0)
					timeToFreeze = 6;
				else
					timeToFreeze = 0;
			}
			else if (timeToTapGO > 15)
			{
				// A goal-object hint pauses play, turns on both colliders of the target and sets
				// its turnOffPause flag. It also hides the glass effect and the skip-dialogs
				// control.
				hints_GO = Hints_CheckGOInRadius ();
				if (hints_GO != null) 
				{
					Settings_Game.Instance.FakePause ();
					Settings_Game.Instance.skipDialogs.SetActive (false);


					hints_GO.GetComponent<MeshCollider> ().enabled = true;
					hints_GO.GetComponent<BoxCollider> ().enabled = true;
					hints_GO.GetComponent<GO_Script> ().turnOffPause = true;
					Settings_Game.Instance.glassFX.SetActive (false);

					Vector2 pointPos = Camera.main.WorldToViewportPoint (hints_GO.transform.position);
					pointPos -= handHints_CenterPos;
					handHintsRect.anchorMin = pointPos;
					handHintsRect.anchorMax = handHints_AnchorDef + pointPos;

					pointImg.enabled = true;
					handHintsRect.gameObject.SetActive (true);
					gameUI.Instance.pnl_Hints.SetActive (true);
					handHintsAnim.SetTrigger ("Tap");
					handHintsAnim.SetBool ("TapToDrag", true);
					SoundEffectsHelper.Instance.HandHint ();

					// In galaxy 0, restarting at 9 brings the next goal hint after about 6 more
					// idle seconds.
					if (gameUI.Instance.galaxyNumber == 0)
						timeToTapGO = 9;
					else
						timeToTapGO = 0;
					hints_GO = null;
				}
				else
					timeToTapGO -= 3f;
			}
			else if (timeToTapAsteroids > 17) 
			{
				hints_GO = Hints_CheckAsteroidsInRadius ();
				if (hints_GO != null) 
				{
					// The asteroid is kept so the block at the end of Update keeps the hand
					// following it until HideHints clears it.
					hints_Asteroid = hints_GO;

					pointImg.enabled = false;
					handHintsRect.gameObject.SetActive (true);
					gameUI.Instance.pnl_Hints.SetActive (true);
					handHintsAnim.SetTrigger ("MultTap");
					SoundEffectsHelper.Instance.HandHint ();

					float length = 0;
					foreach (AnimationClip anim in handHintsAnim.runtimeAnimatorController.animationClips) 
					{
						if (anim.name == "HandMultTap")
							length = anim.length;
					}
					Invoke ("HideHints", length);

					timeToTapAsteroids = 0;
					hints_GO = null;
				}
				else
					timeToTapAsteroids -= 3f;
			}
		}

		if (hints_Asteroid != null) 
		{
			Vector2 pointPos = Camera.main.WorldToViewportPoint (hints_Asteroid.transform.position);
			pointPos -= handHints_CenterPos;
			handHintsRect.anchorMin = pointPos;
			handHintsRect.anchorMax = handHints_AnchorDef + pointPos;
		}
	}


	/// <summary>
	/// Searches a 2-unit sphere around (0,2,3) for a collider whose position rounds to z = 3. Its
	/// tag must be a mission goal whose collected count is still below target, or that isn't
	/// counted yet. Returns the first such object, or null.
	/// </summary>
	public GameObject Hints_CheckGOInRadius ()
	{
		Collider[] hitColliders = Physics.OverlapSphere(new Vector3(0,2,3), 2f);
		for (int i = 0; i < hitColliders.Length; i++) 
		{
			Vector3 goPosition = hitColliders [i].transform.position;
			if (Mathf.RoundToInt (goPosition.z) == 3) 
			{
				foreach (string goTag in missionGoals.Keys) 
				{
					if (hitColliders [i].gameObject.tag == goTag) 
					{
						if (gameUI.Instance.GetListGO().ContainsKey(goTag))
						{
							if (missionGoals [goTag] > gameUI.Instance.GetListGO () [goTag])
								return hitColliders [i].gameObject;
						}
						else
							return hitColliders [i].gameObject;
						// This is reached only when the matching goal is already met; it stops
						// checking tags and moves to the next collider.
						break;
					}
				}
			}
		}
		return null;
	}

	public GameObject Hints_CheckAsteroidsInRadius()
	{
		// Unlike the goal search, this uses a sphere around (0,2,0) with no z filter and returns
		// the first collider tagged Asteroid.
		Collider[] hitColliders = Physics.OverlapSphere(new Vector3(0,2,0), 2f);
		for (int i = 0; i < hitColliders.Length; i++) 
		{
			if (hitColliders [i].gameObject.tag == "Asteroid") 
			{
				return hitColliders [i].gameObject;
			}
		}
		return null;
	}

	public void HideHints()
	{
		// If the panel is already hidden, a late Invoke returns here without resetting timers or
		// clearing the tracked asteroid.
		if (gameUI.Instance.pnl_Hints.activeSelf == false) 
			return;

		if (handHintsRect.gameObject.activeSelf)
			handHintsRect.gameObject.SetActive (false);

		if (fastHints.gameObject.activeSelf) 
		{
			foreach (Transform child in fastHints) 
			{
				child.gameObject.SetActive (false);
			}
			fastHints.gameObject.SetActive (false);
		}

		// Each positive timer drops by 3 s, which delays the next hint. A timer between 0 and 3
		// goes negative, while one at 0 stays unchanged.
		if (timeToFreeze > 0)
			timeToFreeze -= 3f;
		if (timeToFreezeGO > 0)
			timeToFreezeGO -= 3f;
		if (timeToTapAsteroids > 0)
			timeToTapAsteroids -= 3f;
		if (timeToTapGO > 0)
			timeToTapGO -= 3f;
		hints_Asteroid = null;

		gameUI.Instance.pnl_Hints.SetActive (false);
	}
}
