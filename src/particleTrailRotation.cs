/*
 * Spins the object by rotationSpeed degrees per second, in local space by default or world space
 * when local is cleared.
 */
using UnityEngine;

[System.Serializable]
public partial class particleTrailRotation : MonoBehaviour {
    public particleTrailRotation () {
        local = true;
    }

    public virtual void Update () {
        if (local) transform.Rotate(rotationSpeed * Time.deltaTime);
        else transform.Rotate(rotationSpeed * Time.deltaTime, Space.World);
    }
}
