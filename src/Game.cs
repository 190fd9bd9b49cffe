/*
 * Keeps the orthographic camera zoomed to fit stacked objects. Once a second, while not paused, a
 * horizontal ray probes for a resting, undragged object at 60% of screen height and nudges a
 * counter up or down. Each frame the camera grows or shrinks while that counter sits at +2 or -2.
 * The WORLD transform shifts down in step with the zoom, and the visible world borders are
 * recomputed and exposed through the getters.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game : MonoBehaviour
{
	/// <summary>
	/// Set in Awake only when the gameUI singleton exists.
	/// </summary>
	public static Game Instance;
    const float defaultCameraScale = 5.0f;

    GameObject platform;
    Vector3 leftLowBorder;
    Vector3 rightHighBorder;
    public Vector3 GetLeftLowBorder() { return leftLowBorder; }
    public Vector3 GetRightHighBorder() { return rightHighBorder; }
    /// <summary>
    /// Viewport height, as a fraction, of the ray that decides whether to zoom out.
    /// </summary>
    float scaleLevel = 0.6f;
    float scale_timer = 0.0f;
    int scaleLayerMask;
    /// <summary>
    /// Vote counter, clamped to -2..2 by CheckScale; Update zooms only at the extremes.
    /// </summary>
    int scaleInOut = 0;
    Transform World;

    void Awake()
    {
        // Without the UI singleton this scene cannot run, so the object removes itself and loads
        // the bootstrap scene instead.
        if (gameUI.Instance == null)
        {
            Destroy(gameObject);
            Application.LoadLevel("SingletonStart");
            return;
        }

        Instance = this;

        gameUI.Instance.route.value=0;
        gameUI.Instance.buttonsFolder.alpha = 0f;
    }

    void Start()
    {
        platform = gameUI.Instance.platform;
        World =GameObject.Find("WORLD").transform;
        Camera.main.orthographicSize = defaultCameraScale;
        // Borders are the world positions of the viewport's bottom-left and top-right corners at
        // the default size.
        leftLowBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
        rightHighBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0));

        platform.GetComponent<Animation>().Play();

        SpecialEffectsHelper.Instance.Init();

        // Only objects on the IceCube and GO layers can trigger a zoom.
        int iceMask = 1 << LayerMask.NameToLayer("IceCube");
        int GOMask = 1 << LayerMask.NameToLayer("GO");

        scaleLayerMask = iceMask | GOMask;
    }

	void OnDestroy()
    {
        if (SpecialEffectsHelper.Instance != null)
        {
            SpecialEffectsHelper.Instance.Clear();
        }
    }

    void Update()
    {
        if (!Settings_Game.Instance.AnyPause())
        {
            scale_timer += Time.deltaTime;

            // Probing runs about once per second, so the counter moves at most one step per
            // second.
            if (scale_timer > 1.0f)
            {
                CheckScale();
                scale_timer = 0f;
            }
        }

        float sign = Mathf.Sign(scaleInOut);
        // Integer division makes this true only when scaleInOut is exactly 2 or -2, because 1/2
        // and 0/2 give 0. At 2 the size grows 0.1 units per second and the world moves down; at -2
        // both reverse.
        if (((scaleInOut * sign) / 2) == 1)
        {
            float deltaCamScale = Time.deltaTime * 0.1f;
            Camera.main.orthographicSize += sign * deltaCamScale;
            World.position += sign * new Vector3(0, -deltaCamScale);

            leftLowBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
            rightHighBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0));
        }

        // Zooming in never goes below the default size, and reaching it snaps WORLD back to the
        // origin, undoing the accumulated shift.
        if (Camera.main.orthographicSize < defaultCameraScale) 
        { 
            Camera.main.orthographicSize = defaultCameraScale;
            World.position = Vector3.zero;
        }
    }

    void CheckScale()
    {
        RaycastHit hit;
        // The ray starts at the left screen edge and runs right across the screen. Its depth is
        // minus the camera z, so the origin lands on z=0 for a camera placed behind that plane.
        Physics.Raycast(
            Camera.main.ViewportToWorldPoint(new Vector3(0, scaleLevel, -1 * Camera.main.transform.position.z))
            , Vector3.right
            , out hit
            , Mathf.Infinity
            , scaleLayerMask);


        bool checkDecrease = false;
        if (hit.collider != null)
        {
            Rigidbody rBody = hit.collider.GetComponent<Rigidbody>();
            // A hit without a Rigidbody leaves checkDecrease false, so the counter is only
            // clamped.
            if (rBody != null)
            {
                // An object counts as settled when its vertical speed is within ±0.006 and it is
                // not being dragged; a settled object at this height votes to zoom out.
                if ((rBody.velocity.y < 0.006f) && (rBody.velocity.y > -0.006f) && !IsDragging(hit.collider.gameObject))
                {
                    scaleInOut += 1;
                }
                else
                {
                    checkDecrease = true;
                }
            }
        }
        else
        {
            checkDecrease = true;
        }

        if (checkDecrease)
        {
            // Shrinking is weighed only while zoomed out. A second ray 5% lower forms a band: a
            // settled object there sends the counter through Utility.CurToReq with 0 and 1 instead
            // of decrementing it.
            if (Camera.main.orthographicSize > defaultCameraScale)
            {
                Physics.Raycast(
                  Camera.main.ViewportToWorldPoint(new Vector3(0, scaleLevel - 0.05f, -1 * Camera.main.transform.position.z))
                  , Vector3.right
                  , out hit
                  , Mathf.Infinity
                  , scaleLayerMask);

                if (hit.collider != null)
                {
                    Rigidbody rBody = hit.collider.GetComponent<Rigidbody>();
                    if (rBody != null)
                    {
                        if ((rBody.velocity.y < 0.006f) && (rBody.velocity.y > -0.006f) && !IsDragging(hit.collider.gameObject))
                        {
                            scaleInOut = Utility.CurToReq(scaleInOut, 0, 1);
                        }
                        else { scaleInOut -= 1; }
                    }
                }
                else { scaleInOut -= 1; }
            }
            else
            {
                scaleInOut = Utility.CurToReq(scaleInOut, 0, 1);
            }
        }

        // Example: three settled hits in a row give 1, 2, then 3 clamped to 2, which starts the
        // zoom-out.
        scaleInOut = Mathf.Clamp(scaleInOut, -2, 2);
     }

    /// <summary>
    /// Checks GO_Script first, then GO_IceCube; an object with neither is treated as not dragged.
    /// </summary>
    bool IsDragging(GameObject GO)
    {
        bool result = false;

        if (GO.GetComponent<GO_Script>() != null)
        {
            result = GO.GetComponent<GO_Script>().isDragging;
        }
        else if (GO.GetComponent<GO_IceCube>() != null)
        {
            result = GO.GetComponent<GO_IceCube>().isDragging;
        }

        return result;
    }

    public void Reset_Scale()
    {
        Camera.main.orthographicSize = defaultCameraScale;
        World.position = Vector3.zero;
    }
}
