/*
 * Runs the mission-select screen: the sky, stars and galaxy image spin idly until LoadCampaign
 * starts a 1.3 second zoom into the chosen galaxy that fades in the mission map. Once the zoom
 * ends, the path to the first unplayed mission fills and the puzzle pieces covering it scatter off
 * screen, while the top label retypes from the galaxy word to the mission word. Afterwards the
 * scroll view keeps pulling the current mission planet toward the centre, except during a drag,
 * and shows a tap hint after idle time. missionNumber indexes the parallel point, path, planet and
 * closed-mission arrays, so LoadCampaign must set it first.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionMenu : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; ScreenFader reads it to start the zoom into the last opened galaxy.
	/// </summary>
	public static MissionMenu Instance;

	public Transform mainNebula;
	public float speed = 1.4f;
	private bool[] skyZoom = new bool[3];
	private float framesLeft;
	/// <summary>
	/// True until OpenMission first runs during the zoom, so earlier missions are cleared only
	/// once.
	/// </summary>
	private bool firstCall = true;
	public Transform MissionPoints, MissionPaths, MissionPlanets, ClosedMissions;

	private Transform[] missionPoints, missionPlanets, closedMissions;
	private Image[] missionPaths;
	/// <summary>
	/// Index of the mission to reveal and centre on; -1 until LoadCampaign sets it.
	/// </summary>
	private int missionNumber = -1;

	public Image starsFront;
	private string galaxy, missionWord, mission, choose;
	private int missionWordCounter;
	/// <summary>
	/// zoomTimer counts the zoom down from 1.3 s; timerText paces the label retyping;
	/// puzzlesAwayCounter is seconds since the scatter began; timerScreenMov delays auto-centring
	/// after a drag; timeToTap is idle time before the tap hint.
	/// </summary>
	private float zoomTimer = 1.3f, timerText, puzzlesAwayCounter, timerScreenMov, timeToTap;
	/// <summary>
	/// Starting tilt and offset of the first galaxy image and the camera field of view, captured in
	/// Start as the amounts the zoom removes.
	/// </summary>
	private float campaignRotationX, campaignPositionX, campaignPositionY, skyCameraFOV;
	private bool campaignSelected, isDragging, changeTopText, puzzlesAway;
	public RectTransform handHintsRect;
	private Animator handHintsAnim;
	private Camera skyCamera;
	private int campaignNumber;
	/// <summary>
	/// Auto-centring gain: 3 normally, 1.5 while a touch is held.
	/// </summary>
	private float centringGain = 3.0f;

	public CanvasGroup missionCanvas;
	public Image[] campaignGalaxy;
	public Text chooseText;

	public ScrollRect missionsScrollRect;

	/// <summary>
	/// Eight directions, picked by piece index mod 8, that covering pieces fly along after their
	/// first second of shaking.
	/// </summary>
	private readonly Vector2[] puzzlesAwayVector = new Vector2[]
	{
		new Vector2(0, 	 1),
		new Vector2(1, 	 1),
		new Vector2(1, 	 0),
		new Vector2(1,	-1),
		new Vector2(0,	-1),
		new Vector2(-1,	-1),
		new Vector2(-1,	 0),
		new Vector2(-1,	 1)
	};

	public bool isCampaignSelected() {
		return campaignSelected;
	}

	public int GetCampaignNumber() {
		return campaignNumber;
	}

	void Awake() {
		// Without the gameUI singleton this object is destroyed and the SingletonStart scene
		// loaded, returning before Instance is set.
		if (gameUI.Instance == null) {																
			Destroy (gameObject);																
			Application.LoadLevel("SingletonStart");
			return;
		}

		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		galaxy = Localization.Instance.dict_menu2["Galaxy"];
		mission = string.Empty;
		missionWord = Localization.Instance.dict_menu2["Mission"];
		choose = Localization.Instance.dict_menu2["Select"] + " ";
		// The label starts as the localized select word plus the galaxy word; the retyping in
		// Update later swaps the galaxy word out.
		chooseText.text = choose + galaxy;

		skyCamera = transform.GetComponent<Camera>();

		// The map stays hidden until the zoom is within 0.5 s of its end.
		missionsScrollRect.gameObject.SetActive(false);

		for (int i = 0; i < skyZoom.Length; i++) {
			 skyZoom[i] = false;
		}

		// The first galaxy's values serve as the zoom's start values for whichever galaxy is
		// chosen.
		campaignRotationX = campaignGalaxy[0].rectTransform.eulerAngles.x;
		campaignPositionX = campaignGalaxy[0].rectTransform.localPosition.x;
		campaignPositionY = campaignGalaxy[0].rectTransform.localPosition.y;
		skyCameraFOV = skyCamera.fieldOfView;
		
		missionPoints = new Transform[MissionPoints.childCount];
		for (int i = 0; i < MissionPoints.childCount; i++) {
			missionPoints[i] = MissionPoints.GetChild(i);
		}

		missionPaths = new Image[MissionPaths.childCount];
		for (int i = 0; i < MissionPaths.childCount; i++) {
			missionPaths[i] = MissionPaths.GetChild(i).GetComponent<Image>();
		}

		missionPlanets = new Transform[MissionPlanets.childCount];
		for (int i = 0; i < MissionPlanets.childCount; i++) {
			missionPlanets[i] = MissionPlanets.GetChild(i);
			// Each planet is placed on the point with the same index, so MissionPoints needs at
			// least as many children as MissionPlanets.
			missionPlanets[i].transform.position = missionPoints[i].position;
			// Screen.width / 400 is integer division, so a 1080 pixel wide screen scales planets
			// by 2.
			missionPlanets[i].transform.localScale *= Screen.width / 400;
		}

		closedMissions = new Transform[ClosedMissions.childCount];
		for (int i = 0; i < ClosedMissions.childCount; i++) {
			closedMissions[i] = ClosedMissions.GetChild(i);
		}

		handHintsAnim = handHintsRect.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// Frames left in the zoom at the current frame rate: with zoomTimer 1.3 and 0.02 s frames
		// framesLeft is 65, so that frame moves the galaxy by 1/65 of its starting offset; as zoomTimer
		// falls framesLeft shrinks and steps grow.
		framesLeft = zoomTimer / Time.deltaTime;

		if (!campaignSelected) {
			transform.Rotate (new Vector3 (0, 0, -0.5f * Time.deltaTime * speed));
			starsFront.rectTransform.Rotate(new Vector3(0, 0, 0.8f * Time.deltaTime * speed));
			campaignGalaxy[0].rectTransform.Rotate(new Vector3(0, 0, 0.7f * Time.deltaTime * speed));
		} else {
			starsFront.rectTransform.Rotate(new Vector3(0, 0, 0.8f * Time.deltaTime * speed / 3f));

			for (int i = 0; i < missionPlanets.Length; i++) {
				missionPlanets[i].transform.Rotate(new Vector3(0, -2f * Time.deltaTime * speed, 0));
			}
		}

		if (Input.GetMouseButtonDown(0) && campaignSelected) {
			isDragging = true;
			centringGain = 1.5f;
		}

		if (Input.GetMouseButtonUp(0) && campaignSelected) {
			isDragging = false;
			centringGain = 3.0f;
			// After release, auto-centring waits 1.5 s before pulling the view again.
			timerScreenMov = 1.5f;
		}

		if (timerScreenMov > 0f) {
			timerScreenMov -= Time.deltaTime;
		}

		if (!isDragging && campaignSelected && timerScreenMov <= 0f && !Settings_Game.Instance.AnyPause()) {
			// The current planet's viewport offset from the centre nudges the scroll position,
			// clamped to 0..1. A planet at x 0.7 on a 1000 pixel wide screen with centringGain 3 moves it
			// by 0.2 × 0.02 × 3 = 0.012 per frame; both axes scale by Screen.width.
			Vector3 screenPoint = Camera.main.WorldToViewportPoint(missionPlanets[missionNumber].transform.position);
			// Idle time counts only while auto-centring runs; every 8 s it shows the tap hint on
			// the current mission.
			timeToTap += Time.deltaTime;
			if (timeToTap > 8f) {
				ShowTapHint();
				timeToTap = 0f;
			}

			missionsScrollRect.horizontalNormalizedPosition += (screenPoint.x - 0.5f) * (Screen.width / 50000f) * centringGain;
			if (missionsScrollRect.horizontalNormalizedPosition < 0f) missionsScrollRect.horizontalNormalizedPosition = 0f;
			if (missionsScrollRect.horizontalNormalizedPosition > 1f) missionsScrollRect.horizontalNormalizedPosition = 1f;

			missionsScrollRect.verticalNormalizedPosition += (screenPoint.y - 0.5f) * (Screen.width / 50000f) * centringGain;
			if (missionsScrollRect.verticalNormalizedPosition < 0f) missionsScrollRect.verticalNormalizedPosition = 0f;
			if (missionsScrollRect.verticalNormalizedPosition > 1f) missionsScrollRect.verticalNormalizedPosition = 1f;
		}

		if (campaignNumber > 0 && skyZoom[campaignNumber-1] && !campaignSelected) {
			zoomTimer -= Time.deltaTime;

			if (zoomTimer > 0f) {
				// Camera tilt per frame is -2·timer1², fastest at the start and easing toward
				// zero.
				skyCamera.transform.Rotate(new Vector3(zoomTimer*zoomTimer*-2f, 0f, 0f));

				for (int i = 0; i < campaignGalaxy.Length; i++) {
					if (i == campaignNumber-1) {
						campaignGalaxy[i].rectTransform.localPosition += new Vector3(-campaignPositionX/framesLeft, -campaignPositionY/framesLeft, 0);
						campaignGalaxy[i].rectTransform.Rotate(new Vector3(-campaignRotationX/framesLeft, 0, 0));
						if (campaignGalaxy[i].rectTransform.localScale.x < 50f) {
							// The growth factor rises as zoomTimer falls, e.g. 1.09 per frame at
							// zoomTimer 1.0; past scale 50 the image is hidden.
							campaignGalaxy[i].rectTransform.localScale *= 1f + (1.3f - zoomTimer)*0.3f;
						} else {
							campaignGalaxy[i].gameObject.SetActive(false);
						}
						if (zoomTimer < 0.5f) {
							// Over the last half second the galaxy's alpha falls from 1 at zoomTimer
							// 0.5 to 0 at the end.
							campaignGalaxy[i].color = new Color(1f,1f,1f, zoomTimer*2f);
							// One-time setup on the first frame under 0.5 s: shows the map, spawns
							// a random prefab from Resources/Prefabs/GO, zeroes the mission canvas
							// alpha and moves the star layer into it.
							if (missionsScrollRect.gameObject.activeSelf == false) { 
								missionsScrollRect.gameObject.SetActive(true);
								GameObject[] go = Resources.LoadAll<GameObject>("Prefabs/GO");
								Instantiate(go[Random.Range(0, go.Length)]);

								missionCanvas.alpha = 0f;
								starsFront.transform.SetParent(missionCanvas.transform);
								starsFront.rectTransform.localScale = new Vector3(6f, 3f, 1f);
							}
							missionCanvas.alpha += (0.5f - zoomTimer)*2f;

							if (firstCall) {
								OpenMission();
							}
						} else {
							starsFront.rectTransform.localScale *= 1.04f;
						}
					} else {
						// Other galaxies move five times as fast along the same offset, leaving
						// the view.
						campaignGalaxy[i].rectTransform.localPosition += new Vector3(5*-campaignPositionX/framesLeft, 5*-campaignPositionY/framesLeft, 0);
					}
				}
				skyCamera.fieldOfView -= (skyCameraFOV - 50f)/framesLeft;
			} else {
				for (int i = 0; i < campaignGalaxy.Length; i++) {
					campaignGalaxy[i].color = new Color(1f,1f,1f, 0f);
				}
				// Zoom finished: setting campaignSelected ends this branch and starts the label
				// retyping and the scatter of the current mission's pieces.
				missionCanvas.transform.GetChild(2).gameObject.SetActive(true);
				campaignSelected = true;
				changeTopText = true;

				puzzlesAwayCounter = 0;
				puzzlesAway = true;
			}
		}

		if (puzzlesAway) {
			// The path fills at 0.4 per second, about 2.5 s from empty, and is snapped to exactly
			// 1.
			if (missionPaths[missionNumber] != null) {
				if (missionPaths[missionNumber].fillAmount < 1f - Time.deltaTime*0.4f) {
					missionPaths[missionNumber].fillAmount += Time.deltaTime*0.4f;
				} else {
					missionPaths[missionNumber].fillAmount = 1f;
				}
			}

			// During the first second pieces jitter randomly with strength growing as the cube of
			// elapsed time.
			if (puzzlesAwayCounter < 1f) {
				for (int i = 0; i < closedMissions[missionNumber].childCount; i++) {
					closedMissions[missionNumber].GetChild(i).Translate(new Vector3( 
						Random.Range(-1f, 1f) * Time.deltaTime * puzzlesAwayCounter*puzzlesAwayCounter*puzzlesAwayCounter, 
						Random.Range(-1f, 1f) * Time.deltaTime * puzzlesAwayCounter*puzzlesAwayCounter*puzzlesAwayCounter));
				}

				puzzlesAwayCounter += Time.deltaTime;
			} else {
				for (int i = 0; i < closedMissions[missionNumber].childCount; i++) {

					// Each piece then flies straight; the scatter ends once the first piece is
					// beyond ±3 viewport units on either axis.
					closedMissions[missionNumber].GetChild(i).Translate(puzzlesAwayVector[i%8]*Time.deltaTime);

					if (Camera.main.WorldToViewportPoint(closedMissions[missionNumber].GetChild(0).position).x > 3f ||
						Camera.main.WorldToViewportPoint(closedMissions[missionNumber].GetChild(0).position).x < -3f ||
						Camera.main.WorldToViewportPoint(closedMissions[missionNumber].GetChild(0).position).y > 3f ||
						Camera.main.WorldToViewportPoint(closedMissions[missionNumber].GetChild(0).position).y < -3f ) {
						puzzlesAway = false;
					}
				}
			}
		}

		if (changeTopText) {
			// Every 0.12 s: drop the galaxy word's last letter until it is empty, then append the
			// mission word one letter at a time, then stop.
			if (timerText > 0.12f) {
				if (galaxy.Length > 0) {
					galaxy = galaxy.Substring(0, galaxy.Length - 1);
				} else {
					if (missionWordCounter < missionWord.Length) {
						mission += missionWord[missionWordCounter];
						missionWordCounter++;
					} else {
						changeTopText = false;
					}
				}
				
				chooseText.text = choose + galaxy + mission;
				timerText = 0;
			}
			timerText += Time.deltaTime;
		}
	}

	/// <summary>
	/// Takes a 1-based galaxy number, opens at its first unplayed mission, shows difficulty markers
	/// and starts the zoom; on mission 0 the first tap hint comes after 3 s instead of 8.
	/// </summary>
	public void LoadCampaign(int campaignNumber_) {
		missionNumber = PlayerData.Instance.GetLastMission(campaignNumber_);
		if (missionNumber == 0) timeToTap = 5f;

		campaignNumber = campaignNumber_;
		SetMissionStatus();
		// The galaxy's idle animation is stopped before the zoom moves its transform.
		campaignGalaxy[campaignNumber-1].GetComponent<Animation>().Stop();
		skyZoom[campaignNumber-1] = true;
	}

	public void LoadMission(int number) {
		// Missions past the first unplayed one are ignored. Unplayed missions load at difficulty 1
		// at once; played ones open pause screen 7 for a difficulty, with the veteran button only
		// when status exceeds 1.
		if (number > PlayerData.Instance.GetLastMission(campaignNumber)) return;
		if (PlayerData.Instance.GetMissionStatus(campaignNumber, number) == 0) {
			gameUI.Instance.curDifficulty = 1;
			ScreenFader.Instance.LoadLevel(campaignNumber, number, true);
		} else {
			Settings_Game.Instance.veteranDiffBtn.interactable = PlayerData.Instance.GetMissionStatus(campaignNumber, number) > 1;
			Settings_Game.Instance.loadingMission = number;
			Settings_Game.Instance.Pause(7);	// pause for choosing difficulty
		}
	}

	private void SetMissionStatus() {
		// A mission with status s shows difficulty markers named "0" to s-1 under its point.
		for (int i = 0; i < missionPoints.Length; i++) {
			for (int j = 0; j < PlayerData.Instance.GetMissionStatus(campaignNumber, i); j++) {
				missionPoints[i].FindChild("Difficulty").FindChild(j.ToString()).gameObject.SetActive(true);
			}
		}
	}

	public void OpenMission() {
		// Hides the pieces and fills the paths of every mission before missionNumber, only when
		// the current mission still has pieces.
		if (missionNumber <= missionPlanets.Length-1 && closedMissions[missionNumber].childCount != 0) {
			for (int i = 0; i < missionNumber; i++) {
				for (int j = 0; j < closedMissions[i].childCount; j++) {
					closedMissions[i].GetChild(j).gameObject.SetActive(false);
				}
				if (missionPaths[i] != null) missionPaths[i].fillAmount = 1f;
			}
		}
		firstCall = false;
	}

	private void ShowTapHint() {
		// Reparented keeping its world position, then centred on the point and moved forward to z
		// -500.
		handHintsRect.transform.SetParent(missionPoints[missionNumber], true);
		handHintsRect.localPosition = new Vector3(0f, 0f, -500f);
		handHintsAnim.SetTrigger("OneTap");
		SoundEffectsHelper.Instance.HandHint();
	}

	/// <summary>
	/// Steps one mission on and reveals every mission before it.
	/// </summary>
	public void TestOpenMissions() {
		missionNumber++;
		OpenMission();
	}
}
