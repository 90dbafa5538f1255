/*
 * Adds setting fields to the partial declarations of the two demo particle classes.
 */
using UnityEngine;

public partial class demoParticleControl
{
    public bool shootsTarget;
}

public partial class particleTrailRotation
{
    public bool local;
    public Vector3 rotationSpeed;
}
