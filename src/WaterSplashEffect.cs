/*
 * Spawns a water splash where a non-player collider enters this trigger. Each frame it checks the
 * splashes and destroys each splash object once its particle system has stopped.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaterSplashEffect : MonoBehaviour
{
    public GameObject waterSplashParticles;

    private List<ParticleSystem> particles = new List<ParticleSystem>();

    void OnTriggerEnter(Collider other)
    {
        if ("PlayerCollider".Equals(other.gameObject.tag))
        {
            return;
        }

        // bounds.min is the lowest corner of the entering collider's world box, so the splash
        // appears at its bottom.
        Vector3 position = other.bounds.min;
        GameObject splashObject = Instantiate(waterSplashParticles, position, waterSplashParticles.transform.rotation);

        ParticleSystem splash = splashObject.GetComponent<ParticleSystem>();
        splash.Play();

        particles.Add(splash);
    }

    void Update()
    {
        // Walks backward so that removing an entry does not skip the next one.
        for (int i = particles.Count - 1; i > -1; i--)
        {
            ParticleSystem particle = particles[i];
            if (particle.isStopped)
            {
                GameObject particleObj = particle.gameObject;
                particles.Remove(particle);
                Destroy(particleObj);
            }
        }
    }
}
