/*
 * Holds movement, ground-check, gravity, mouse and jump tuning in one inspector component;
 * PlayerMovement copies these values every frame, so edits apply at once.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;

    [Header("Move speed")]
    public float speed = 30f;
    [Header("Ground Elements")]
    public float groundDistance = 2f;
    [Header("Gravity")]
    public float gravityForce = -80;
    [Header("Mouse Sensitivity")]
    public float mouseSensitivity = 500f;
    [Header("Jump")]
    public float jumpHeight;

    [Header("Mouse Enable/Desable")]
    public bool showMouse = false;

    public void Awake()
    {
        instance = this;
    }
}
