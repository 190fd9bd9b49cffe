/*
 * Provides parameterless sound hooks, each forwarding to a single SoundEffectsHelper call, so they
 * can be triggered by name without arguments. Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class HTP_func : MonoBehaviour 
{

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	//Sounds
	void PlevokSound()
	{
		SoundEffectsHelper.Instance.AmkaPlevok ();
	}
	void PillowSound()
	{
		SoundEffectsHelper.Instance.PlayVoicesOnClick ("pillow", 0.9f);
	}
	void ElefantSound()
	{
		SoundEffectsHelper.Instance.PlayVoicesOnClick ("elefant", 0.9f);
	}
	/// <summary>
	/// FreezerReady and Counter play the same counter sound.
	/// </summary>
	void FreezerReady()
	{
		SoundEffectsHelper.Instance.Counter ();
	}
	void FreezingBtn()
	{
		SoundEffectsHelper.Instance.Freeze ();
	}
	void Freeze ()
	{
		SoundEffectsHelper.Instance.IceCubeCreate ();
	}
	void TapAsteroid()
	{
		SoundEffectsHelper.Instance.PlayPick (0.4f);
	}
	void AsterBoom()
	{
		SoundEffectsHelper.Instance.AsteroidExplosion ();
	}
	void Counter()
	{
		SoundEffectsHelper.Instance.Counter ();
	}
	void Click()
	{
		SoundEffectsHelper.Instance.FirstClick ();
	}
	void Tap2()
	{
		SoundEffectsHelper.Instance.Tap2Play ();
	}
	void Teleport()
	{
		SoundEffectsHelper.Instance.Teleport ();
	}

	void Slowdown()
	{
		SoundEffectsHelper.Instance.Slowdown ();
	}

	void Alarm()
	{
		SoundEffectsHelper.Instance.MeteoritAlarmOnce (0.1f);
	}
}
