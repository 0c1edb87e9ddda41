using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The player entering this trigger loads the active level again.
/// </summary>
public class RestartLevel : MonoBehaviour
{
    const string playerTag = "Player";
    
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == playerTag)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
