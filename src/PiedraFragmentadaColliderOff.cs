/*
 * Turns this object's MeshCollider into a trigger when it first touches something on the Ground
 * layer, so it stops colliding from then on.
 */
using UnityEngine;

public class PiedraFragmentadaColliderOff : MonoBehaviour
{
    MeshCollider meshCollider;
    // Start is called before the first frame update
    void Start()
    {
        meshCollider = this.gameObject.GetComponent<MeshCollider>();
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            meshCollider.isTrigger = true;
        }

    }
}
