/*
 * Starts the shared loading coroutine on this object as soon as the scene starts.
 */
using UnityEngine;

public class LoadingScreenGameplayCheck : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(LoadingScreenGameplay.instance.LoadingScreen());
    }
}
