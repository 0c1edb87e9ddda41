/*
 * Holds the chosen language and subtitle flag in one object that survives scene loads; any later
 * copy destroys itself in Awake, so the first stays in instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LanguageSelectionChecker : MonoBehaviour
{
    public static LanguageSelectionChecker instance;

    [Header("Configuración de idioma")]
    public EnumsManager.Language currentLanguageEnum;
    public bool subtitles;
    string sceneToLoadAfterLoading;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
