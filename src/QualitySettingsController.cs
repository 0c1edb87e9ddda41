/*
 * Turns vSync off and caps the frame rate at 30 in Awake; vSyncCount must be 0 for targetFrameRate
 * to take effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering.Universal;
using UnityEngine.Rendering;

public class QualitySettingsController : MonoBehaviour
{
    void Awake()
	{
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
    }
}
