/*
 * Drives two collision effects for the car: a one-shot shower burst at the first contact point
 * when a collision starts, and a spark stream that follows the contact while it lasts and stops on
 * exit or reset.
 */
using UnityEngine;


public class CarPlayerParticlesController : MonoBehaviour
{
    public ParticleSystem showerParticle;
    public ParticleSystem sparksParticle;

    ParticleSystem.Particle m_particle;

    void Start()
    {

    }

    void Update()
    {

    }
    public void On_CollisionEnter(Collision collision)
    {
        showerParticle.transform.position = collision.contacts[0].point;
        // Burst size scales with impact speed: a relative speed of 10 caps the burst at 20
        // particles.
        float particleCount = collision.relativeVelocity.magnitude *2;
        ParticleSystem.MainModule mp = showerParticle.main;
        mp.maxParticles = (int)particleCount;

        showerParticle.Play();
    }
    public void On_CollisionStay(Collision collision)
    {
        EmitParticle(collision);
    }
    public void On_CollisionExit()
    {
        StopEmitParticle();
    }
    public void EmitParticle(Collision collision)
    {
        sparksParticle.transform.position = collision.contacts[0].point;
        ParticleSystem.EmissionModule emissionModule = sparksParticle.emission;
        // Emission per second is seven times relative speed, e.g. 6 gives 42, updated on every
        // stay callback.
        float rateEmission = collision.relativeVelocity.magnitude*7;
        emissionModule.rateOverTime = rateEmission;
        if (!sparksParticle.isPlaying)
        {
            sparksParticle.Play();
        }
    }
    public void StopEmitParticle()
    {
        sparksParticle.Stop();
    }
    public void ResetValue()
    {
        sparksParticle.Stop();
        showerParticle.Stop();

    }
}
