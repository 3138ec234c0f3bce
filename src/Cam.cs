/*
 * Letterboxes or pillarboxes the camera viewport to 16:9 at startup, then lets a held mouse button
 * or touch drag the camera sideways within fixed limits. Each frame, Update stores how far the
 * camera moved on x in the static moveFarBGX, and FarBG adds that value to its own position so the
 * far layer follows the drag. Dragging is blocked while PlayGame reports a player-type choice in
 * progress, a non-zero game state, or the tutorial.
 */
using UnityEngine;

public class Cam : MonoBehaviour {

	private Vector3 startMousePos;
    
    int possibleLeft = -5;
    int possibleRight = 5;
    int possibleBottom = 2;
    int possibleTop = -2;

    /// <summary>
    /// Reset to 0 at the start of every Cam.Update, so it holds only this frame's shift and stays 0
    /// when dragging is blocked or the button is up.
    /// </summary>
    public static float moveFarBGX = 0;

    // Use this for initialization
    void Start ()
    {
        //For Camera
        float wantedRatio = 16.0f / 9.0f;

        // The casts avoid integer division. For example, 1024x768 gives 1.333, so differenceRatio
        // is 0.75.
        float currentRatio = ((float)Screen.width / (float)Screen.height);
        float differenceRatio = currentRatio / wantedRatio;

        Camera currentCamera = GetComponent<Camera>();

        // A screen narrower than 16:9 keeps full width and shrinks the height, centred vertically:
        // a ratio of 0.75 gives height 0.75 and y 0.125.
        if (differenceRatio < 1.0f)
        {
            Rect rect = currentCamera.rect;
            rect.width = 1f;
            rect.height = differenceRatio;
            rect.x = 0;
            rect.y = (1.0f - differenceRatio) / 2.0f;

            currentCamera.rect = rect;
        }
        else
        {
            // A screen wider than or equal to 16:9 shrinks the width instead: 2400x1080 gives a
            // ratio of 1.25, so the width is 0.8 and x is 0.1. Exactly 16:9 gives the full rect.
            float differenceRatioInverted = 1.0f / differenceRatio;
            Rect rect = currentCamera.rect;
            rect.width = differenceRatioInverted;
            rect.height = 1.0f;
            rect.x = (1.0f - differenceRatioInverted) / 2.0f;
            rect.y = 0f;

            currentCamera.rect = rect;
        }
        Debug.Log("XXXXXXXXXXXXXXXXXXXXXX==" + Screen.width + " " + Screen.height);
    }

    // Update is called once per frame
    void Update ()
    {
        moveFarBGX = 0;
        if (PlayGame._ChooseTypePlayerGP != -1 || (PlayGame._stateGame != 0) || PlayGame.IsTutorial())
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            // y and z are zeroed so the drag only ever moves the camera on x.
            startMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            startMousePos.z = 0;
            startMousePos.y = 0;
        }

        if (Input.GetMouseButton(0))
        {
            Vector3 differenceMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            differenceMousePos.z = 0;
            differenceMousePos.y = 0;
            float x = transform.position.x;

            // Moving by start minus current puts the world point under the pointer back on the
            // start point, so the scene follows the finger. Dragging 1 unit left moves the camera
            // 1 unit right.
            transform.position += startMousePos - differenceMousePos;

            // Clamping to ±2.9 also snaps y to 0.
            if (transform.position.x >= 2.9f)
            {
                transform.position = new Vector3(2.9f, 0, transform.position.z);
            }

            if (transform.position.x <=  -2.9f)
            {
                transform.position = new Vector3(-2.9f, 0, transform.position.z);
            }
            // The far background pans by the camera's x shift in this frame.
            moveFarBGX = transform.position.x - x;

        }
    }

    void AdjustCameraPositionForTranslate(Vector3 shift)
    {
        transform.position = new Vector3(Mathf.Clamp(transform.position.x + shift.x, possibleLeft, possibleRight), Mathf.Clamp(transform.position.y + shift.y, possibleBottom, possibleTop), transform.position.z);
    }
}
