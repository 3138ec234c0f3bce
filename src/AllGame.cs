/*
 * Keeps a static reference to itself, creates the two cActor lists, keeps the screen awake and
 * caps the frame rate at 60. Start then measures its own sprite's on-screen height in pixels into
 * hight, which Bonus reads as its font size.
 */
using UnityEngine;
using System.Collections.Generic;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AllGame : MonoBehaviour
{
    public static AllGame current;
    public List<cActor> _listEnemy;
    public List<cActor> _listPlayer;

    public static float _Scale;
    public Font f;
    public float hight;

    // Use this for initialization
    void Awake()
    {
        current = this;
        _listEnemy = new List<cActor>();
        _listPlayer = new List<cActor>();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;


    }

    void Start()
    {
        SpriteRenderer spr = this.gameObject.GetComponent<SpriteRenderer>();
        Vector3 topLeft = Camera.main.WorldToScreenPoint(new Vector3(spr.bounds.min.x, spr.bounds.max.y, 0));
        Vector3 bottomRight = Camera.main.WorldToScreenPoint(new Vector3(spr.bounds.max.x, spr.bounds.min.y, 0));
        // The y is flipped to GUI space, where the top is 0, and the height is the top's screen y
        // minus the bottom's. For example, 700 - 660 gives 40 pixels.
        Rect screenRect = new Rect(topLeft.x, Screen.height - topLeft.y, bottomRight.x - topLeft.x, topLeft.y - bottomRight.y);
        hight = screenRect.height;      
    }

    void Update()
    {
    }
}
