/*
 * Keeps reusable pools of score pop-ups, asteroids, ice cubes, plevoks and particle effects, and
 * creates one-off interface pieces and fireworks. Start loads the asteroid, ice cube and plevok
 * prefabs. Init, which must run after that, builds a PoolHost hierarchy and fills each pool
 * through Utility, and Clear destroys it so Init can rebuild. The effect methods hand a pool and
 * an offset position to Utility, while the interface and firework methods instantiate fresh
 * objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialEffectsHelper : MonoBehaviour
{

	public static SpecialEffectsHelper Instance;

	public GameObject shrinkTarget;
	public GameObject fireworks;

	public ParticleSystem zoomFX;
	public ParticleSystem dotSparkles;
	public ParticleSystem asteroidExplosion;
	public ParticleSystem stonedFX;
	public ParticleSystem iceCubeCreateFX;
	public ParticleSystem teleportFX;
	public ParticleSystem snowflakeFX;
	public ParticleSystem carrotExplosionFX;

	public GameObject scoreBonus;
	public GameObject wiki_TopPnl;
	public GameObject wiki_Stamp;

	private GameObject[] asteroids;
	private GameObject iceCube;
	private GameObject plevok;

	private List<GameObject> scoreBonusPool;
	private List<GameObject> asteroidPool;
	private List<GameObject> iceCubePool;
	private List<GameObject> plevokPool;

	private List<ParticleSystem> zoomFXPool;
	private List<ParticleSystem> stonedFXPool;
	private List<ParticleSystem> dotSparklesPool;
	private List<ParticleSystem> asteroidExplosionPool;
	private List<ParticleSystem> iceCubeCreateFXPool;
	private List<ParticleSystem> teleportFXPool;
	private List<ParticleSystem> snowflakeFXPool;
	private List<ParticleSystem> carrotExplosionFXPool;

	private RectTransform UI;

	private GameObject poolHost;
	private GameObject fxPoolHost;
	public GameObject asteroidPoolHost;
	public GameObject iceCubePoolHost;
	public GameObject plevokPoolHost;

	/// <summary>
	/// Guards Init and Clear so each runs once per cycle: repeated Init calls keep the existing
	/// pools, and Clear before Init does nothing.
	/// </summary>
	private bool init = false;

	private void Awake()
    {
		Instance = this;
	}

	private void Start()
    {
		// UI stays null when no gameUI exists at Start, and ShrinkTargetCreate depends on it.
		if (gameUI.Instance != null) {
			UI = gameUI.Instance.GetComponent<RectTransform> ();
		}


		// Every prefab under Prefabs/Asteroids is copied into the array, and the whole array is
		// later passed to a single asteroid pool.
		GameObject[] LoadedAsteroids = Resources.LoadAll<GameObject>("Prefabs/Asteroids");
		asteroids = new GameObject[LoadedAsteroids.Length];
		for (int i = 0; i < LoadedAsteroids.Length; i ++) {
			asteroids[i] = LoadedAsteroids[i];
		}
		iceCube = Resources.Load<GameObject>("Prefabs/IceCube");
		plevok = Resources.Load<GameObject>("Prefabs/Plevok");

	}

	public void Init(){
		if (init) {return;}
		init = true;

		poolHost = new GameObject("PoolHost");
		// The pool root sits two levels above the game object folder, so MyObjects.GO_Folder must
		// be set and have those parents before Init runs.
		poolHost.transform.SetParent (MyObjects.GO_Folder.parent.parent);

		fxPoolHost = new GameObject ("FX");
		asteroidPoolHost = new GameObject ("Asteroids");
		iceCubePoolHost = new GameObject ("IceCubes");
		plevokPoolHost = new GameObject ("Plevoks");
		
		fxPoolHost.transform.SetParent (poolHost.transform);
		asteroidPoolHost.transform.SetParent (poolHost.transform);
		iceCubePoolHost.transform.SetParent (poolHost.transform);
		plevokPoolHost.transform.SetParent (poolHost.transform);

		// Counts passed to Utility are 10 pop-ups, 30 asteroids, 15 ice cubes and 5 plevoks; each
		// effect gets 5, except 2 for ice cube creation.
		scoreBonusPool = Utility.CreateGO_Pool (scoreBonus, 10, fxPoolHost.transform);
		asteroidPool = Utility.CreateGO_Pool (asteroids, 30, asteroidPoolHost.transform);
		iceCubePool = Utility.CreateGO_Pool (iceCube, 15, iceCubePoolHost.transform);
		plevokPool = Utility.CreateGO_Pool (plevok, 5, plevokPoolHost.transform);

		zoomFXPool = Utility.CreatePS_Pool(zoomFX, 5, fxPoolHost.transform);
		stonedFXPool = Utility.CreatePS_Pool(stonedFX, 5, fxPoolHost.transform);
		dotSparklesPool = Utility.CreatePS_Pool(dotSparkles, 5, fxPoolHost.transform);
		asteroidExplosionPool = Utility.CreatePS_Pool(asteroidExplosion, 5, fxPoolHost.transform);
		iceCubeCreateFXPool = Utility.CreatePS_Pool(iceCubeCreateFX, 2, fxPoolHost.transform);
		teleportFXPool = Utility.CreatePS_Pool(teleportFX, 5, fxPoolHost.transform);
		snowflakeFXPool = Utility.CreatePS_Pool (snowflakeFX, 5, fxPoolHost.transform);
		carrotExplosionFXPool = Utility.CreatePS_Pool(carrotExplosionFX, 5, fxPoolHost.transform);
	}

	public void Clear(){
		if (!init) {return;}

		init = false;

		// Destroy takes effect at the end of the frame. The lists are emptied so they keep no
		// references to the objects being removed.
		Destroy (poolHost);
		scoreBonusPool.Clear ();
		asteroidPool.Clear ();
		iceCubePool.Clear ();
		plevokPool.Clear ();

		zoomFXPool.Clear();
		stonedFXPool.Clear();
		dotSparklesPool.Clear();
		asteroidExplosionPool.Clear();
		iceCubeCreateFXPool.Clear ();
		teleportFXPool.Clear ();
		snowflakeFXPool.Clear ();
		carrotExplosionFXPool.Clear ();
	}

	public Transform Wiki_TopPnl(){
		// Returns a fresh, unpooled instance at the origin; the caller owns it and must destroy
		// it.
		return instantiate (wiki_TopPnl, Vector3.zero).transform;
	}

	public Transform Wiki_Stamp(){
		return instantiate (wiki_Stamp, Vector3.zero).transform;
	}

	public void ZoomFX(Vector3 position){
		Utility.PlayPS_Pool (zoomFXPool, position + new Vector3 (0f, -0.23f, 2.5f));
	}

	public GameObject Asteroid (){
		return Utility.GetGO_Pool (asteroidPool, Vector3.zero);
	}

	public GameObject IceCube(Vector3 position){
		return Utility.GetGO_Pool (iceCubePool, position);
	}

	public GameObject Plevok(Vector3 position){
		return Utility.GetGO_Pool (plevokPool, position);
	}


	public void ScoreBonus( int score , Vector3 position ){
        // The score is scaled by SS_OpenIAB.ScoreDoubler_Purchased before display: 50 shows +100
        // when that value is 2.
        score *= SS_OpenIAB.ScoreDoubler_Purchased;
		GameObject scoreBonus = Utility.GetGO_Pool (scoreBonusPool, position + new Vector3(0f, 0f, -1f));

		TextMesh[] textMeshes = new TextMesh[scoreBonus.transform.childCount];

		// Every child is expected to carry a TextMesh, and all of them show the same text.
		for(int i = 0; i < scoreBonus.transform.childCount; i ++ ){
			textMeshes[i] = scoreBonus.transform.GetChild(i).GetComponent<TextMesh>();
			textMeshes[i].text = "+" + score;
		}

		// Places the second label 0.1 behind the first along z, so the prefab needs at least two
		// children.
		textMeshes [1].transform.position = textMeshes [0].transform.position + new Vector3 (0f, 0f, 0.1f);

	}


	public void Stoned( Vector3 position){
		Utility.PlayPS_Pool (stonedFXPool, position + new Vector3 (0f, -0.23f, 2.5f));
	}

	public void DotSparkles(Vector3 position){
		Utility.PlayPS_Pool (dotSparklesPool, position + new Vector3(0f, 0f, 4f));
	}


	public void AsteroidExplosion(Vector3 position){
		Utility.PlayPS_Pool (asteroidExplosionPool, position + new Vector3(0f, 0f, 4f));
	}

	public void IceCubeCreateFX(Vector3 position){
		Utility.PlayPS_Pool (iceCubeCreateFXPool, position + new Vector3(0f, 0f, -2.5f));
	}


	public GameObject ShrinkTargetCreate(){
		GameObject newShrinkTarget = instantiate (shrinkTarget, Vector3.zero);
		newShrinkTarget.GetComponent<Target>().ParentRT = UI;
		RectTransform parentRT = newShrinkTarget.GetComponent<RectTransform> ();
		// With worldPositionStays false, the zeroed local position applies relative to MainScreen,
		// and a zero sizeDelta makes the rect match its anchors.
		newShrinkTarget.transform.SetParent(UI.FindChild ("MainScreen"), false);
		parentRT.localPosition = Vector2.zero;
		parentRT.sizeDelta = Vector2.zero;
		return newShrinkTarget;
	}


	public void TeleportFX(Vector3 position){ 
		Utility.PlayPS_Pool (teleportFXPool, position + new Vector3(0f, 0f, 4f));
	}

	public void CarrotExplosionFX(Vector3 position){
		Utility.PlayPS_Pool (carrotExplosionFXPool, position + new Vector3(0f, 0f, -2.5f));
	}

	public void SnowflakeFX(Vector3 position){
		Utility.PlayPS_Pool (snowflakeFXPool, position + new Vector3(0f, 0f, -2.5f));
	}

	public void Fireworks(GameObject fireworksCam){
		// One of seven colours is picked at random for each burst.
		Color[] colors = new Color[] { Color.blue , Color.cyan, Color.green, Color.magenta, Color.red, Color.white, Color.yellow}; 
		// Spawned at (100, 0, 7), then parented to the camera with its world position kept. It is
		// shifted by up to 2.5 in x and 4 in y and destroyed after 2 s.
		GameObject fireworksClone = Instantiate (fireworks, new Vector3 (100f, 0f, 7f), Quaternion.identity) as GameObject;
		ParticleSystem ps = fireworksClone.GetComponent<ParticleSystem> ();
		ps.startColor = colors [Random.Range (0, colors.Length)];
		fireworksClone.transform.SetParent (fireworksCam.transform);
		fireworksClone.transform.position += new Vector3 (Random.Range(-2.5f, 2.5f), Random.Range(-4f, 4f), 0);
		ps.Play ();
		Destroy (fireworksClone, 2f);
	}

	private ParticleSystem instantiate(ParticleSystem prefab, Vector3 position)
    {
		ParticleSystem newParticleSystem = Instantiate(prefab, position, Quaternion.identity) as ParticleSystem;
		
		Destroy(newParticleSystem.gameObject, newParticleSystem.startLifetime);
		
		return newParticleSystem;
	}

	private GameObject instantiate(GameObject prefab, Vector3 position)
    {
		// Plain instantiation with no timed destroy, used for interface pieces that callers keep.
		return Instantiate(prefab, position, Quaternion.identity) as GameObject;
	}

}
