/*
 * Runs a simpler form of the same unit loop as cActor: _state 0 runs and retargets, 1 fires a
 * projectile once per StartAtt call, 2 idles before the next attack, and 3 waits for EndDie before
 * deactivating. Targets are cActor units taken from the shared enemy or player list by side, using
 * the same squared distance with the vertical gap counted twice. Health falls only through trigger
 * contact with objects named Arrow from the other side, and Update never reads _blood. The
 * animator is fetched in Awake, so the set methods rely on Awake having run.
 */
using UnityEngine;

public class cHero : MonoBehaviour
{
    public int _state;
    public int _type;
    protected Animator _ani;
    public cActor _target;
    public float _rangeSee;
    public float _rangeAtt;
    public float _speed;
    public float _timeUpdateIdle = 0.3f;
    public bool _startAtt;
    public bool _endAtt;
    public bool _endDie;
    public int _isPlayer = 1;//player di chuyển sang phải: 1; hugn sang trái : -1
    public int _blood = 100;
    public int _dame = 10;
    public int _armor = 0;
    public float _timeCountUpdateIdle;
    public bool _debug = false;
    /// <summary>
    /// Separate from cActor.IdGenaral, so a hero and an actor can share an _id value.
    /// </summary>
    public static int IdGenaral = 0;
    public int _id = 0;
    void Awake()
    {
        _ani = gameObject.GetComponent<Animator>();
    }
    public void Start()
    {
        _id = IdGenaral++;
    }

    public void Update()
    {
        if (PlayGame._stateGame != PlayGame.GameState.Gameplay) return;
        if (_state == 0)
        {
            UpdateRun();
        }
        else if (_state == 1)
        {
            UpdateAtt();
        }
        else if (_state == 2)
        {
            UpdateIdle();
        }
        else if (_state == 3)
        {
            if (_endDie)
                Destroy();
        }
    }

    public void UpdateRun()
    {
        if (TarGetIsNull())
        {
            // Retargeting is spread over frames by _id % 10 against PlayGame._frameGame; facing
            // uses a scale of exactly 1 or -1.
            if (_id % 10 == ( PlayGame._frameGame))
            {
                _target = FindClosestActor();
                if (!TarGetIsNull())
                    if ((_target.transform.position.x - transform.position.x) * _isPlayer > 0)
                    {
                        transform.localScale = new Vector3(1, 1, 1);
                    }
                    else
                    {
                        transform.localScale = new Vector3(-1, 1, 1);
                    }
            }
            Move();
        }
        else
        {
            // With a target no hero moves; it switches to attack once the squared distance is
            // within _rangeAtt.
            float dis = Distance(_target.gameObject);
            if (dis <= _rangeAtt)
            {
                setAtt();
            }
        }
    }

    public void UpdateAtt()
    {
        if (TarGetIsNull())
        {
            setRun();
        }
        else
        {
            if (_startAtt)
            {
                _startAtt = false;
                // Only heroes with range 4 or more act on an attack; the projectile always carries
                // 20 damage, style 0 and move mode 0, and no level is set on it.
                if (_rangeAtt >= 4)
                {
                    GameObject OB = PoolPlayer.current.GetPoolObject(4);
                    OB.transform.position = transform.position;
                    Skill sk = OB.GetComponent<Skill>();
                    sk.transform.position = transform.position;
                    sk._positionTarget = _target.transform.position;
                    sk.dame = 20;
                    sk._style = 0;
                    sk._moveSkill = 0;
                    OB.SetActive(true);
                }
            }
        }
    }

    public void UpdateIdle()
    {
        if (TarGetIsNull())
        {
            transform.localScale = new Vector3(1, 1, 1);
            setRun();
        }
        else
        {
            // While a target remains, idle waits _timeUpdateIdle seconds before attacking again.
            _timeCountUpdateIdle += Time.deltaTime;
            if (_timeCountUpdateIdle >= _timeUpdateIdle)
            {
                setAtt();
                _timeCountUpdateIdle = 0;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Only objects named exactly Arrow from the other side count. Player-side heroes subtract
        // armor with a floor of 1, e.g. 5 damage against armor 8 gives 1, while others take the
        // full amount; the arrow is then deactivated so it hits once.
        if (other.gameObject.name.CompareTo("Arrow") == 0)
        {
            Arrow ar = other.GetComponent<Arrow>();
            if (ar._isPlayer != _isPlayer)
            {
                if (_isPlayer == 1)
                {
                    int ddame = ar._damge - _armor;
                    if (ddame < 1) ddame = 1;
                    _blood -= ddame;
                }
                else
                    _blood -= ar._damge;
                other.gameObject.SetActive(false);
            }
        }
    }
    public void Move()
    {
        // Only non-player heroes walk along x; z is set equal to y.
        if (_isPlayer != 1)
            transform.position = new Vector3(transform.position.x + _isPlayer * _speed * Time.deltaTime, transform.position.y, transform.position.y);
    }
    public cActor FindClosestActor()
    {
        if (_isPlayer == 1)
        {
            return FindClosestEnemy();
        }
        else
        {
            return FindClosestPlayer();
        }
    }
    #region cac ham tim muc tieu
    /// <summary>
    /// Clears _target when it is null, destroyed or deactivated.
    /// </summary>
    public bool TarGetIsNull()
    {
        if (_target == null || !_target.gameObject.activeInHierarchy)
        {
            _target = null;
            return true;
        }
        else return false;
    }
    public cActor FindClosestEnemy()
    {
        // Starts with _rangeSee as the bound, so null means no unit was strictly closer; ties keep
        // the earlier entry.
        float Range = _rangeSee;
        cActor ActorTar = null;
        for (int i = 0; i < AllGame.current._listEnemy.Count; i++)
        {
            float temp = Distance(AllGame.current._listEnemy[i].gameObject);
            if (temp < Range)
            {
                Range = temp;
                ActorTar = AllGame.current._listEnemy[i];
            }
        }
        return ActorTar;
    }
    public cActor FindClosestPlayer()
    {
        float Range = _rangeSee;
        cActor ActorTar = null;
        for (int i = 0; i < AllGame.current._listPlayer.Count; i++)
        {
            float temp = Distance(AllGame.current._listPlayer[i].gameObject);
            if (temp < Range)
            {
                Range = temp;
                ActorTar = AllGame.current._listPlayer[i];
            }
        }
        return ActorTar;
    }
    #endregion

    /// <summary>
    /// Squared distance with the vertical gap counted twice: dx 3 and dy 1 give 11.
    /// </summary>
    public float Distance(GameObject Ob)
    {
        Vector3 Pos = transform.position;
        Pos.z = 0;
        Vector3 Tar = Ob.transform.position;
        Tar.z = Pos.y - Tar.y;
        return (Tar - Pos).sqrMagnitude;
    }

    #region cac ham apgle animation
    public void StartAtt()
    {
        _startAtt = true;
    }
    public void EndAtt()
    {
        _startAtt = false;
        setIdle();
    }
    public void EndDie()
    {
        _endDie = true;
    }
    #endregion

    #region cac ham set trang thai cua actor
    public void setAtt()
    {
        _state = 1;
        _ani.SetInteger("state", _state);
    }
    public void setRun()
    {
        _state = 0;
        _ani.SetInteger("state", _state);
    }
    public void setDie()
    {
        _state = 3;
        _ani.SetInteger("state", _state);
    }
    public void setIdle()
    {
        _state = 2;
        _ani.SetInteger("state", _state);
    }
    public void UpdateChoose()
    {
        _ani.SetInteger("state", 2);
    }
    #endregion


    #region cac ham khoi tao
    /// <summary>
    /// Resets flags and target and deactivates the object for reuse; scale always returns to 1, and
    /// there are no effect timers to clear.
    /// </summary>
    void Destroy()
    {
        transform.localScale = new Vector3(1, 1, 1);
        _startAtt = false;
        _endAtt = false;
        _endDie = false;
        _target = null;
        setIdle();
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {

        CancelInvoke();
    }

    #endregion
    public Transform _transform;
    GameObject _gameObject;
    /// <summary>
    /// Cached transform and gameObject, fetched again if the cache reads as destroyed.
    /// </summary>
    public Transform transform
    {
        get
        {
            if (!_transform) _transform = base.transform;
            return _transform;
        }
    }
    public GameObject gameObject
    {
        get
        {
            if (!_gameObject) _gameObject = base.gameObject;
            return _gameObject;
        }
    }
    public virtual void SetUp()
    {

    }
    public virtual void SetUp(int level)
    {

    }
    public virtual void UpdatePro(int level)
    {

    }
}
