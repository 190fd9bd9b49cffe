using UnityEngine;

public class Snowflake : MonoBehaviour
{
    private ParticleSystem snowflakes;
    private ParticleSystem.Particle[] PS_Particles;



    Vector3 freezeBtnPos;
    GameObject freezeBtn;

    void Start()
    {
        snowflakes = GetComponent<ParticleSystem>();
        freezeBtn = gameUI.Instance.bonusFreezing;
        freezeBtnPos = Camera.main.ScreenToWorldPoint(freezeBtn.transform.position);

        
    }

    void LateUpdate()
    {
        if(freezeBtn.activeSelf)
        {        
            InitializeIfNeeded();

            // GetParticles is allocation free because we reuse the PS_Particles buffer between updates
            int numParticlesAlive = snowflakes.GetParticles (PS_Particles);

            // Change only the particles that are alive
            for (int i = 0; i < numParticlesAlive; i++)
            {
                PS_Particles[i].position = Vector3.Lerp(PS_Particles[i].position, freezeBtnPos, 2 * Time.deltaTime);
            }

        // Apply the particle changes to the particle system
            snowflakes.SetParticles(PS_Particles, numParticlesAlive);
        }
    }
    

    void InitializeIfNeeded()
    {

        if (snowflakes == null)
            snowflakes = GetComponent<ParticleSystem>();

        if (PS_Particles == null || PS_Particles.Length < snowflakes.maxParticles)
		    PS_Particles = new ParticleSystem.Particle[snowflakes.maxParticles];
       
    }

}
