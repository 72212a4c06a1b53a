/*
 * On-screen touch joystick: a press places the background and knob at the touch point, drags move
 * the knob within maxDist of it, and GetDirection reports the offset as a vector of length at most
 * one. Only the touch that started the press is followed until it is released or Reset is called.
 */
using UnityEngine;

public class Joystick : MonoBehaviour
{
    const int NO_TOUCH = -1;
    /// <summary>
    /// Id of the touch that owns the joystick, or NO_TOUCH when free; OnDrag and OnPress ignore
    /// other touches while it is held.
    /// </summary>
    int touchIndex = NO_TOUCH;

    bool isPressed;
    public GameObject joystickImage;
    public GameObject joystickBG;
    float maxDist;
    float minHeight;
    Vector3 initialPos;
    void Awake()
    {
        minHeight = GameObject.Find("UI Root").GetComponent<UIRoot>().minimumHeight * 2;
        joystickImage = GameObject.Find("joystickImage");
        joystickBG = GameObject.Find("joystickBG");
        // Pixels convert to UI units by minHeight / Screen.height. For example, at Screen.height
        // 1080, integer division gives 180 pixels, and with minHeight 1280 maxDist is 180 * 1280 /
        // 1080, about 213 units.
        maxDist = Screen.height / 6 * (minHeight / Screen.height);
    }

    void OnDrag(Vector2 delta)
    {
        if (touchIndex != NO_TOUCH && touchIndex != UICamera.currentTouchID)
        {
            return;
        }
        if (isPressed)
        {
            // The knob goes to the touch point, taken relative to screen centre in UI units, but
            // clamped to at most maxDist from the press point.
            joystickImage.transform.localPosition = initialPos - Vector3.ClampMagnitude(initialPos - 
                (new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y) - new Vector3(Screen.width * 0.5f, Screen.height * 0.5f)) * (minHeight / Screen.height)
                , maxDist);
        }
    }

    void OnPress(bool value)
    {
        if (touchIndex != NO_TOUCH && touchIndex != UICamera.currentTouchID)
        {
            return;
        }
        isPressed = value;
        if (value)
        {
            touchIndex = UICamera.currentTouchID;
            // Chained assignment puts the background, the knob and initialPos at the touch point,
            // measured from screen centre in UI units.
            joystickBG.transform.localPosition =
                joystickImage.transform.localPosition = initialPos = (UICamera.currentTouch.pos - new Vector2(Screen.width * 0.5f, Screen.height * 0.5f)) * (minHeight / Screen.height);
        }
        else
        {
            touchIndex = NO_TOUCH;
            joystickImage.transform.localPosition = initialPos;
        }
    }

    public Vector2 GetDirection()
    {
        if (!isPressed)
            return Vector2.zero;
        // initialPos minus the knob position points opposite to the drag, and dividing by maxDist
        // scales it to at most 1; with maxDist 200, a knob dragged 100 to the right gives (-0.5,
        // 0).
        return Vector2.ClampMagnitude(initialPos - joystickImage.transform.localPosition, maxDist) / maxDist;
    }

    public void Reset()
    {
        isPressed = false;
        touchIndex = NO_TOUCH;
        joystickImage.transform.localPosition = initialPos;
    }
}
