/*
 * In Start, finds the GO_Folders scene object and caches its GO and Voices children in statics. It
 * then loads every prefab under Resources/Prefabs/GO and stores each prefab's tag in GO_tags at
 * the same index.
 */
using UnityEngine;

public class MyObjects : MonoBehaviour
{
	public static Transform GO_Folder, VoicesFolder;
	public static GameObject[] All_GO;
	public static string[] GO_tags;

	void Awake()
	{
	}
	void Start()
	{
		Transform tr = GameObject.Find("GO_Folders").transform;
		GO_Folder = tr.FindChild("GO");
		VoicesFolder = tr.FindChild("Voices");
		All_GO = Resources.LoadAll<GameObject>("Prefabs/GO");
		GO_tags = new string[All_GO.Length];
		for (int i = 0; i < All_GO.Length; i++)
		{
			GO_tags[i] = All_GO[i].tag;
		}
	}
	void Update()
	{
	}
}
