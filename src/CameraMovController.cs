/*
 * Mouse-look for a first-person view: horizontal mouse movement turns the player body, and
 * vertical movement tilts this camera within ±90 degrees. Sensitivity is read from
 * PlayerController.instance in Start and again every frame, so a changed setting takes effect at
 * once.
 */
using UnityEngine;

public class CameraMovController : MonoBehaviour
{
    [Header("Player Transform")]
    public Transform playerBody;

    float xRotation = 0f;

    [Header("Mouse Sensitivity")]
    float mouseSensitivity;
    // Start is called before the first frame update
    void Start()
    {
        if (!PlayerController.instance.showMouse)
        {
            Cursor.lockState = CursorLockMode.Locked;
        }

        SetInitialValues();
    }

    // Update is called once per frame
    void Update()
    {
        SetInitialValues();

        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

        // Subtracting makes moving the mouse up tilt the view up; e.g. a pitch of 85 with mouseY
        // -10 becomes 95 and is clamped to 90.
        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);
        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);

        playerBody.Rotate(Vector3.up * mouseX);
    }

    void SetInitialValues()
    {
        mouseSensitivity = PlayerController.instance.mouseSensitivity;
    }
}
