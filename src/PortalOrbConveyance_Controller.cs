using UnityEngine;

// This is the struct for the particle that will fly towards the portal entry points.
public struct PortalOrbParticle
{
    /// <summary>
    /// sprite is null once the orb has landed and been destroyed, and Update skips it.
    /// </summary>
    public GameObject sprite;
    public Vector3 startPosition;
    public Vector3 endPosition;
    public float totalTime;
    public float currentTime;
}

/// <summary>
/// When first touched, sends one orb to each portal tagged Teleporter0. Each portal unlocks as its
/// own orb arrives.
/// </summary>
public class PortalOrbConveyance_Controller : MonoBehaviour
{
    // The particle prefab to use when shooting towards portals.
    public GameObject PortalOrbPrefab;
    public AnimationCurve flightPath;
    public float flightDelay;
    public float FlightTime;

    // Stores a list of all locked portals when colliding with this tile.
    GameObject[] LockedPortals;
    // Stores an array of current in-flight particles and how long they've been flying.
    PortalOrbParticle[] particles;
    // Stores whether the key has been activated.
    bool isActivated = false;

    void OnCollisionEnter2D(Collision2D other)
    {
        // Only activate if not already activated. Ensures this tile unlocks all portals only once.
        if (isActivated) return;
        else isActivated = true;

        // Portals are collected once, at contact time. A portal tagged later is never unlocked by
        // this tile.
        LockedPortals = GameObject.FindGameObjectsWithTag("Teleporter0");
        particles = new PortalOrbParticle[LockedPortals.Length];

        // This loop creates the particles that will fly towards the portals.
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].sprite = Instantiate(PortalOrbPrefab);
            particles[i].startPosition = transform.position;
            particles[i].endPosition = LockedPortals[i].transform.position;
            // A negative start time holds each orb at its origin for flightDelay seconds. The
            // clamped t stays 0 during the delay.
            particles[i].currentTime = -flightDelay;
            particles[i].totalTime = FlightTime;
            particles[i].sprite.transform.position = particles[i].startPosition;
        }
    }

    void Update()
    {
        if (particles == null)
        {
            return;
        }

        // Loop through all portal orbs and perform their movements.
        // Once the orbs reach the end, unlock the associated target portal.
        for (int i = 0; i < particles.Length; i++)
        {
            // A destroyed GameObject compares equal to null in Unity, so a landed orb is skipped.
            if (particles[i].sprite == null)
            {
                continue;
            }

            particles[i].currentTime += Time.deltaTime;

            // Get a percentage stretch of the total time via Time / Total.
            float t = particles[i].currentTime / particles[i].totalTime;

            // Get the direction we will move along via subtraction.
            // Then get the normalized direction and cross it with the view axis
            // for a perpendicular used in the next step.
            Vector3 forewardVec = particles[i].endPosition - particles[i].startPosition;
            Vector3 direction = forewardVec.normalized;
            Vector3 axisOfRotation = new Vector3(0, 0, -1);
            // Crossing with -Z gives a direction in the screen plane at right angles to the line
            // of flight. The curve value bends the orb sideways along it.
            Vector3 perpendicular = Vector3.Cross(direction, axisOfRotation);

            // Clamp the percentage between 0 and 1. Then get the base position along the line
            // of movement for the current frame. Finally, offset it along the perpendicular
            // by the flight path curve.
            Vector3 result = particles[i].startPosition + forewardVec * Mathf.Clamp01(t);
            // Uses the unclamped t, so the curve is also evaluated for t below 0 during the delay.
            result += perpendicular * (flightPath.Evaluate(t));

            particles[i].sprite.transform.position = result;

            // If the particle has reached the end, unlock the portal and delete the particle.
            if (particles[i].currentTime >= particles[i].totalTime)
            {
                LockedPortals[i].GetComponent<TeleportTile_TeleportScript>().UnlockTeleporter();
                // The trail emitter is detached before the orb is destroyed, so its particles
                // already in the air can finish.
                DetachParticles(particles[i].sprite);
                Destroy(particles[i].sprite);
            }
        }
    }

    // Moves the child emitter to be detached and orphaned for the time being.
    void DetachParticles(GameObject particle)
    {
        Transform particleEmitter = particle.transform.GetChild(0);

        if (particleEmitter != null)
        {
            // Setting the parent to null keeps the emitter's world position. Its scale is then
            // reset to 1.
            particleEmitter.parent = null;
            particleEmitter.localScale = Vector3.one;

            ParticleSystem particleSys = particleEmitter.GetComponent<ParticleSystem>();
            ParticleSystem.EmissionModule module = particleSys.emission;
            module.enabled = false;

            // Waits one start lifetime before destroying the emitter, so the last particles can
            // fade. Only the constant lifetime value is read.
            Destroy(particleEmitter.gameObject, particleSys.main.startLifetime.constant);
        }
    }
}
