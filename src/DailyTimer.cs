/*
 * Runs a countdown on a daily button: the button stays disabled and shows the remaining time until
 * the countdown reaches zero, then becomes clickable. On losing focus or being destroyed, the
 * remaining time and the current moment are saved through PlayerData. On enable or regaining
 * focus, the real time that passed since then is subtracted, so the countdown carries on while the
 * app is closed. Update calls Countdown about once a second.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class DailyTimer : MonoBehaviour 
{
	private Button dailyBtn;
	private Text dailyBtnTxtDaily;
	private Text dailyBtnTxtTime;

	private DateTime dailyCompleteTime;
	private TimeSpan diffTime;
	private TimeSpan dailyTimer;

	private float timer_1sec;

	void Awake()
	{
		dailyBtn = GetComponent<Button> ();
		dailyBtnTxtDaily = transform.GetChild (0).GetComponent<Text> ();
		dailyBtnTxtTime = transform.GetChild (1).GetComponent<Text> ();
	}
		
	void Update()
	{
		// timer_1sec starts at 0 and OnApplicationFocus resets it to 0, so a tick happens on the
		// next frame.
		timer_1sec -= Time.deltaTime;
		if (timer_1sec <= 0)
		{
			Countdown ();
			timer_1sec = 1;
		}
	}
	void Countdown()
	{
		if (!dailyBtn.IsInteractable ()) 
		{
			// The timer ticks only while the button is disabled. A zero or negative remainder,
			// such as when more time passed offline than was left, unlocks the button and makes
			// the label fully opaque.
			if (dailyTimer.Ticks > 0) 
			{
				dailyTimer = dailyTimer.Subtract (new TimeSpan (0, 0, 1));
				dailyBtnTxtTime.text = dailyTimer.ToString ();

			} 
			else 
			{
				dailyBtn.interactable = true;
				dailyBtnTxtDaily.color = new Color (dailyBtnTxtDaily.color.r, dailyBtnTxtDaily.color.g, dailyBtnTxtDaily.color.b, 1f);
				dailyBtnTxtTime.enabled = false;
			}
		}
	}

	void TimerUpdate()
	{
		if (PlayerData.Instance != null) 
		{
			if (PlayerPrefs.HasKey ("CurrTime")) 
			{
				dailyCompleteTime = DateTime.FromBinary (Convert.ToInt64 (PlayerData.Instance.GetTime ()));
			} 
			else 
			{
				dailyCompleteTime = DateTime.Now;
			}

			diffTime = DateTime.Now.Subtract (dailyCompleteTime);
			// Rounding keeps the subtracted amount in whole seconds; for example, 90.6 s elapsed
			// becomes 91 s.
			diffTime = TimeSpan.FromSeconds (Mathf.Round ((float)diffTime.TotalSeconds));

			dailyTimer = PlayerData.Instance.GetDailyTimer ();
			// A stored zero timer stays zero, so Countdown unlocks the button right away.
			if (dailyTimer != TimeSpan.Zero) 
			{
				dailyTimer = dailyTimer.Subtract (diffTime);
			}

			Countdown ();
		}
	}

	void OnApplicationFocus(bool focusStatus)
	{
		if (focusStatus) 
		{
			TimerUpdate ();
		} 
		else 
		{
			PlayerData.Instance.SaveTime ();
			PlayerData.Instance.SaveDailyTimer(dailyTimer);
		}
		timer_1sec = 0;
	}
		
	void OnEnable()
	{
		dailyBtnTxtTime.enabled = true;
		dailyBtn.interactable = false;
		// Alpha 0.39 dims the label while the button is locked; Countdown sets it back to 1.
		dailyBtnTxtDaily.color = new Color (dailyBtnTxtDaily.color.r, dailyBtnTxtDaily.color.g, dailyBtnTxtDaily.color.b, 0.39f);
		TimerUpdate ();
	}

	void OnDestroy()
	{
		if (PlayerData.Instance != null) 
		{
			PlayerData.Instance.SaveTime ();
			PlayerData.Instance.SaveDailyTimer (dailyTimer);
		}
	}
}
