/*
 * Controls one draggable ice cube: the pointer pulls it with a force, and on release it glides.
 * While it rests level it is made kinematic so it stays put. FixedUpdate does the freezing plus a
 * two-ray support test that unfreezes a resting cube with nothing under one side. Update removes
 * cubes that leave the view through gameUI.Instance.IceCubeDestroy. Its owner must call Init to
 * reset drag state and put the cube on z 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GO_IceCube : MonoBehaviour {
	//--Связь с Game.---//
	private Game gameScript;
	//--Связь с Game.---//

	public int GO_Score;
	public int GO_Amount;

	public Dictionary<string, int> containedGO = new Dictionary<string, int>();

	private Rigidbody iceCubeRigidbody;
    public bool isDragging; //Перемещается ли куб мыши данный момент.
    private bool addForce;
    private float kinematic_timer;

    int scaleLayerMask;

    //Параметры
    float scale;



	private Vector3 mouseUpAddForce = Vector3.zero;
	// Use this for initialization
	void Awake () {
        gameScript = Camera.main.GetComponent<Game>();
        iceCubeRigidbody = GetComponent<Rigidbody>();

        int layerMask_IceCube = 1 << LayerMask.NameToLayer("IceCube");
        int layerMask_Platform = 1 << LayerMask.NameToLayer("Platform");
        // Mask for the support rays: other ice cubes and platforms count as footing.
        scaleLayerMask = layerMask_IceCube | layerMask_Platform;
    }

    void OnDisable() {
    }
    public void Init() {
        kinematic_timer = 0;
        isDragging = false;
        addForce = false;
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }

	void OnMouseDrag () {
        if (!gameUI.Instance.IsDialog()) {
            float max_force_distance = Mathf.Clamp(Screen.width / 500f, 1f, 2f); //Расстояние в котором действует максимальная сила drag.
            // Same pull as the asteroid's, but with no factor of 2 and no length cap, so a distant
            // pointer gives a proportionally stronger force.
            mouseUpAddForce = max_force_distance * (Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position);
            mouseUpAddForce.z = 0;
            GetComponent<Rigidbody>().AddForce(15 * mouseUpAddForce);
        }
	}
    void OnMouseUp() {
        isDragging = false;
	// isDragging is cleared even during a dialog, but the glide only starts outside one.
	if (!gameUI.Instance.IsDialog ()) {
            addForce = true;
            kinematic_timer = 0;
	}
        
    }
    void OnMouseDown() {
        isDragging = true;
        addForce = false;
    }
	void FixedUpdate () {
        
        //Включение .isKinematic.
        scale = transform.localScale.x;
        // Folds each tilt into its distance from the nearest multiple of 90 degrees, from 0 to 45:
        // 88 gives 2, and 181 gives 1.
        float xAngle = transform.eulerAngles.x % 90 > 45 ? 90 - transform.eulerAngles.x % 90 : transform.eulerAngles.x % 90;
        float zAngle = transform.eulerAngles.z % 90 > 45 ? 90 - transform.eulerAngles.z % 90 : transform.eulerAngles.z % 90;
        // The cube freezes only when it is released, moving slower than 0.1 and within 2 degrees
        // of level for over a second of physics time. The timer keeps its value while tilted.
        // Dragging or motion unfreezes the cube at once.
        if (!isDragging && iceCubeRigidbody.velocity.magnitude < 0.1f)
        {
            if (xAngle % 90 < 2 && zAngle % 90 < 2)
            {
                kinematic_timer += Time.fixedDeltaTime;
                if (kinematic_timer > 1f)
                {
                    iceCubeRigidbody.isKinematic = true;
                    kinematic_timer = 0;
                }
            }
        }
        else
            iceCubeRigidbody.isKinematic = false;

        //Лечение ситуации с .isKinematic - застывание при перемещении из-за того что нет опоры под одной из сторон куба.
        if (iceCubeRigidbody.isKinematic)
        {
            RaycastHit hit;
            // Two short rays run just below the cube at x offsets of -0.1 and +0.1 times its
            // scale. The first result is saved before the second cast overwrites hit. Both rays
            // must find footing, or the cube is released to fall.
            Physics.Linecast(transform.position + new Vector3(-0.1f * scale, -0.45f * scale, 0f), transform.position + new Vector3(-0.1f * scale, -0.65f * scale, 0f), out hit, scaleLayerMask);
            bool rayHitExtras = hit.collider != null;
            Physics.Linecast(transform.position + new Vector3(0.1f * scale, -0.45f * scale, 0f), transform.position + new Vector3(0.1f * scale, -0.65f * scale, 0f), out hit, scaleLayerMask);
            rayHitExtras = rayHitExtras && hit.collider != null;
            if(!rayHitExtras)
                iceCubeRigidbody.isKinematic = false;
        }
    }

    //Удаление льдин и т. д.//
	void Update () {
        // Cubes get a full unit of margin past the left, right or bottom border, twice the
        // asteroid's, before they are removed.
        Vector3 rel_pos = transform.position - Camera.main.transform.position;
        if (rel_pos.x < gameScript.GetLeftLowBorder().x - 1f || rel_pos.x > gameScript.GetRightHighBorder().x + 1f
            || rel_pos.y < gameScript.GetLeftLowBorder().y - 1f)
            gameUI.Instance.IceCubeDestroy(gameObject);

        if (addForce) { //критерий остановки
             // The glide uses a 0.1 factor, weaker than the asteroid's 0.3, with the same 2% decay
             // and cutoff.
             iceCubeRigidbody.velocity += mouseUpAddForce * 0.1f;
            mouseUpAddForce *= 0.98f;

            if(mouseUpAddForce.sqrMagnitude < 0.001f) {
                addForce = false;
            }
        }
    }
    /// <summary>
    /// Halves size and mass and multiplies drag by 1.5. Calls compound, so two calls leave a
    /// quarter of the size and 2.25 times the drag.
    /// </summary>
    public void ShrinkGO()
    {
        transform.localScale /= 2;
        iceCubeRigidbody.drag *= 1.5f;
        iceCubeRigidbody.mass /= 2f;
    }

    void OnCollisionStay(Collision collision)
    {
        // A sideways impact faster than 0.3 frees a frozen cube, and any contact ends the glide.
        if (Mathf.Abs(collision.relativeVelocity.x) > 0.3f)
        {
            iceCubeRigidbody.isKinematic = false;
        }

        if (addForce)
            addForce = false;
    }
}
