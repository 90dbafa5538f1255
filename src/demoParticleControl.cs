/*
 * Puts the object at startPosition on Start, then each frame while shootsTarget holds pushes it
 * along world z.
 */
using UnityEngine;

[System.Serializable]
public partial class demoParticleControl : MonoBehaviour {
    public Vector3 startPosition = new Vector3(0, 0.1f, 0);
    public Vector3 startRotation = new Vector3(0, 0, 0);

    public float shootSpeed = 12.0f;
    public virtual void Start () {
        this.transform.position = startPosition;
    }
    
    public virtual void Update () {
        if (shootsTarget) {
            Vector3 position = this.transform.position;
            // Scaling by deltaTime makes shootSpeed a per-second rate: 12 × 0.02 s moves 0.24
            // units.
            position.z = this.transform.position.z + shootSpeed * Time.deltaTime;
            this.transform.position = position;
        }
    
    }
}
