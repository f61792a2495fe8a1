/*
 * Shifts a UI element away from its start position in proportion to device tilt, which it reads
 * from the accelerometer on every physics step.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{

    public bool inverse;

    float xTilt;
    float yTilt;

    RectTransform rectTrans;
    Vector3 targetPos = Vector3.zero;
    Vector3 originalPos = Vector3.zero;

    float sensitivity = 200f;
    float smoothSpeed = 0.1f;

    // Use this for initialization
    void Start()
    {

        rectTrans = GetComponent<RectTransform>();
        originalPos = rectTrans.anchoredPosition;

    }

    void FixedUpdate()
    {
        int inv = (inverse) ? -1 : 1;

        xTilt = Input.acceleration.x;
        yTilt = -Input.acceleration.y;

        targetPos = new Vector3(originalPos.x + xTilt * sensitivity * inv, originalPos.y + yTilt * sensitivity * inv, originalPos.z);

        // The Lerp always starts from originalPos, so the element sits a fixed 10% of the way to
        // the target; for example, an x tilt of 0.5 moves it 0.5*200*0.1 = 10 units.
        rectTrans.anchoredPosition = Vector3.Lerp(originalPos, targetPos, smoothSpeed);
    }

}
