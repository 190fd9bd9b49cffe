/*
 * Floating score text that, each time it is enabled, raises the alpha of its child TextMeshes and
 * then rises, sways sideways and fades over 1.7 seconds before deactivating itself.
 */
using UnityEngine;

public class ScoreBonusAnimation : MonoBehaviour
{
	const float lifetime = 1.7f;
	float timer;
	TextMesh[] textMesh;

	void Init()
	{
		if (textMesh == null)
		{
			textMesh = new TextMesh[transform.childCount];
			for (int i = 0; i < transform.childCount; i++)
			{
				textMesh[i] = transform.GetChild(i).GetComponent<TextMesh>();
				textMesh[i].fontSize = Screen.width / 20;
			}
		}
		for (int i = 0; i < textMesh.Length; i++)
			textMesh[i].color += new Color(0, 0, 0, 1);
	}
	void Update()
	{
		timer += Time.deltaTime;
		// Rises one unit per second while swaying by a sine of elapsed time.
		Vector3 v = new Vector3(Mathf.Sin(timer * 5) / (Screen.width / 5), Time.deltaTime);
		transform.position += v;
		for (int i = 0; i < transform.childCount; i++)
			textMesh[i].color -= new Color(0, 0, 0, Time.deltaTime / lifetime);
	}
	void OnEnable()
	{
		Init();
		Invoke("Disable", lifetime);
	}
	void Disable()
	{
		gameObject.SetActive(false);
		timer = 0;
	}
}
