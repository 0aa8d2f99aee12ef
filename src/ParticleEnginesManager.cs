/*
 * Keeps the attached particle system's start lifetime near the range 0.3 to 0.5 seconds, nudging
 * it by deltaTime times 0.01 per frame when it is at or past a bound.
 */
using UnityEngine;

public class ParticleEnginesManager : MonoBehaviour
{
    private readonly float changeValue = 0.01f;

    private readonly float initStartLifeTime = 0.3f;
    private readonly float endStartLifeTime = 0.5f;

    private ParticleSystem particle;

    void Start ()
    {
        particle = GetComponent<ParticleSystem>();
        particle.startLifetime = initStartLifeTime;
	}
	
	void Update ()
    {
        UpdateParticleTime();
	}

    /// <summary>
    /// Between the bounds nothing changes, so starting at 0.3 it is raised just above 0.3 once and
    /// then stays there.
    /// </summary>
    private void UpdateParticleTime()
    {
        if (particle.startLifetime >= endStartLifeTime)
        {
            particle.startLifetime -= Time.deltaTime * changeValue;
        }
        if (particle.startLifetime <= initStartLifeTime)
        {
            particle.startLifetime += Time.deltaTime * changeValue;
        }
    }
}
