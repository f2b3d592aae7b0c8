/*
 * Serializable record pairing a physics material with its hit particles and audio type.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterialHitParticles
{
    public PhysicMaterial mat;
    public ParticleSystem particles;
    public Audio_HitSurfaceType audioType;
}
