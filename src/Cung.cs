/*
 * A player unit built on cActor whose stats come from Define.PlayerSkill at the current upgrade
 * level of its type. SetUp marks it as a player, fills its stats through UpdatePro, loads its
 * animator and starts it running. ControlSkill calls UpdatePro again after each purchase so the
 * new row applies.
 */
using UnityEngine;

public class Cung : cActor {

	public string _PlayerString = string.Empty;
    public static int _DAME = 0;
    public static int _ATTSPEED = 1;
    public static int _RANGE = 2;
    public static int _BLOOD = 3;
    public static int _ARMOR = 4;
    public static int _COST = 5;
    public static int _MOVESKILL = 6;
    public static int _ANIMSKILL = 7;
    /// <summary>
    /// Indexed by type; with six entries, LoadAni accepts ids 0 to 5.
    /// </summary>
    public static readonly string[] AnimPlayer = { "0", "1", "2", "4", "Kiem2", "Ngua2" };

    // Use this for initialization
    void Awake()
    {
        // The animator is fetched here so that LoadAni can assign its controller later, during
        // SetUp.
        _ani = gameObject.GetComponent<Animator>();
    }
	void Start () {
        base.Start();
    }

    public override void SetUp()
    {
        
    }

    public override void SetUp(int typePlayer)
    {
        _isPlayer = 1;
        UpdatePro( typePlayer);
        LoadAni(typePlayer);
        setRun();
    }

    public override void UpdatePro(int typePlayer)
    {
        _type = typePlayer;
        _dame = GetBasicInfo(_type, _DAME);
        _armor = GetBasicInfo(_type, _ARMOR);
        // Range is stored squared: a column value of 8 becomes 64.
        _rangeSee = GetBasicInfo(_type, _RANGE) * GetBasicInfo(_type, _RANGE);
        _rangeAtt = GetBasicInfo(_type, _RANGE) * GetBasicInfo(_type, _RANGE);
        _blood = GetBasicInfo(_type, _BLOOD);
        _Maxblood = _blood;
        _moveSkill = GetBasicInfo(_type, _MOVESKILL);
        _animSkill = GetBasicInfo(_type, _ANIMSKILL); 
        // The attack-speed column is in tenths: 20 becomes 2.0.
        _timeUpdateIdle = GetBasicInfo(_type, _ATTSPEED) / 10f;
        UpdateBarBlood();
    }

    public int GetBasicInfo(int typePlayer, int type)
    {
        // The level selects one of the 16 rows in the type's block, levels 0 to 15.
        return Define.PlayerSkill[typePlayer][PlayGame._levelSkill[typePlayer].Get()][type];
    }
    // Update is called once per frame
    void Update () {
        base.Update();
    }

    void OnEnable()
    {
    }

    public void LoadAni(int id)
    {
        _PlayerString = Cung.AnimPlayer[id];
        // For example, id 3 loads "Sprite/Player/Z4/Cung".
        string path = "Sprite/Player/Z" + _PlayerString + "/Cung";
        _ani.runtimeAnimatorController = Resources.Load(path) as RuntimeAnimatorController;
    }
}
