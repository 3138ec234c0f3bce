/*
 * An enemy unit built on cActor whose stats come from the Define.DataEnemy row for its level.
 * SetUp loads the animator named in that row and converts range, speed and attack interval. When
 * _isBoss is already set before SetUp, it also doubles size and damage, multiplies health by the
 * game level and shortens the attack interval.
 */
using UnityEngine;

public class Enemy : cActor {

    public string _enemyString = string.Empty;
    private string _PlayerString;
    public static int _DAME = 0;
    public static int _ATTSPEED = 1;
    public static int _RANGE = 2;
    public static int _BLOOD = 3;
    public static int _MOVESPEED = 4;
    public static int _ANIM = 5;

    public override void SetUp()
    {
        
    }
    
    public override void SetUp(int level)
    {
        LoadAni(GetInforBase( level, _ANIM));
        _isPlayer = -1;
        // Range is squared. Every row shown holds 1, which gives 1, so sight becomes 18 and attack
        // range stays 1.
        _rangeSee = _rangeAtt = GetInforBase(level, _RANGE) * GetInforBase(level, _RANGE);
        if (_rangeSee <= 3)
        {
            _rangeSee = 18;
        }
        if (_rangeAtt < 4)
        {
            _rangeAtt = 1;
        }
        _dame = GetInfor(level, _DAME);
        _blood = GetInfor(level, _BLOOD);
        _Maxblood = _blood;
        // Tenths: an attack speed of 20 gives 2.0, and a move speed of 10 gives 1.0.
        _timeUpdateIdle = GetInforBase(level, _ATTSPEED) / 10f;
        _speed = GetInforBase(level, _MOVESPEED) / 10f;
        _speedMax = _speed;
        _timeEffectFreeze = 0;
        
        _timeEffectFire = 0;
        UpdateBarBlood();

        if (_isBoss)
        {
            transform.localScale = new Vector3(2, 2, 1);
            _scale = 2;
            _dame = _dame*2;
            // Only bosses get a type, chosen at random from 0 to 3.
            _type = Random.Range(0, 4);
            // Boss health scales with the current level: at level 0 it doubles, and at level 2 it
            // is multiplied by 6.
            _blood = _blood*((PlayGame._currentLevel.Get()+1)*2);
            _Maxblood = _blood;
            // A boss attacks three times as often: 2.0 becomes about 0.67.
            _timeUpdateIdle = _timeUpdateIdle/3;
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
            _scale = 1;
        }
    }
    // Use this for initialization
    void Awake()
    {
        _ani = gameObject.GetComponent<Animator>();
    }
    void Start () {
        base.Start();
    }
    
	// Update is called once per frame
	void Update ()
    {
        base.Update();
    }

   void OnEnable()
    {
    }

    public override void UpdatePro(int typePlayer)
    {
    }

    public int GetInfor(int level, int type)
    {
        int infor = 0;
        // The level must be 0 to 17, the rows of DataEnemy.
        infor = Define.DataEnemy[level][type];
        return infor;
    }

    public int GetInforBase(int level, int type)
    {
        int infor = 0;
        infor = Define.DataEnemy[level][type];
        return infor;
    }

    public void LoadAni(int id)
    {
        _PlayerString = string.Empty+"1";
        _PlayerString = string.Empty + id;
        // For example, a column value of 30 loads "Sprite/Enemy/30/Enemy".
        string path = "Sprite/Enemy/" + _PlayerString + "/Enemy";
        _ani.runtimeAnimatorController = Resources.Load(path) as RuntimeAnimatorController;
    }

}
