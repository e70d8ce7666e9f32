/*
 * Scales an object and every ParticleSystem in its hierarchy by one factor. Start applies
 * scaleFactor once unless it is 1. SetScale multiplies the root's localScale, then walks the
 * children depth first. For each system it multiplies the start size, the renderer's max particle
 * size and the size of particles already alive.
 */
using UnityEngine;

// ScaleParticles
public class ScaleParticles : MonoBehaviour {
    public float scaleFactor = 1;


    // Use this for initialization
    void Start () {
        // Factors multiply with the existing sizes, so calling SetScale twice with 2 gives 4.
        if (scaleFactor != 1.0f)
        {
            SetScale(scaleFactor);
        }
    }
	 
    void ScaleParticleObject(GameObject obj, float scaleValue)
    {
        ParticleSystem particle = obj.GetComponent<ParticleSystem> ();
        if (particle != null)
        {
            ScaleParticleSystem(particle, scaleValue);
        }

        for (int i = 0; i < obj.transform.childCount; i++)
        {
            // Recursing reaches nested systems. Only the root's localScale changes, and the
            // children inherit it.
            ScaleParticleObject(obj.transform.GetChild(i).gameObject, scaleValue);
        }
    }
	
    void ScaleParticleSystem(ParticleSystem particle, float scaleValue)
    {      
        particle.startSize *= scaleValue;

        //set max size of particle
        particle.GetComponent<ParticleSystemRenderer>().maxParticleSize *= scaleValue;

        //set current active particle size
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[particle.particleCount];
        // The buffer is sized to the live count, so every current particle is read, resized and
        // written back with SetParticles.
        particle.GetParticles(particles);

        if (particles != null)
        {
            for (int j = 0; j < particles.Length; j++)
            {
                particles[j].startSize *= scaleValue;
            }
            particle.SetParticles(particles, particles.Length);
        }
    }

    public void SetScale(float scaleValue)
    {
        transform.localScale *= scaleValue;
        ScaleParticleObject(gameObject, scaleValue);
    }


}
