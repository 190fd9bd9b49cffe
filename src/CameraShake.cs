/*
 * Shakes the camera by offsetting it randomly around the position saved on enable while the shake
 * countdown stays positive, then puts it back at that position.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour 
{
	public Transform camTransform;
	
	public float shake;				// How long the object should shake for.
	public float shakeAmount ;	// Amplitude of the shake. 
	public float decreaseFactor;
	
	private Vector3 originalPos;

	void Awake()
	{
		if (camTransform == null) 
		{
			camTransform = GetComponent<Transform>();
		}
	}
	
	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}
	
	void Update () 
	{
		if (shake > 0) 
		{
			// While any pause is active, both the offset and the countdown stay unchanged, so the
			// shake resumes where it stopped.
			if (!Settings_Game.Instance.AnyPause ()) 
			{
				camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
				shake -= Time.deltaTime * decreaseFactor;
			}
		} 
		else
		{
			shake = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
