/*
 * Spawns falling collectible objects and asteroids for a mission. Start picks a weighted list of
 * prefab names and an asteroid interval from the scene name or the loaded galaxy and mission.
 * FixedUpdate then counts down two independent timers and, when one drops below zero, calls
 * CreateGO or SpecialEffectsHelper.Asteroid and draws a new delay. Init seeds the scene with a
 * first batch of asteroids.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateObj : MonoBehaviour {
	public static CreateObj Instance = null;
	private const string GO_path="Prefabs/GO/";
	/// <summary>
	/// Weighted spawn table read by CreateGO. Each Probability is the width of that entry's slice
	/// of the 0 to 1 range, in list order. An empty list makes CreateGO pick uniformly from
	/// MyObjects.All_GO instead.
	/// </summary>
	private List<GOEntry> GO;
	/// <summary>
	/// Static, so one flag covers every instance; while it is true, FixedUpdate neither counts down
	/// nor spawns.
	/// </summary>
	public static bool KinematicPause;

	private GameObject newGO;
	/// <summary>
	/// Countdown timers in seconds. Both start at 0, which is not below zero, so the first spawns
	/// happen on the second fixed step.
	/// </summary>
	private float spawnGOInterval;
	private float spawnAsteroidInterval;
	//interval setting for object's creating
	private float createAsteroidInterval=1.8f;
	private float createGOInterval=2f;

	void Awake(){
		Instance=this;
	}

	void Start () {
		#region set of variuos GOs
		int GalaxyNumber=PlayerData.Instance.loadedGalaxyNumber();
		int MissionNumber=PlayerData.Instance.loadedMissionNumber;
		// Scene-specific modes are checked before the galaxy number. They get an empty table,
		// which sends CreateGO to its uniform fallback.
		if (Application.loadedLevelName=="DailyMission")
		{
			createAsteroidInterval=1.4f;

			GO=new List<GOEntry>{
			};
		}
		else if (Application.loadedLevelName=="PyramidMission")
		{
			createAsteroidInterval=1.45f;

			GO =new List<GOEntry>{
			};
		}
		else if(GalaxyNumber==0)
		{
			switch (MissionNumber)
			{
			case 0:
				// Example draw: with Random.value 0.4, the running sum is 0.22 after Hedgehog,
				// which is not above 0.4, then 0.49 after Vaza, so Vaza spawns.
				GO = new List<GOEntry>{
					new GOEntry{Prefab="Hedgehog", Probability=0.22f}, 
					new GOEntry{Prefab="Vaza", Probability=0.27f},
					new GOEntry{Prefab="Bowling", Probability=0.51f}
				};
				break;
			case 1:
				GO = new List<GOEntry>{
					new GOEntry{Prefab="Hedgehog", Probability=0.1f}, 
					new GOEntry{Prefab="Vaza", Probability=0.2f},
					new GOEntry{Prefab="Bowling", Probability=0.3f},
					new GOEntry{Prefab="Elefant", Probability=0.4f}
				};
				createAsteroidInterval=1.22f;
				break;
			case 2:
				GO = new List<GOEntry>{
					new GOEntry{Prefab="Vaza", Probability=0.1f}, 
					new GOEntry{Prefab="Hedgehog", Probability=0.3f},
					new GOEntry{Prefab="Bowling", Probability=0.3f},
					new GOEntry{Prefab="Elefant", Probability=0.3f}
				};
				createAsteroidInterval=1.22f;
				break;
			}
		}
		else if (GalaxyNumber==1)
		{
			switch (MissionNumber)
			{
			case 0:
				GO = new List<GOEntry>{
					new GOEntry{Prefab="Bowling", Probability=0.1f},
					new GOEntry{Prefab="Hedgehog", Probability=0.12f}, 
					new GOEntry{Prefab="Elefant", Probability=0.25f},
					new GOEntry{Prefab="Vaza", Probability=0.53f}
				};
				createAsteroidInterval=2f;
				break;
			case 1:
				GO = new List<GOEntry>{
					new GOEntry{Prefab="Elefant", Probability=0.1f},
					new GOEntry{Prefab="Hedgehog", Probability=0.13f}, 
					new GOEntry{Prefab="Vaza", Probability=0.2f},
					new GOEntry{Prefab="Bowling", Probability=0.27f},
					new GOEntry{Prefab="Pear", Probability=0.3f}
					};
				break;
			case 2:
				GO = new List<GOEntry>{
					new GOEntry{Prefab="Bowling", Probability=0.13f},
					new GOEntry{Prefab="Hedgehog", Probability=0.13f},
					new GOEntry{Prefab="Vaza", Probability=0.14f},
					new GOEntry{Prefab="Pear", Probability=0.15f},
					new GOEntry{Prefab="Elefant", Probability=0.16f},
					new GOEntry{Prefab="Pillow", Probability=0.29f}
				};
				createAsteroidInterval=1.6f;
				break;
			case 3:
				GO = new List<GOEntry>{
					new GOEntry{Prefab="Elefant", Probability=0.1f},
					new GOEntry{Prefab="Bowling", Probability=0.13f}, 
					new GOEntry{Prefab="Hedgehog", Probability=0.16f},
					new GOEntry{Prefab="Pillow", Probability=0.18f},
					new GOEntry{Prefab="Pear", Probability=0.2f},
					new GOEntry{Prefab="Vaza", Probability=0.23f}
				};
				createAsteroidInterval=1.6f;
				break;
			case 4:
				GO = new List<GOEntry>{
					new GOEntry{Prefab="Hedgehog", Probability=0.15f},
					new GOEntry{Prefab="Pillow", Probability=0.18f}, 
					new GOEntry{Prefab="Vaza", Probability=0.2f},
					new GOEntry{Prefab="Bowling", Probability=0.22f},
					new GOEntry{Prefab="Carrot", Probability=0.25f}
				};
				break;
			case 5:
				GO = new List<GOEntry>{
					new GOEntry{Prefab="Hedgehog", Probability=0.13f},
					new GOEntry{Prefab="Carrot", Probability=0.15f}, 
					new GOEntry{Prefab="Vaza", Probability=0.16f},
					new GOEntry{Prefab="Elefant", Probability=0.17f},
					new GOEntry{Prefab="Pillow", Probability=0.18f},
					new GOEntry{Prefab="Bowling", Probability=0.21f}
				};
				createAsteroidInterval=1.4f;
				break;
			case 6: 
				GO = new List<GOEntry>{
					new GOEntry{Prefab="Hedgehog", Probability=0.14f}, 
					new GOEntry{Prefab="Carrot", Probability=0.14f},
					new GOEntry{Prefab="Vaza", Probability=0.14f},
					new GOEntry{Prefab="Pear", Probability=0.14f},
					new GOEntry{Prefab="Pillow", Probability=0.14f},
					new GOEntry{Prefab="Bowling", Probability=0.15f}, 
					new GOEntry{Prefab="Elefant", Probability=0.15f}
				};
				createAsteroidInterval=1.5f;
				break;
			case 7:
				GO = new List<GOEntry>{
					new GOEntry{Prefab="Pillow", Probability=0.1f}, 
					new GOEntry{Prefab="Elefant", Probability=0.10f},
					new GOEntry{Prefab="Vaza", Probability=0.10f},
					new GOEntry{Prefab="Pear", Probability=0.11f},
					new GOEntry{Prefab="Hedgehog", Probability=0.15f},
					new GOEntry{Prefab="Carrot", Probability=0.16f}, 
					new GOEntry{Prefab="Bowling", Probability=0.28f}
				};
				createAsteroidInterval=1.6f;
				break;
			case 8:
				GO = new List<GOEntry>{
					new GOEntry{Prefab="Vaza", Probability=0.09f},
					new GOEntry{Prefab="Carrot", Probability=0.09f}, 
					new GOEntry{Prefab="Bowling", Probability=0.09f},
					new GOEntry{Prefab="Pear", Probability=0.09f},
					new GOEntry{Prefab="Hedgehog", Probability=0.12f},
					new GOEntry{Prefab="Pillow", Probability=0.13f}, 
					new GOEntry{Prefab="Elefant", Probability=0.13f},
					new GOEntry{Prefab="Amka", Probability=0.26f}, 
				};
				createAsteroidInterval=1.6f;
				break;
			case 9:
				GO = new List<GOEntry>{
					new GOEntry{Prefab="Vaza", Probability=0.125f},
					new GOEntry{Prefab="Carrot", Probability=0.125f},
					new GOEntry{Prefab="Bowling", Probability=0.125f},
					new GOEntry{Prefab="Pear", Probability=0.125f}, 
					new GOEntry{Prefab="Hedgehog", Probability=0.125f},
					new GOEntry{Prefab="Pillow", Probability=0.125f}, 
					new GOEntry{Prefab="Elefant", Probability=0.125f},
					new GOEntry{Prefab="Amka", Probability=0.125f}
				};
				createAsteroidInterval=1.5f;
				break;
			}
				
			// Difficulty scaling happens only in this galaxy. The factor is 1.15 - 0.15 ×
			// difficulty, so difficulty 1 leaves the intervals unchanged. Difficulty 3 gives 0.7,
			// which turns a 1.6 s asteroid interval into 1.12 s and the 2 s object interval into
			// 1.4 s.
			createAsteroidInterval*=gameUI.Instance.curDifficulty*(-0.15f)+1.15f;
			createGOInterval*=gameUI.Instance.curDifficulty*(-0.15f)+1.15f;
		}
		else if (Application.loadedLevelName=="Test_Scene")
		{
		}	
		#endregion
	}
		
	/// <summary>
	/// Fills the field at once so it is not empty before the FixedUpdate timer produces its first
	/// asteroid.
	/// </summary>
	public void Init(){
		//first asteroids
		for (int i=0; i<15; i++){
			SpecialEffectsHelper.Instance.Asteroid();
		}
	}

	public void CreateGO(){
		float randomPrefab=Random.value;
		float probabilitySum=0f;
		// Random.value lies in 0..1, so scaling by the array length and truncating gives an index.
		// The modulo keeps a value of exactly 1 inside the array.
		if (GO.Count==0){
			randomPrefab*=MyObjects.All_GO.Length;
			newGO=Instantiate(MyObjects.All_GO[((int)randomPrefab) % MyObjects.All_GO.Length]) as GameObject;
		} else {
			// The first entry whose running total exceeds the random value wins, and its prefab is
			// loaded by name from Resources under GO_path.
			for (int i = 0; i < GO.Count; i++)
			{
				probabilitySum+=GO[i].Probability;
				if (randomPrefab<probabilitySum)
				{
					newGO = Instantiate(Resources.Load(GO_path+GO[i].Prefab)) as GameObject;
					break;
				}
			}
		}

		// A viewport x between 0.1 and 0.9 keeps the object off the side edges, and y 1.1 places
		// it just above the top of the view. The z value is a distance from the camera: a camera
		// at z -10 gives 13 units ahead.
		newGO.transform.position= Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(0.1f,0.9f), 1.1f, -1*Camera.main.transform.position.z+3)); 
		newGO.transform.localScale= new Vector3(0.3f, 0.3f, 0.3f);
		Rigidbody rb= newGO.GetComponent<Rigidbody>();
		// Changes only the spawned instance's Rigidbody: 40% more drag and 20% less mass.
		rb.drag*=1.4f;
		rb.mass*=0.8f;
		newGO.transform.parent = MyObjects.GO_Folder.transform;
	}
		
	void Update(){

	}
			
	void FixedUpdate () {
		if(!KinematicPause)
		{
			// After each spawn, the next delay is drawn within ±20% of the base interval, so a 2 s
			// interval gives 1.6 to 2.4 s. Inside FixedUpdate, Time.deltaTime returns the fixed
			// step.
			if (spawnGOInterval<0){
				CreateGO();
				spawnGOInterval=(Random.Range(createGOInterval-createGOInterval/5f, createGOInterval+createGOInterval/5f));
			} else spawnGOInterval-=Time.deltaTime;
			
			if (spawnAsteroidInterval<0){
				SpecialEffectsHelper.Instance.Asteroid();
				spawnAsteroidInterval=Random.Range(createAsteroidInterval-createAsteroidInterval/5f, createAsteroidInterval+createAsteroidInterval/5f);
			} else spawnAsteroidInterval-=Time.deltaTime;
		}
	}

	/// <summary>
	/// Swaps the base interval between 5000 s and 2 s. Turning asteroids back on uses 2 s rather
	/// than the mission's value, and a countdown already running finishes first.
	/// </summary>
	public void TurnAsteroidsOnOff(){
		if (createAsteroidInterval<1000){
			createAsteroidInterval=5000;
		} else createAsteroidInterval=2f;
	}
}
