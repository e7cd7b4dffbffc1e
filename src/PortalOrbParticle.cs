using UnityEngine;

#region Structures

/// <summary>
/// currentTime runs from zero toward totalTime while the sprite moves from start to end.
/// </summary>
struct PortalOrbParticle
{
    public GameObject  sprite;
    public Vector3     startPosition;
    public Vector3     endPosition;
    public float       currentTime; 
    public float       totalTime;
}

#endregion
