using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// OnTriggerEnter has an empty body, so entering this trigger changes nothing.
/// </summary>
public class RestartLevel : MonoBehaviour
{
    const string playerTag = "Player";
    
    public void OnTriggerEnter(Collider other)
    {
    }
}
