/*
 * Each frame, with a 20% chance, gives one random child Image a random sprite from
 * Textures/UI/LoadingScreen and a rotation of 0 or 90 degrees.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingSymbols : MonoBehaviour
{
	Sprite[] sprites;

	void Start()
	{
		sprites = Resources.LoadAll<Sprite>("Textures/UI/LoadingScreen");
	}
	void Update()
	{
		if (Random.value < 0.2f)
		{
			Transform t = transform.GetChild(Random.Range(0, transform.childCount));
			t.GetComponent<Image>().sprite = sprites[Random.Range(0, sprites.Length)];
			t.eulerAngles = new Vector3(0, 0, Random.Range(0, 2) * 90);
		}
	}
}
