/*
 * A reusable visual effect that deactivates itself two seconds after each enable, so it can be
 * pooled instead of destroyed. Its animator controller is swapped by style, and its animation is
 * chosen through the LV parameter.
 */
using UnityEngine;

public class Effect : MonoBehaviour
{
    private Animator _ani;
    public SpriteRenderer _spr;
    public Transform _transform;
    private GameObject _gameObject;

    // Use this for initialization
    void Awake ()
    {
        _ani = gameObject.GetComponent<Animator>();
        _spr = gameObject.GetComponent<SpriteRenderer>();
    }
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void LoadAni(int style)
    {
        string path = "Sprite/Effect/" + style + "/Effect";
        _ani.runtimeAnimatorController = Resources.Load(path) as RuntimeAnimatorController;
    }

    public void LoadAniIndex(int LV)
    {
        _ani.SetInteger("LV", LV);
    }

    public void SetOrderLayer(int LV)
    {
        _spr.sortingOrder = LV;
    }
    /// <summary>
    /// Only deactivates the object, keeping it for reuse.
    /// </summary>
    void Destroy()
    {
        gameObject.SetActive(false);
    }
    public void EndEffect()
    {
        Destroy();
    }

    void OnEnable()
    {
        SetOrderLayer(5);
        // Called by name after 2 seconds; EndEffect ends the effect sooner.
        Invoke("Destroy", 2f);
    }

    /// <summary>
    /// Caches the component lookups and hides the base members of the same names.
    /// </summary>
    public new Transform transform
    {
        get
        {
            if (!_transform)
            {
                _transform = base.transform;
            }
            return _transform;
        }
    }

    public new GameObject gameObject
    {
        get
        {
            if (!_gameObject)
            {
                _gameObject = base.gameObject;
            }
            return _gameObject;
        }
    }

    void OnDisable()
    {
        // Cancels the pending 2-second call, so a quick re-enable starts a fresh timer.
        CancelInvoke();
    }
}
