/*
 * Drives one playable object: its random look and size, tap to claim, drag to throw, facial
 * expressions, and behaviour tied to its tag (carrot, pear, amka, vaza, hedgehog, pillow). An
 * object starts "free" in play; the first tap scores it, moves it onto the play plane and lets it
 * be dragged. When MissionMenu.Instance exists, the object is a small floating decoration that is
 * never free, and bounds culling is skipped. OnCollisionEnter and OnCollisionExit keep
 * collidedObjects up to date. Freezing uses that list to merge the touching objects into one ice
 * cube, and the carrot blast uses it to push neighbours away. Hit marks are written into the
 * CollisionField materials by UpdateMask and faded out each frame by FadeMask.
 */
using System.Collections.Generic;
using UnityEngine;

public class GO_Script : MonoBehaviour
{
    /// <summary>
    /// FadeMask multiplies this by deltaTime as its lerp fraction. At 60 fps the hit mark's
    /// strength therefore keeps about 96.7% per frame.
    /// </summary>
    public float collisionDecayTime = 2.0f;

    /// <summary>
    /// Freezing adds up the GO_Score of every object it absorbs here, and the ice cube receives
    /// that sum plus this object's own score.
    /// </summary>
    private int collidedObjectsScore;
    /// <summary>
    /// Holds objects now touching this one whose tag is in MyObjects.GO_tags. Entries are only
    /// added when CreateObj.Instance exists, and they are removed when contact ends.
    /// </summary>
    private List<GameObject> collidedObjects = new List<GameObject>();
    /// <summary>
    /// These are the materials of the CollisionField child. Their "_Pos_a" vector stores the last
    /// hit point in xyz and its fading strength in w.
    /// </summary>
    private Material[] mats;
    public Material pillow_mat;
    private MeshFilter mesh;
    private Game gameScript;
    private bool isFaded = false;
    private Transform collisionField;
    /// <summary>
    /// Once a pillow hits it, this turns true and OnMouseDrag stops applying forces; nothing here
    /// sets it back.
    /// </summary>
    bool isStoned = false;
    private SpringJoint[] ropes;
    private SpringJoint[] ropesOtherSide;
    public SpriteRenderer[] eyes;
    public SpriteRenderer[] mouthes;
    private Animator[] eyesAnimator;
    public Sprite eyes_normal, eyes_ooo, eyes_closed;
    public Sprite[] mouth_normal;
    public Sprite mouth_ooo, mouth_cheese;
    private Rigidbody GORigidbody;
    Transform carrotCap;
    /// <summary>
    /// Counts frames, not seconds, so how often a pear teleports depends on the frame rate.
    /// </summary>
    private int pearTeleportCounter = 0;
    public bool isDragging = false;
    /// <summary>
    /// This is the last drag pull. After release, Update feeds it into the velocity while shrinking
    /// it, for as long as addForce holds.
    /// </summary>
    private Vector3 mouseUpAddForce = Vector3.zero;
    private bool addForce = false;
    private Vector3 oldVelocity = Vector3.zero;
    private float carrotGrowthTimer = 2f;
    int pearRandom = 1000;

    public int GO_Score;
    public bool turnOffPause;
    private float amkaPlevokTimer = 7;
    /// <summary>
    /// Stays true until the first tap claims the object. Only claimed objects react to hits, make
    /// sounds, score or lose score.
    /// </summary>
    private bool isFree = true;

    public bool GetIsFree()
    {
        return isFree;
    }
    private void Start()
    {
        // Each eye's Animator is looked up on its parent, so each entry of the eyes array must sit
        // under an Animator.
        eyesAnimator = new Animator[eyes.Length];
        for (int i = 0; i < eyes.Length; i++)
        {
            eyesAnimator[i] = eyes[i].GetComponentInParent<Animator>();
        }
        gameScript = Camera.main.GetComponent<Game>();
        GORigidbody = GetComponent<Rigidbody>();
        float scale = 1f;
        float eyeRange = 0.3f;
        float mouthRange = 0.3f;
        float scaleRange = 0.08f;
        float eyeScaleRange = 0.04f;
        float mouthScaleRange = 0.08f;

        if (MissionMenu.Instance != null)
        {
            // Every size range shrinks fivefold. The scale becomes 0.2 and its spread 0.016, so
            // each axis factor ends up between 0.184 and 0.216.
            var scaleFactor = 5f;
            scale /= scaleFactor;
            scaleRange /= scaleFactor;
            eyeScaleRange /= scaleFactor;
            mouthScaleRange /= scaleFactor;
            // The depth is the camera's distance to z = 0 plus 0.5, which places decorations
            // slightly behind the play plane.
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(0.1f, 0.9f), Random.Range(0.1f, 0.9f), -1f * Camera.main.transform.position.z + 0.5f));
            // Destroy takes effect at the end of the frame, so the BoxCollider size assignment
            // further down in Start still finds this collider.
            Destroy(GetComponent<BoxCollider>());
            GORigidbody.useGravity = false;
            GORigidbody.drag = 1;
            GORigidbody.mass = 1;
            gameObject.layer = LayerMask.NameToLayer("GO");
            for (int i = 0; i < eyes.Length; i++)
            {
                eyesAnimator[i].enabled = true;
            }
            isFree = false;
        }



        // The prefab's x scale serves as the base for all three axes. With a base of 1, each axis
        // gets its own random factor between 0.92 and 1.08.
        transform.localScale = transform.localScale.x * new Vector3(Random.Range(scale - scaleRange, scale + scaleRange), Random.Range(scale - scaleRange, scale + scaleRange), Random.Range(scale - scaleRange, scale + scaleRange));
        if (mouthes.Length == 1)
            mouthes[0].gameObject.transform.localScale = new Vector3(Random.Range(mouthRange - mouthScaleRange, mouthRange + mouthScaleRange), Random.Range(mouthRange - mouthScaleRange, mouthRange + mouthScaleRange), Random.Range(mouthRange - mouthScaleRange, mouthRange + mouthScaleRange));
        if (eyes.Length == 1)
            eyes[0].gameObject.transform.localScale = new Vector3(Random.Range(eyeRange - eyeScaleRange, eyeRange + eyeScaleRange), Random.Range(eyeRange - eyeScaleRange, eyeRange + eyeScaleRange), Random.Range(eyeRange - eyeScaleRange, eyeRange + eyeScaleRange));
        // The cube collider grows with the camera's orthographic size. A size of 5 gives 0.35·5 −
        // 0.15 = 1.6 per side.
        float collisionSize = 0.35f * Camera.main.orthographicSize - 0.15f;
        transform.GetComponent<BoxCollider>().size = new Vector3(collisionSize, collisionSize, collisionSize);
        float maxRotate = 0.5f;
        Vector3 RandomSpinVector = new Vector3(Random.Range(-maxRotate, maxRotate), Random.Range(-maxRotate, maxRotate), Random.Range(-maxRotate, maxRotate));
        GORigidbody.AddTorque(RandomSpinVector);
        // DefaultSprites picks a random mouth, and the loop below then swaps the eyes to closed,
        // so unclaimed objects look asleep.
        DefaultSprites();
        for (int i = 0; i < eyes.Length; i++)
        {
            eyes[i].sprite = eyes_closed;
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "CollisionField")
            {
                collisionField = transform.GetChild(i);
                break;
            }
        }
        if (gameObject.tag == "carrot")
        {
            carrotCap = transform.FindChild("Carrot_Cap");
        }
        // CollisionField must exist by now; it was found by name in the loop above, and its
        // materials and mesh are used for the hit marks.
        mats = collisionField.GetComponent<Renderer>().materials;
        mesh = collisionField.GetComponent<MeshFilter>();
    }
    private void OnMouseDown()
    {
        if (!gameUI.Instance.IsDialog())
        {
            // Tapping an already claimed object while freezing mode is on turns it, and what it
            // touches, into an ice cube.
            if (gameUI.Instance.isFreezing && !isFree)
            {
                Freezing();
            }
            if (isFree && MissionMenu.Instance == null)
            {
                if (Hints.Instance.enabled)
                {
                    Hints.Instance.timeToTapGO = 0f;
                    if (turnOffPause)
                    {
                        turnOffPause = false;

                        gameUI.Instance.HideHints();
                    }
                }
                gameObject.layer = LayerMask.NameToLayer("GO");
                if (carrotCap != null)
                    carrotCap.gameObject.layer = LayerMask.NameToLayer("GO");
                var bc = gameObject.GetComponent<BoxCollider>();
                if (bc != null)
                    Destroy(bc);
                GORigidbody.drag /= 1.7f;
                isFree = false;
                // If the object is narrower than 1 in x, it is widened to exactly 1 and y and z
                // are scaled by the same ratio. For example, (0.95, 1.0, 1.05) becomes (1, 1.053,
                // 1.105).
                if (transform.localScale.x < 1)
                {
                    var scale = 1f / transform.localScale.x;
                    transform.localScale = new Vector3(1, transform.localScale.y * scale, transform.localScale.z * scale);
                }
                // Free objects may sit off the play plane, so z is zeroed on claim, letting the
                // object collide with the others.
                transform.position = new Vector3(transform.position.x, transform.position.y, 0f);
                gameUI.Instance.ChangeScore(GO_Score, 1, gameObject.tag);
                for (int i = 0; i < eyes.Length; i++)
                {
                    eyesAnimator[i].enabled = true;
                }
                SoundEffectsHelper.Instance.FirstClick();
                SpecialEffectsHelper.Instance.ScoreBonus(GO_Score, transform.position);
                SpecialEffectsHelper.Instance.ZoomFX(transform.position);
            }
            if (!gameUI.Instance.isFreezing) SoundEffectsHelper.Instance.PlayVoicesOnClick(gameObject.tag, 1.2f);
            // This is set for every tap outside a dialog, claimed or not, and it cancels any
            // release push still running.
            isDragging = true;
            addForce = false;
        }
    }

    void OnMouseDrag()
    {
        if (!gameUI.Instance.IsDialog() && !isStoned)
        {
            // The pull scales with screen width, clamped between 1 and 2. An 800-pixel screen
            // gives 1.6.
            float powerFactor = Mathf.Clamp(Screen.width / 500f, 1f, 2f);
            mouseUpAddForce = powerFactor * (Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position);
            mouseUpAddForce.z = 0;
            // The pull is capped at length 4, so the force added each frame is at most 40 whatever
            // the drag distance.
            mouseUpAddForce = Vector3.ClampMagnitude(mouseUpAddForce, 4f);
            GORigidbody.AddForce(10f * mouseUpAddForce);
        }

    }

    void OnMouseUp()
    {
        if (!gameUI.Instance.IsDialog())
        {
            isDragging = false;
            addForce = true;
        }
    }
    private void FixedUpdate()
    {
    }
    private void Update()
    {
        if (!isFree)
        {
            if (Random.value < 0.005f) SoundEffectsHelper.Instance.PlayVoices(gameObject.tag, "normal", 1.2f);
            // The shocked face fires when the downward speed first passes 0.8, or on every frame
            // the speed is above 10. oldVelocity, saved below, provides the previous frame for
            // these edge checks.
            if ((GORigidbody.velocity.y < -0.8 && oldVelocity.y >= -0.8) || GORigidbody.velocity.magnitude > 10)
            {
                SoundEffectsHelper.Instance.PlayVoices(gameObject.tag, "ooo", 0.75f);
                OOOSprites();
            }
            // The reset threshold of −1 is lower than the trigger of −0.8, so small wobbles do not
            // flip the face back and forth.
            if (GORigidbody.velocity.y >= -1 && oldVelocity.y < -1)
            {
                if (GORigidbody.velocity.magnitude <= 10) DefaultSprites();
            }

            // Objects held by a rope skip the release push. Each frame adds 20% of the remaining
            // pull and cuts it by 5%. From length 4 the push lasts about 94 frames, until the
            // squared length drops below 0.001.
            if (addForce && gameObject.GetComponent<SpringJoint>() == null)
            {
                GORigidbody.velocity += mouseUpAddForce * 0.2f;
                mouseUpAddForce *= 0.95f;
                if (mouseUpAddForce.sqrMagnitude < 0.001f) addForce = false;
            }
            oldVelocity = GORigidbody.velocity;
            if (isFaded) FadeMask();
            if (MissionMenu.Instance == null)
            {
                if (gameObject.tag == "amka")
                {
                    amkaPlevokTimer -= Time.deltaTime;
                    if (amkaPlevokTimer < 0)
                    {
                        SoundEffectsHelper.Instance.AmkaPlevok();
                        // The sound plays at once and the projectile follows 0.7 s later through
                        // Invoke, which calls it by its method name.
                        Invoke("CreatePlevok", 0.7f);
                        amkaPlevokTimer = 7f;
                    }
                }
                if (gameObject.tag == "carrot")
                {
                    carrotGrowthTimer -= Time.deltaTime;
                    if (carrotGrowthTimer < 0)
                    {
                        carrotGrowthTimer = 2f;
                        Vector3 localPos = carrotCap.transform.localPosition;
                        // The cap is moved under the camera while the body is scaled, so its own
                        // size stays unchanged; it is then put back at its earlier local position.
                        carrotCap.parent = Camera.main.transform;
                        gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * 1.08f, gameObject.transform.localScale.y * 1.1f, gameObject.transform.localScale.z * 1.08f);
                        carrotCap.parent = gameObject.transform;
                        carrotCap.transform.localPosition = localPos;
                        GORigidbody.mass *= 1.1f;
                        // Height grows by 10% per two-second step. From a y scale of 1, the 16th
                        // step reaches 4.59 and the carrot bursts, after about 32 seconds.
                        if (gameObject.transform.localScale.y > 4.5f)
                        {
                            Vector3 v = Camera.main.WorldToViewportPoint(gameObject.GetComponent<MeshRenderer>().bounds.center);
                            v.z = -1f * Camera.main.transform.position.z;
                            SpecialEffectsHelper.Instance.CarrotExplosionFX(Camera.main.ViewportToWorldPoint(v));
                            SoundEffectsHelper.Instance.CarrotDeath();
                            SoundEffectsHelper.Instance.MeteoritExplosion();
                            foreach (var c in collidedObjects)
                            {
                                if (c != null)
                                {
                                    var rigidbody = c.GetComponent<Rigidbody>();
                                    if (rigidbody)
                                    {
                                        var direction = c.transform.position - transform.position;

                                        // Every neighbour that is still alive and has a Rigidbody
                                        // is pushed straight away from the carrot's centre with a
                                        // force of 1400.
                                        rigidbody.AddForce(direction.normalized* 1400);
                                    }
                                }
                            }
                            Camera.main.GetComponent<CameraShake>().shake = 1f;

                            DestroyGO(true);
                            // Returning here skips the remaining per-frame logic for an object
                            // that is about to be destroyed.
                            return;
                        }
                        else
                        {
                            if (gameObject.transform.localScale.y > 3.5f)
                            {
                                Camera.main.GetComponent<CameraShake>().shake = 1f;
                            }
                            // Each growth step that does not burst adds 3 points, both to the
                            // score and to this object's GO_Score. That makes a later loss or
                            // freeze worth more.
                            GO_Score += 3;
                            SpecialEffectsHelper.Instance.ScoreBonus(3, transform.position);
                            SoundEffectsHelper.Instance.CarrotGrowth();
                            gameUI.Instance.ChangeScore(3, 0, string.Empty);
                        }
                    }
                }
                if (gameObject.tag == "pear")
                {
                    pearTeleportCounter++;
                    // The teleport interval is redrawn from 500 to 1999 frames each time, because
                    // the integer Random.Range excludes its upper bound.
                    if (pearTeleportCounter % pearRandom == 0)
                    {
                        SpecialEffectsHelper.Instance.TeleportFX(transform.position);
                        SoundEffectsHelper.Instance.Teleport();
                        SoundEffectsHelper.Instance.PlayVoices(gameObject.tag, "teleport", 1.1f);
                        transform.position = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(0.1f, 0.9f), Random.Range(0.65f, 0.95f), -1f * Camera.main.transform.position.z));
                        gameObject.GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(-25, 25), Random.Range(-25, 25), Random.Range(-25, 25)));
                        pearTeleportCounter = 0;
                        pearRandom = Random.Range(500, 2000);
                    }
                }
            }
        }
        if (MissionMenu.Instance == null)
        {
            var rel_pos = transform.position - Camera.main.transform.position;
            // This check runs for free objects too. The margin is only 0.5, and the object is
            // destroyed once it passes the left, right or bottom border.
            if (rel_pos.x < gameScript.GetLeftLowBorder().x - 0.5f || rel_pos.x > gameScript.GetRightHighBorder().x + 0.5f || rel_pos.y < gameScript.GetLeftLowBorder().y - 0.5f)
            {//destroy GO
                DestroyGO(true);
            }
        }
    }
    private void DefaultSprites()
    {
        for (int i = 0; i < eyes.Length; i++)
        {
            eyesAnimator[i].SetBool("Eyes_ooo", false);
            eyes[i].sprite = eyes_normal;
        }
        // mouth_normal needs at least two entries. A coin flip picks one face, and all mouths show
        // it.
        if (Random.value > 0.5)
            for (int i = 0; i < mouthes.Length; i++)
            {
                mouthes[i].sprite = mouth_normal[0];
            }
        else
            for (int i = 0; i < mouthes.Length; i++)
            {
                mouthes[i].sprite = mouth_normal[1];
            }

    }
    private void OOOSprites()
    {
        for (int i = 0; i < eyes.Length; i++)
        {
            eyes[i].sprite = eyes_ooo;
            eyesAnimator[i].SetBool("Eyes_ooo", true);
        }
        for (int i = 0; i < mouthes.Length; i++)
        {
            mouthes[i].sprite = mouth_ooo;
        }
    }
    private void Freezing()
    {
        var goDictionary = new Dictionary<string, int>();
        // The total starts with this object's size, and each absorbed neighbour then adds its own.
        float IceCubeVolume = GOVolume(gameObject);
        gameUI.Instance.isFreezing = false;
        if (Hints.Instance.enabled)
        {
            Hints.Instance.timeToFreezeGO = 0f;
            Hints.Instance.timeToTapGO -= 5f;
            Hints.Instance.timeToFreeze -= 5f;
            Hints.Instance.HideHints();
            
        }
        foreach (var c in collidedObjects)
        {
            if (c != null)
            {
                if (goDictionary.ContainsKey(c.tag))
                {
                    goDictionary[c.tag]++;
                }
                else
                {
                    goDictionary.Add(c.tag, 1);
                }
                // Each absorbed object must carry a GO_Script, because its GO_Score is read here.
                collidedObjectsScore += c.GetComponent<GO_Script>().GO_Score;
                IceCubeVolume += GOVolume(c);
                Destroy(c);
            }
        }
        // Destroy is deferred, so the transform position and collidedObjects can still be read
        // below to place and size the ice cube.
        DestroyGO(false);

        var ic = SpecialEffectsHelper.Instance.IceCube(transform.position);
        SpecialEffectsHelper.Instance.IceCubeCreateFX(transform.position);
        SoundEffectsHelper.Instance.IceCubeCreate();
        // The bonus is 10 plus 5 for each object frozen, counting this one. With two neighbours,
        // that is 10 + 3·5 = 25.
        SpecialEffectsHelper.Instance.ScoreBonus(10 + (collidedObjects.Count + 1) * 5, transform.position);
        gameUI.Instance.ChangeScore(10 + (collidedObjects.Count + 1) * 5, 0, "IceCube");
        
        // Profit falls as more objects are frozen: 1.4 for a single object, about 1.0, 0.867 and
        // 0.733 for two to four, and 0.6 beyond that.
        float profit = (collidedObjects.Count + 1) > 4 ? 0.6f : (collidedObjects.Count+1) > 1 ? -0.1333f * (collidedObjects.Count + 1) + 1.2667f : 1.4f;

        // At a volume of 27 or less, the scale follows a quadratic; a volume of 10 gives −0.21 +
        // 1.11 + 0.2441 = 1.144. Profit only matters above 27.
        float iceScale = IceCubeVolume > 27 ? 1.69f*profit : -0.0021f * IceCubeVolume * IceCubeVolume + 0.111f * IceCubeVolume + 0.2441f;

        ic.transform.localScale = new Vector3(iceScale, iceScale, iceScale);
        
        var iceCube = ic.GetComponent<GO_IceCube>();
        iceCube.GO_Score = GO_Score + collidedObjectsScore;
        if (goDictionary.ContainsKey(tag))
        {
            goDictionary[tag]++;
        }
        else
        {
            goDictionary.Add(tag, 1);
        }
        iceCube.containedGO = goDictionary;
        iceCube.GO_Amount = collidedObjects.Count + 1;

        Rigidbody rb = ic.GetComponent<Rigidbody>();
        rb.velocity = Vector3.zero;
        // With a scale of 1.144, mass is 1.716 and drag 6.64. Mass is clamped to 1.3–2 and drag to
        // 6.5–9.
        rb.mass = Mathf.Clamp(iceScale * 1.5f, 1.3f, 2f);
        rb.drag = Mathf.Clamp(iceScale * 5.8f, 6.5f, 9f);
        iceCube.Init();
        gameUI.Instance.btnFreezeImage.fillAmount = 0;
        gameUI.Instance.btnFreezeAnimator.SetTrigger("Normal");
    }
    private void DestroyGO(bool changeScore)
    {
        Object.Destroy(gameObject);
        if (!isFree)
        {
            if (changeScore)
            {
                // Losing a claimed object takes its current GO_Score away. Freezing passes false,
                // because its points move into the ice cube.
                gameUI.Instance.ChangeScore(-GO_Score, -1, gameObject.tag);
            }
            if (gameObject.tag == "vaza") DelRopes();
        }
    }
    /// <summary>
    /// Each rope is two SpringJoints, one on each body. Both ends are removed so the partner does
    /// not stay tied to a destroyed body.
    /// </summary>
    void DelRopes()
    {
        ropes = GetComponents<SpringJoint>();
        foreach (var r in ropes) {
            if (r.connectedBody != null)
            {
                ropesOtherSide = r.connectedBody.GetComponents<SpringJoint>();
                foreach (var o in ropesOtherSide) {
                    if (o.connectedBody == GORigidbody)
                    {
                        Destroy(o);
                    }
                }
            }
            Destroy(r);
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        bool contains = false;
        if (CreateObj.Instance != null)
        {
            for (int i = 0; i < MyObjects.GO_tags.Length; i++)
            {
                if (collision.gameObject.tag == MyObjects.GO_tags[i])
                {
                    contains = true;
                    break;
                }
            }
        }
        if (contains)
        {
            if (!collidedObjects.Contains(collision.gameObject)) collidedObjects.Add(collision.gameObject);
        }
        if (!isFree)
        {
            // Contacts slower than 0.4 count only for tracking; faster ones set off the reactions
            // below.
            if (collision.relativeVelocity.magnitude > 0.4)
            {
                bool roped = false;
                bool alreadyRoped = false;
                for (int i = 0; i < mouthes.Length; i++)
                {
                    mouthes[i].sprite = mouth_cheese;
                }

                SoundEffectsHelper.Instance.PlayVoices(gameObject.tag, "cheese", 1);
                Invoke("DefaultSprites", 3);
                // The hedgehog and the other body each get a push of 400 in opposite directions.
                // Ice cubes are left out.
                if (gameObject.tag == "hedgehog" && collision.gameObject.GetComponent<Rigidbody>() && collision.gameObject.tag != "IceCube")
                {
                    var direction = collision.gameObject.transform.position - transform.position;
                    collision.rigidbody.AddForce(direction.normalized * 400);
                    GORigidbody.AddForce(-1f * direction.normalized * 400);
                    SoundEffectsHelper.Instance.PlayPunch(0.4f);
                    SoundEffectsHelper.Instance.PlayVoices(gameObject.tag, "collision", 1.2f);
                }
                if (collision.gameObject.tag == "vaza" && gameObject.tag == "vaza")
                {
                    foreach (var c in gameObject.GetComponents<SpringJoint>())
                    {
                        if (c.connectedBody == collision.rigidbody)
                        {
                            roped = true;
                        }
                    }
                    if (!roped)
                    {
                        // Two vases that touch are tied by a breakable spring, unless this side
                        // already holds a joint to that body.
                        SpringJoint sj = gameObject.AddComponent<SpringJoint>();
                        sj.connectedBody = collision.rigidbody;
                        sj.breakForce = 15f;
                        sj.minDistance = 0.1f;
                        sj.spring = 15f;
                        sj.enableCollision = true;
                    }
                    else
                    {
                        alreadyRoped = true;
                    }
                }
                if (collision.gameObject.tag == "pillow" && !isStoned && gameObject.tag != "pillow")
                {
                    isStoned = true;
                    OOOSprites();
                    // Renderer.materials gives this object its own material instances, so
                    // pillow-stoning only changes this one object's look.
                    foreach (var m in transform.GetComponent<Renderer>().materials)
                    {
                        m.CopyPropertiesFromMaterial(pillow_mat);
                    }
                    if (carrotCap != null)
                    {
                        foreach (var m in carrotCap.GetComponent<Renderer>().materials)
                        {
                            m.CopyPropertiesFromMaterial(pillow_mat);
                        }
                    }
                    SpecialEffectsHelper.Instance.Stoned(collision.contacts[0].point);
                    SoundEffectsHelper.Instance.PlayVoices(gameObject.tag, "stoned", 1.2f);
                }
                // Faster hits leave a fading mark at the first contact point. Contacts between
                // vases that are already tied are left unmarked.
                if (collision.relativeVelocity.magnitude > 0.7 && !alreadyRoped)
                {
                    isFaded = true;
                    if (collision.contacts.Length > 0) UpdateMask(collision.contacts[0].point);
                }
            }
        }
        // Any object except an amka, free or claimed, takes in a spit projectile. The projectile
        // is turned off and the object grows by 25%.
        if (collision.gameObject.tag == "Plevok" && gameObject.tag != "amka")
        {
            StartCoroutine(PlevokDisable(collision.gameObject, 0));
            EnlargeGO();
        }
    }
    void OnCollisionExit(Collision collision)
    {
        if (collidedObjects.Contains(collision.gameObject)) collidedObjects.Remove(collision.gameObject);
    }
    public void OnCollisionStay(Collision collision)
    {
        // Any contact that lasts cancels the release push, so an object on the ground is not
        // driven into it.
        if (addForce) addForce = false;
    }
    private void UpdateMask(Vector3 hitPoint)
    {
        if (mats != null)
        {
            foreach (Material mat in mats)
            {
                // The hit point is turned into the mesh's local space, and w = 1 marks full
                // strength; FadeMask then lowers w.
                var _Pos_a = (Vector4)mesh.transform.InverseTransformPoint(hitPoint);
                _Pos_a.w = 1f;
                isFaded = true;
                mat.SetVector("_Pos_a", _Pos_a);
            }

        }
    }
    private float GOVolume(GameObject GO)
    {
        var GO_size = GO.GetComponent<MeshRenderer>().bounds.size;
        // This adds the three sides of the bounds instead of multiplying them, so a 1×1×1 box
        // counts as 3.
        return GO_size.x + GO_size.y + GO_size.z;
    }
    public void ShrinkGO()
    {
        // Scale and mass are both halved, and drag rises by half.
        transform.localScale/=2f;
        GORigidbody.drag *= 1.5f;
        GORigidbody.mass /= 2f;
    }
    private void EnlargeGO()
    {
        float scale = 1.25f;
        transform.localScale*=scale;
        // Only growth from spit leads here. With x and y starting at 1, the fifth step gives 3.05
        // + 3.05 > 5, and a non-carrot object bursts.
        if (transform.localScale.x + transform.localScale.y > 5 && gameObject.tag != "carrot")
        {
            Vector3 v = Camera.main.WorldToViewportPoint(gameObject.GetComponent<MeshRenderer>().bounds.center);
            v.z = -1f * Camera.main.transform.position.z;
            SpecialEffectsHelper.Instance.CarrotExplosionFX(Camera.main.ViewportToWorldPoint(v));
            SoundEffectsHelper.Instance.MeteoritExplosion();
            Camera.main.GetComponent<CameraShake>().shake = 1f;
            DestroyGO(true);
        }
        else
        {
            GORigidbody.drag *= scale;
            GORigidbody.mass /= scale;
        }
    }
    private System.Collections.IEnumerator PlevokDisable(GameObject plevok, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // The projectile is turned off, not destroyed, after the delay.
        plevok.SetActive(false);
    }
    private void CreatePlevok()
    {
        var plevok = SpecialEffectsHelper.Instance.Plevok(transform.position + new Vector3(0f, 0.2f, 0f));
        Rigidbody r = plevok.GetComponent<Rigidbody>();
        // Any motion the projectile still carries is cleared, so each spit starts with the same
        // upward push of 50 and a random sideways part from −50 to 50.
        r.velocity = Vector3.zero;
        r.angularVelocity = Vector3.zero;
        r.AddForce(new Vector3(Random.Range(-1f, 1f), 1f, 0f) * 50);
        StartCoroutine(PlevokDisable(plevok, 5f));
    }
    private void FadeMask()
    {
        for (int i = 0; i < mats.Length; i++)
        {
            Vector4 _Pos_a = mats[i].GetVector("_Pos_a");
            // The mark fades toward zero until w falls to 0.005. At 60 fps, starting from 1, that
            // takes about 156 frames, or 2.6 seconds.
            if (_Pos_a.w > 0.005)
            {
                var _Pos_a1 = _Pos_a;
                _Pos_a1.w = 0;
                Vector4 currentVector = Vector4.Lerp(_Pos_a, _Pos_a1, Time.deltaTime * collisionDecayTime);
                mats[i].SetVector("_Pos_a", currentVector);
            }
            else
            {
                // Once any material's mark has faded, Update stops calling FadeMask until the next
                // hit.
                isFaded = false;
            }
        }
    }
}
