/*
 * Each frame copies newColor onto this object's Image, or onto its Text when there is no Image.
 * Animating newColor therefore recolors the element.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorAnimation : MonoBehaviour 
{
	public Color newColor;

	private Image image;
	private Text text;

	void Start () 
	{
		// An Image wins when both exist. With neither, Update does nothing.
		if(transform.GetComponent<Image> ())
			image = transform.GetComponent<Image> ();
		else if (transform.GetComponent<Text> ())
			text = transform.GetComponent<Text> ();
	}

	void Update () 
	{
		if (image != null)
		{
			image.color = newColor;
		}
		else if (text != null)
		{
			text.color = newColor;
		}
	}
}
