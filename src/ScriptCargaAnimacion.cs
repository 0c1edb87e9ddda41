using UnityEngine;
using UnityEngine.UI;

public class ScriptCargaAnimacion : MonoBehaviour
{
    private float rotateSpeed = 200f;

    private RectTransform rectComponent;
    // Start is called before the first frame update
    void Start()
    {
        rectComponent = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Spins 200 degrees per second around Z, independent of frame rate. At 30 fps that is
        // about 6.7 degrees per frame.
        rectComponent.Rotate(0f, 0f, rotateSpeed * Time.deltaTime);
    }
}
