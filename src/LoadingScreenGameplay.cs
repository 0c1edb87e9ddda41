/*
 * Keeps one loader across scene changes, and later copies destroy themselves. LoadingScreen waits
 * two seconds of scaled time and then starts loading the Gameplay scene asynchronously, running on
 * whichever object started it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreenGameplay : MonoBehaviour
{
    public static LoadingScreenGameplay instance;

    AsyncOperation async;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public IEnumerator LoadingScreen()
    {
        yield return new WaitForSeconds(2);
        async = SceneManager.LoadSceneAsync("Gameplay");

        yield return null;
    }
}
