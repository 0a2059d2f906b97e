/*
 * A particle-system component that holds a star CSV asset and a star limit. Awake caches the
 * ParticleSystem, which RequireComponent guarantees is present. CreateStars splits the CSV into
 * lines and reads the current particles into a buffer sized by the limit.
 */
using UnityEngine;
using System;
using StaticMap;

[RequireComponent(typeof(ParticleSystem))]
public class CStarSky : MonoBehaviour
{
    [SerializeField]
    private TextAsset m_StarCSV;

    private ParticleSystem m_ParticleSystem;

    [SerializeField]
    private int m_MaxStars = 1000;

    void Awake()
    {
        m_ParticleSystem = GetComponent<ParticleSystem>();
    }

    void CreateStars()
    {
        var lines = m_StarCSV.text.Split('\n');

        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[m_MaxStars];
        m_ParticleSystem.GetParticles(particles);

        for( int i = 0, count = Mathf.Min(particles.Length, m_MaxStars); i < count; i++ )
        {

        }
    }
}
