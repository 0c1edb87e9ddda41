/*
 * Tests whether an object staying in this trigger is tagged Player; the branch takes no action.
 */
using UnityEngine;

public class DetectarColisionConPlayer : MonoBehaviour
{
    private void OnTriggerStay(Collider target)
    {
        if(target.tag == "Player")
        {

        }
    }
}
