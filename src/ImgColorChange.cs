/*
 * Each frame, copies txtColor's alpha onto this Image while keeping its RGB, and gives the first
 * child's Image, if there is one, the whole txtColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImgColorChange : MonoBehaviour
{
	public Color txtColor;
	Image image, colorImage;

	void Start()
	{
		image = GetComponent<Image>();
		if (transform.childCount > 0)
			colorImage = transform.GetChild(0).GetComponent<Image>();
	}
	void Update()
	{
		image.color = new Color(image.color.r, image.color.g, image.color.b, txtColor.a);
		if (colorImage != null)
			colorImage.color = txtColor;
	}
}
