/*
 * Spawns a meteorite that falls from the top-right corner of the view toward the platform and
 * shakes the camera while it flies. For its first three seconds the meteorite stays put; after
 * that, Update enables its constant force and spins the mesh. Its first hit on an "IceCube"
 * collider destroys every ice cube within two units, through gameUI. DestroyGO ends the meteorite
 * either way: on impact, or when it leaves the screen border. DestroyGO restores the camera shake
 * settings that Start saved, so Start must run before any exit path.
 */
using System.Collections.Generic;
using UnityEngine;

public class GO_Meteorit : MonoBehaviour
{
    private Game gameScript;
    private Transform GOMeteorit;
    private ConstantForce movingForce;
    List<GameObject> IceCubeinRadius = new List<GameObject>();
    private CameraShake cameraShake;
    float shakeAmount0;
    float shakeDecreaseFactor0;
	void Start () {
        gameUI.Instance.curMeteorit = gameObject;
        SoundEffectsHelper.Instance.MeteoritAlarm(0.12f);
        GOMeteorit = transform.FindChild("GO_Meteorit");
        gameScript = Camera.main.GetComponent<Game>();
        var r = GOMeteorit.GetComponent<MeshRenderer>();
        // Viewport (1,1) is the top-right corner, and a depth of minus the camera's z makes the
        // point land on the world z = 0 plane.
        transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, -1f * Camera.main.transform.position.z));
        transform.position += Camera.main.WorldToViewportPoint(new Vector3(r.bounds.size.x, r.bounds.size.y, 1f * Camera.main.transform.position.z));
        // The aim is the platform position minus the meteorite's own position, shifted further by
        // the world point at viewport (0.2, 0).
        var movingDir = gameUI.Instance.platform.transform.position - GOMeteorit.position - Camera.main.ViewportToWorldPoint(new Vector3(0.2f, 0f, -1f * Camera.main.transform.position.z));
        movingForce = GetComponent<ConstantForce>();
        // Only the x and y of the normalised direction are kept, scaled to 1000, and z is zeroed
        // so the flight stays in the play plane. The result is slightly under 1000 whenever the
        // direction had a z part.
        movingForce.force = new Vector3(movingDir.normalized.x * 1000f, movingDir.normalized.y * 1000f, 0f);
        cameraShake = Camera.main.GetComponent<CameraShake>();
        // These originals are written back by DestroyGO after the temporary rumble below has
        // replaced them.
        shakeAmount0 = cameraShake.shakeAmount;
        shakeDecreaseFactor0 = cameraShake.decreaseFactor;
        cameraShake.shakeAmount = 0.05f;
        // A decreaseFactor of zero is set together with a small shake, so the rumble is held at
        // 0.05 for the whole flight.
        cameraShake.decreaseFactor = 0;
        cameraShake.shake = 0.01f;

    }
    float timer=0;
    private void Update() {
        timer += Time.deltaTime;
        // The meteorite only moves and spins once three seconds have passed. After a collision,
        // nothing here runs again.
        if (timer > 3 & !collided)
        {
            if (!movingForce.enabled) movingForce.enabled = true;
            GOMeteorit.Rotate((Vector3.up + Vector3.right) * Time.deltaTime * 100f);
            var rel_pos = transform.position - Camera.main.transform.position;
            // The margin of 2.5 units is wider than the one ordinary objects use, so the meteorite
            // can appear and exit off-screen without being culled early. There is no check against
            // the top border, because it spawns above the view.
            if (rel_pos.x < gameScript.GetLeftLowBorder().x - 2.5f || rel_pos.x > gameScript.GetRightHighBorder().x + 2.5f || rel_pos.y < gameScript.GetLeftLowBorder().y - 2.5f)
            {//destroy GO
                // Stopping the rumble before DestroyGO means leaving the screen ends quietly, with
                // no final jolt.
                cameraShake.shake = 0;
                DestroyGO();
            }
        }
    }

    private void FixedUpdate()
    {

    }
    bool collided = false;
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "IceCube" && !collided)
        {
            // The blast radius is 2 world units around the meteorite's centre, not around the
            // contact point.
            CalculateGOinRadius(2.0f);
            foreach (var i in IceCubeinRadius)
            {
                SpecialEffectsHelper.Instance.CarrotExplosionFX(i.transform.position);
                gameUI.Instance.IceCubeDestroy(i);

            }
            // The flag is set before DestroyGO so that Update and any further contact this frame
            // ignore the meteorite.
            collided = true;
            SoundEffectsHelper.Instance.MeteoritExplosion();
            DestroyGO();
            // This is set after DestroyGO has restored the original amount and decay, so the
            // strong burst of 2 uses the normal settings and dies away.
            cameraShake.shake = 2f;

        }
    }

    private void CalculateGOinRadius(float radius)
    {
        var hitColliders = Physics.OverlapSphere(transform.position, radius);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            // One ice cube can own several colliders, so the Contains check stops the same object
            // from being exploded twice.
            if (hitColliders[i].gameObject.tag == "IceCube" && !IceCubeinRadius.Contains(hitColliders[i].gameObject))
            {
                IceCubeinRadius.Add(hitColliders[i].gameObject);
            }
        }
    }
    private void DestroyGO()
    {
        gameUI.Instance.ResetPlatformLights();
        cameraShake.decreaseFactor = shakeDecreaseFactor0;
        cameraShake.shakeAmount = shakeAmount0;
        SoundEffectsHelper.Instance.MeteoritAlarmDestroy();
        gameUI.Instance.isMeteoritComing = false;
        Object.Destroy(gameObject);
    }
    
}
