/*
 * Drives one asteroid: each time the object is enabled it is placed, scaled and spun again, taps
 * count down its hit counter until it explodes, and dragging throws it. Awake caches the Game
 * component on the main camera and the Rigidbody once. OnEnable reruns Init on every activation,
 * so deactivating the object in DestroyAsteroid lets it be reused. Only asteroids placed near
 * world z 0 take input and collide; the others are triggers that ignore input.
 */
using UnityEngine;

public class GO_Asteroid : MonoBehaviour {
	//--Связь с Game.---//
	private Game gameScript;
    //--Связь с Game.---//
    private bool addForce;
    public Vector3 mouseUpAddForce = Vector3.zero;
    private Rigidbody asteroidRigidbody;
    int health;
    int counter;
    bool asteroidIsBack;
    void OnEnable() {
        Init();
    }

    void Awake()
    {
        gameScript = Camera.main.GetComponent<Game>();
        asteroidRigidbody = GetComponent<Rigidbody>();
    }
    private void Init() {
        gameObject.layer = LayerMask.NameToLayer("IceCube");

        mouseUpAddForce = Vector3.zero;
        addForce = false;
        asteroidIsBack = false;

        if (gameUI.Instance.startDialogsShown)
        {
            // After the start dialogs, asteroids enter just above the top edge (viewport y 1.1).
            // 40% are placed at the camera's distance to z 0 and the rest 3 units further; with an
            // unrotated camera that is world z 0 or z 3. Before the dialogs, they are scattered
            // over and slightly beyond the whole view, all at the further depth.
            if (Random.value < 0.4f)
                transform.position = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(0f, 1f), 1.1f, -1f * Camera.main.transform.position.z));
            else
                transform.position = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(0f, 1f), 1.1f, -1f * Camera.main.transform.position.z + 3f));
        }
        else
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(-0.1f, 1.1f), Random.Range(-0.1f, 1.1f), -1f * Camera.main.transform.position.z + 3f));

        float z = transform.position.z;

        float meanScale = 1.2f;
        float scale_dev = 0.4f;
        transform.localScale = Vector3.one;
        // Size shrinks with depth: the factor is 0.9531 at z 0 and about 0.25 at z 3, times an
        // independent random 0.8 to 1.6 per axis. localScale is reset to one first so the x term
        // is 1.
        transform.localScale = (-0.2344f * z + 0.9531f) * transform.localScale.x * new Vector3(Random.Range(meanScale - scale_dev, meanScale + scale_dev), 
            Random.Range(meanScale - scale_dev, meanScale + scale_dev), Random.Range(meanScale - scale_dev, meanScale + scale_dev));


        // Drag grows with depth: 8.5 at z 0 and 13 at z 3. Angular velocity is cleared before the
        // random torque so a reused asteroid does not keep its old spin.
        asteroidRigidbody.drag = 1.5f * z + 8.5f;
        float angular_velocity = 1.5f;
        Vector3 rand_angular_vel = new Vector3(
                Random.Range(-angular_velocity, angular_velocity),
                Random.Range(-angular_velocity, angular_velocity),
                Random.Range(-angular_velocity, angular_velocity));

        asteroidRigidbody.angularVelocity = Vector3.zero;
        asteroidRigidbody.AddTorque(rand_angular_vel);

        // Front asteroids move to layer 0, while back ones keep the IceCube layer set at the start
        // of Init. The counter is the truncated sum of the scale axes times curDifficulty: axes
        // 0.95, 1.14 and 1.33 sum to 3.42, truncate to 3, and with difficulty 2 give 6. In galaxy
        // 0 only counter is halved, by integer division, so health keeps the full value.
        if(transform.position.z < 0.1f && transform.position.z > -0.1f) {
            gameObject.layer = 0;
            health = counter = (int)(transform.localScale.x + transform.localScale.y + transform.localScale.z) * gameUI.Instance.curDifficulty;
            if (gameUI.Instance.galaxyNumber == 0)
                counter /= 2;
            GetComponent <MeshCollider>().isTrigger = false;
        }
        else {
            GetComponent<MeshCollider>().isTrigger = true;
            asteroidIsBack = true;
        }
    }
    void OnMouseDown() {
        if (!gameUI.Instance.IsDialog() && !asteroidIsBack) {
            // The asteroid breaks when counter drops below zero, so a counter of 6 takes seven
            // taps and a counter of 0 breaks on the first.
            counter--;
            if (counter < 0) {
                SoundEffectsHelper.Instance.AsteroidExplosion();
                DestroyAsteroid(true, true);
            } else {
                SoundEffectsHelper.Instance.PlayPick(0.4f);

                SpecialEffectsHelper.Instance.DotSparkles(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }
    }
    void OnMouseDrag() {
        if (!gameUI.Instance.IsDialog() && !asteroidIsBack) {
            // Pull scales with screen width clamped to 1..2: 800 pixels gives 1.6, and 1920 gives
            // 2. The vector is twice that times the offset to the pointer, flattened in z and
            // capped at length 4, then kept for the release glide.
            float max_force_distance = Mathf.Clamp(Screen.width / 500f, 1f, 2f); //Расстояние в котором действует максимальная сила drag.
            mouseUpAddForce = 2f * max_force_distance * (Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position);
            mouseUpAddForce.z = 0f;
            mouseUpAddForce = Vector3.ClampMagnitude(mouseUpAddForce, 4f);
            asteroidRigidbody.AddForce(15f * mouseUpAddForce);
        }
    }
    void OnMouseUp() {
        if (!gameUI.Instance.IsDialog() && !asteroidIsBack)
            addForce = true;
    }
	void FixedUpdate () {
        
	}
	//Удаление астероидов и т. д.//
	void Update () {
		Vector3 rel_pos = transform.position - Camera.main.transform.position;
		// An asteroid past either side, or below the bottom border by half a unit, is deactivated
		// without bonus or effects. There is no top check, so asteroids spawned above the view are
		// not removed.
		if(rel_pos.x < gameScript.GetLeftLowBorder().x - 0.5f || rel_pos.x > gameScript.GetRightHighBorder().x + 0.5f
		   || rel_pos.y < gameScript.GetLeftLowBorder().y - 0.5f)
            DestroyAsteroid(false, false);
        if(addForce) { //критерий остановки
            // The stored vector is added to velocity once per rendered frame and decays by 2% each
            // time. From the cap of 4 it takes about 240 frames to drop under the 0.001 squared
            // cutoff; any contact in OnCollisionStay stops it sooner.
            asteroidRigidbody.velocity += mouseUpAddForce * 0.3f;
            mouseUpAddForce *= 0.98f;

            if(mouseUpAddForce.sqrMagnitude < 0.001f) {
                addForce = false;
            }
        }
	}	

    /// <summary>
    /// Only a break with addFreezeElement feeds health into the freeze bonus, and only while that
    /// bonus object is active. The same flag clears the hint aimed at this asteroid. Deactivation
    /// lets OnEnable reinitialise the asteroid when it is next activated.
    /// </summary>
    public void DestroyAsteroid(bool addFreezeElement, bool showExplosionFX) {
		if (addFreezeElement && gameUI.Instance.bonusFreezing.activeSelf)
			gameUI.Instance.AddFreezeElement (health);

		if (showExplosionFX) {
            SpecialEffectsHelper.Instance.AsteroidExplosion(transform.position);
            SpecialEffectsHelper.Instance.SnowflakeFX(transform.position);
		}
        if (Hints.Instance != null && addFreezeElement) {
            if (Hints.Instance.hints_Asteroid == gameObject) {
                if (Hints.Instance.IsInvoking())
                    Hints.Instance.CancelInvoke();
                Hints.Instance.hints_Asteroid = null;
                Hints.Instance.HideHints();
            }
            Hints.Instance.timeToTapAsteroids = 0;
        }
		gameObject.SetActive (false);
	}
    public void OnCollisionStay(Collision collision)
    {

        if (addForce)
            addForce = false;
    }
}
