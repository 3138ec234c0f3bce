/*
 * Moves a far background layer sideways by the camera's per-frame drag shift, under the same
 * blocking conditions as Cam.
 */
using UnityEngine;

public class FarBG : MonoBehaviour {
    private Vector3 startMousePos;

    int possibleLeft = -5;
    int possibleRight = 5;
    int possibleBottom = 2;
    int possibleTop = -2;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (PlayGame._ChooseTypePlayerGP != -1 || (PlayGame._stateGame != 0) || PlayGame.IsTutorial())
        {
            return;
        }
        // Cam.moveFarBGX is 0 unless Cam moved this frame, so otherwise the layer stays still.
        transform.position = new Vector3(transform.position.x + Cam.moveFarBGX, transform.position.y, transform.position.z);
    }
}
