/*
 * Once the stone falls below y = -210, this turns off its BoxCollider and removes this component,
 * so the check stops.
 */
using UnityEngine;

public class NuevasPiedrasConFisica : MonoBehaviour
{
    public GameObject stone;
   
       void Update()
        {            
            if (stone.transform.position.y < -210f)
            {
                stone.GetComponent<BoxCollider>().enabled = false;
                Destroy(GetComponent<NuevasPiedrasConFisica>());
            }
        }
}
