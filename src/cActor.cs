/*
 * Drives one combat unit each frame as a small state machine held in _state (0 run, 1 attack, 2
 * idle, 3 dying, 9 chosen), where _isPlayer gives the side: 1 units stay put and look for enemies,
 * other values walk along x and look for units in the player list. Update first handles death, the
 * left-edge checks and the freeze, fire and stun timers, then hands control to the handler for the
 * current state. Attacks fire only after StartAtt sets _startAtt, and EndAtt and EndDie move the
 * unit on to idle and to removal. Removal resets fields and deactivates the object rather than
 * destroying it, so other units drop it as a target through TarGetIsNull.
 */
using UnityEngine;

public class cActor : MonoBehaviour
{
    public GameObject[] _Shadown;
    public bool _isBoss;
    public int _isPlayer = 1;//player di chuyển sang phải: 1; hugn sang trái : -1
    public int _scale = 1;
    public GameObject BarHealth;
    public GameObject BarFullHealth;
    public int _state = 0;
    public int _type;//skill id    
    public int _moveSkill;
    public int _animSkill;
    public int _blood = 100;
    public int _Maxblood = 100;
    public int _dame = 10;
    protected Animator _ani;
    public cActor _target;
    public float _rangeSee;
    public float _rangeAtt;
    public float _speed;
    public float _speedMax;
    public float _timeUpdateIdle = 0.3f;

    public float _timeEffectFreeze;
    public float _timeEffectFire;
    public float _timeEffectStun;

    public bool _startAtt;
    public bool _endAtt;
    public bool _endDie;
    public int _armor = 0;
    public SpriteRenderer _spr;
    public float _timeCountUpdateIdle;
    public bool _debug = false;
    /// <summary>
    /// Shared by every cActor and incremented once in each Start, so each unit gets a distinct _id,
    /// which UpdateRun uses to spread target searches over frames.
    /// </summary>
    public static int IdGenaral = 0;
    public int _id = 0;
    public float _timeBossSpell;
    int DDAME;
    public void Start()
    {
        _id = cActor.IdGenaral++;
        _spr = gameObject.GetComponent<SpriteRenderer>();
    }

    Vector3 Pos = new Vector3(0, 0, 0);
    public void Update()
    {
        if (PlayGame._stateGame != PlayGame.GameState.Gameplay)
        {
            BarFullHealth.SetActive(false);
            return;
        }
        BarFullHealth.SetActive(true);

        // The one-time death steps run only while _state is not yet 3, so the sound, list removal
        // and counter decrement happen once; after that each frame just waits for _endDie.
        if (_blood <= 0)//chết rồi
        {
            if (_state != 3)
            {
                Sound.Instance.PlaySoundDie();
                setDie();
                if (_isPlayer == -1)
                {
                    AllGame.current._listEnemy.Remove(this);
                }
                else
                {
                    AllGame.current._listPlayer.Remove(this);
                    PlayGame._numbeMC--;
                }
            }
            if (_endDie)
                Destroy();
            return;
        }
        // An enemy that reaches x = -7 ends the round with a loss, and any unit past x = -10.5 is
        // taken out of play.
        if (_isPlayer == -1)
        {
            if (transform.position.x <= -7)
            {
                PlayGame.ShowLose();
            }
        }
        if (transform.position.x <= -10.5f)
        {
            Destroy();
        }
        // Freeze lasts while its timer is positive and cuts speed to a quarter, e.g. _speedMax 2
        // gives 0.5; once it expires, full speed is restored every frame.
        if (_timeEffectFreeze > 0)
        {
            _timeEffectFreeze -= Time.deltaTime;
            _speed = _speedMax / 4;
        }
        else
        {
            _speed = _speedMax;
        }
        // When the fire timer runs out the sprite goes back to white every frame, which also
        // clears any gray or black tint set by the SetColorEffect methods.
        if (_timeEffectFire > 0)
        {
            _timeEffectFire -= Time.deltaTime;
        }
        else
        {
            SetColorEffectNormal();
        }
        // Stun forces the run state and skips the state handlers entirely, so the unit neither
        // moves nor attacks until the timer expires.
        if (_timeEffectStun > 0)
        {
            _timeEffectStun -= Time.deltaTime;
            setRun();
            return;
        }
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
            return;
        }
        else if (_state == 9)
        {
            UpdateChoose();
        }
    }
    public void SetColorEffectFreeze()
    {
        _spr.color = Color.gray;
    }
    public void SetColorEffectFire()
    {
        _spr.color = Color.black;
    }
    public void SetColorEffectNormal()
    {
        _spr.color = Color.white;
    }

    public void UpdateRun()
    {
        // With no target, the search runs only on frames where PlayGame._frameGame equals _id %
        // 10, so units with different ids search on different frames; the unit then faces a found
        // target, with positive x scale when it lies in the direction of _isPlayer.
        if (TarGetIsNull())
        {
            if (_id % 10 == (PlayGame._frameGame))
            {
                _target = FindClosestActor();
                if (!TarGetIsNull())
                    if ((_target.transform.position.x - transform.position.x) * _isPlayer > 0)
                    {
                        transform.localScale = new Vector3(1 * _scale, _scale, 1);
                    }
                    else
                    {
                        transform.localScale = new Vector3(-1 * _scale, _scale, 1);
                    }
            }
            Move();
        }
        else
        {
            // Only non-player units close in on their target; player units wait for it to come
            // within _rangeAtt. Distance returns a squared value, so _rangeAtt works as a squared
            // bound.
            if (_isPlayer != 1)//enemy
                transform.position = Vector3.MoveTowards(transform.position, _target.transform.position, _speed * Time.deltaTime);
            float dis = Distance(_target.gameObject);
            if (dis <= _rangeAtt)
            {
                setAtt();
            }
            else if (_isBoss)
            {
                // A boss out of range rolls once per accumulated second: Random.Range(0, 100)
                // gives 0 to 99, so 61 values pass, and a pass widens _rangeAtt to 25 so UpdateAtt
                // takes the projectile branch.
                _timeBossSpell += Time.deltaTime;
                if (_timeBossSpell >= 1f)
                {
                    _timeBossSpell = 0;
                    if (UnityEngine.Random.Range(0, 100) <= 60)
                    {
                        _rangeAtt = 25f;
                        setAtt();
                    }
                }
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
            // StartAtt sets this flag and it is cleared here, so each StartAtt call produces one
            // hit or one projectile.
            if (_startAtt)
            {
                _startAtt = false;
                // A range of 4 or more fires a pooled projectile (pool index 4) toward the
                // target's current position; smaller ranges apply damage to the target directly.
                if (_rangeAtt >= 4)
                {
                    GameObject OB = PoolPlayer.current.GetPoolObject(4);
                    Skill sk = OB.GetComponent<Skill>();
                    sk.transform.position = transform.position;
                    sk._positionTarget = _target.transform.position;
                    if (_isPlayer == 1)
                        sk.dame = _dame;
                    else
                    {
                        // Enemy damage drops by one twentieth per level of skill slot 3 plus one,
                        // in integer steps, with a floor of 1: _dame 10 at level 3 gives 10 -
                        // 10*4/20 = 8, and level 19 or above hits the floor.
                        DDAME = _dame - _dame * (PlayGame._levelSkill[3].Get() + 1) / 20;
                        if (DDAME < 1) DDAME = 1;
                        sk.dame = DDAME;
                    }
                    sk._style = _type;
                    sk._moveSkill = _moveSkill;
                    sk._Lv = PlayGame._levelSkill[_type].Get();
                    sk._isPlayer = _isPlayer;
                    // A boss projectile gets a random level from 0 to 15 and move mode 1, then the
                    // boss drops back to range 1 and runs again, so it fires again only after
                    // another roll widens the range.
                    if (_isBoss)
                    {
                        sk._Lv = UnityEngine.Random.Range(0, 16);
                        sk._moveSkill = 1;
                        _rangeAtt = 1f;
                        setRun();
                    }
                    OB.SetActive(true);
                    Sound.Instance.PlaySoundSkill(_type);
                }
                else
                {
                    cActor actor = _target.GetComponent<cActor>();
                    if (_isPlayer == 1)
                    {
                        if (_isPlayer == 1)
                            actor._blood -= _dame;
                    }
                    else
                    {
                        DDAME = _dame - _dame * (PlayGame._levelSkill[3].Get() + 1) / 20;
                        if (DDAME < 1) DDAME = 1;
                        actor._blood -= DDAME;
                    }
                    actor.UpdateBarBlood();
                    // After a boss melee hit, 51 of the 100 possible rolls widen the range to 25,
                    // so the next attack in this state is a projectile.
                    if (_isBoss)
                    {
                        if (UnityEngine.Random.Range(0, 100) <= 50)
                        {
                            _rangeAtt = 25f;
                        }
                    }
                }
            }
        }
    }

    public void UpdateIdle()
    {
        if (TarGetIsNull())
        {
            // Losing the target resets facing to positive scale before returning to run.
            transform.localScale = new Vector3(_scale, _scale, 1);
            setRun();
        }
        else
        {
            // While a target remains, idle waits _timeUpdateIdle seconds (0.3 by default) before
            // the next attack.
            _timeCountUpdateIdle += Time.deltaTime;
            if (_timeCountUpdateIdle >= _timeUpdateIdle)
            {
                setAtt();
                _timeCountUpdateIdle = 0;
            }
        }
    }

    public void Move()
    {
        if (_isPlayer != 1)
        {
            // Only non-player units move, along x in the direction of _isPlayer; z is set equal to
            // y on each step.
            Pos.x = transform.position.x + _isPlayer * _speed * Time.deltaTime;
            Pos.y = Pos.z = transform.position.y;
            transform.position = Pos;
        }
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
    /// Clears _target when it is null, destroyed or deactivated, which is how units removed by
    /// Destroy stop being targeted.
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
    /// <summary>
    /// Starts with _rangeSee as the bound, so it returns null when no enemy is strictly closer than
    /// that squared distance; on ties the earlier list entry is kept.
    /// </summary>
    public cActor FindClosestEnemy()
    {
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
    /// Returns a squared distance in which the vertical gap counts twice, because z takes the y
    /// difference: dx 3 and dy 1 give 9 + 1 + 1 = 11.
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
    /// <summary>
    /// Leaving an attack always passes through idle, whose handler decides whether to attack again
    /// or run.
    /// </summary>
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
    /// <summary>
    /// Player units hold state 2 while the animator is sent 0; other units send 2.
    /// </summary>
    public void setIdle()
    {
        _state = 2;
        if (_isPlayer == 1)
        {
            _ani.SetInteger("state", 0);
        }
        else
            _ani.SetInteger("state", _state);
    }
    /// <summary>
    /// Only the animator changes; _state stays 9, so Update keeps calling this every frame.
    /// </summary>
    public void UpdateChoose()
    {
        _ani.SetInteger("state", 2);
    }
    #endregion
    /// <summary>
    /// Scales the bar on x by remaining health, clamped to 0..1: 30 of 100 gives 0.3, and negative
    /// health gives 0.
    /// </summary>
    public void UpdateBarBlood()
    {
        BarHealth.transform.localScale = new Vector3(Mathf.Clamp(_blood * 1f / _Maxblood, 0, 1), 1, 1);
    }

    #region cac ham khoi tao
    /// <summary>
    /// Resets the unit and deactivates it instead of destroying it, so it can be enabled again with
    /// no leftover target, flags or effect timers.
    /// </summary>
    void Destroy()
    {
        transform.localScale = new Vector3(_scale, _scale, 1);
        _startAtt = false;
        _endAtt = false;
        _endDie = false;
        _target = null;
        _timeEffectStun = 0;
        _timeEffectFreeze = 0;
        _timeEffectFire = 0;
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
    /// Hides the inherited transform and gameObject with cached copies; Unity's bool check treats a
    /// destroyed object as missing and fetches it again.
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
