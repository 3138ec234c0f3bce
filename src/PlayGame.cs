using UnityEngine;

/// <summary>
/// Runs the battle: one archer of each player type on the left, waves of enemies from
/// Define._EnemyWaveLevel on the right, and the switch between the promo/coin screen, gameplay and
/// the lost game.
/// </summary>
public class PlayGame : MonoBehaviour
{
    public enum GameState
    {
        Gameplay,
        MyAds,
        Lose
    }

    public static GameState _stateGame;
    public static int _frameGame;
    public static int _numbeMC;
    public static int _ChooseTypePlayerGP = -1;
    public static int _IndexUpdateIcon;
    public static Counter _Gold;
    public static Counter _Diamon;
    public static Counter _currentLevel;
    public static Counter _HightLevel;
    public static Counter[] _levelSkill;

    public float _xPlayer = -6f;
    public float _xEnemy = 9.5f;
    public float _spaceEnemy = 0.8f;
    public float[] _rowY = { 1.2f, 0f, -1.2f, -2.4f };
    Collider2D[] hit = new Collider2D[1];

    void Awake()
    {
        // The promo panel is up at launch, so the game waits outside gameplay.
        _stateGame = GameState.MyAds;
        _frameGame = 0;
        _numbeMC = 0;
        _ChooseTypePlayerGP = -1;
        _IndexUpdateIcon = 0;
        _Gold = new Counter(0);
        _Diamon = new Counter(0);
        _currentLevel = new Counter(0);
        _HightLevel = new Counter(0);
        _levelSkill = new Counter[Define._numberSkill];
        for (int i = 0; i < _levelSkill.Length; i++)
        {
            _levelSkill[i] = new Counter(0);
        }
    }

    void Start()
    {
        for (int i = 0; i < Define._numberSkill; i++)
        {
            GameObject ob = PoolPlayer.current.GetPoolObject(0);
            ob.transform.position = new Vector3(_xPlayer, _rowY[i], 0);
            Cung cung = ob.GetComponent<Cung>();
            cung.SetUp(i);
            ob.SetActive(true);
            AllGame.current._listPlayer.Add(cung);
            _numbeMC++;
        }
        SpawnWave();
    }

    /// <summary>
    /// Spawns the wave of _currentLevel beyond the right edge, on the archers' rows. Each pair is
    /// how many, then the enemy level; past the last wave the last one repeats.
    /// </summary>
    void SpawnWave()
    {
        int[][] wave = Define._EnemyWaveLevel[System.Math.Min(_currentLevel.Get(), Define._EnemyWaveLevel.Length - 1)];
        int n = 0;
        for (int i = 0; i < wave.Length; i++)
        {
            for (int k = 0; k < wave[i][0]; k++)
            {
                GameObject ob = PoolPlayer.current.GetPoolObject(1);
                float y = _rowY[n % _rowY.Length];
                ob.transform.position = new Vector3(_xEnemy + n * _spaceEnemy, y, y);
                Enemy enemy = ob.GetComponent<Enemy>();
                enemy.SetUp(wave[i][1]);
                ob.SetActive(true);
                AllGame.current._listEnemy.Add(enemy);
                n++;
            }
        }
    }

    void Update()
    {
        _frameGame++;
        if (_frameGame > 9)
        {
            _frameGame = 0;
        }
        if (_stateGame != GameState.Gameplay)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            // A tap on a player unit selects its type for the skill upgrades.
            Vector2 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Physics2D.OverlapPointNonAlloc(wp, hit) >= 1)
            {
                cActor actor = hit[0].GetComponent<cActor>();
                if (actor != null && actor._isPlayer == 1)
                {
                    _IndexUpdateIcon = actor._type;
                    ControlSkill.Instance.changeIconSkillWhenChangePlayer();
                }
            }
        }
        if (AllGame.current._listEnemy.Count == 0)
        {
            _currentLevel.Add(1);
            if (_currentLevel.Get() > _HightLevel.Get())
            {
                _HightLevel.Add(_currentLevel.Get() - _HightLevel.Get());
            }
            SpawnWave();
        }
    }

    public static void ShowLose()
    {
        _stateGame = GameState.Lose;
    }

    /// <summary>
    /// The promo panel comes up as the coin screen; closing it calls ShowGame. The panel is turned
    /// on again first, so that its OnEnable brings back its text and button.
    /// </summary>
    public static void ShowCoin()
    {
        _stateGame = GameState.MyAds;
        MyAds.current.gameObject.SetActive(true);
        MyAds.current.ShowMyAds(Camera.main.transform.position);
    }

    public static void ShowGame()
    {
        MyAds.current.HideMyAds();
        // Turned off as MyAds.Destroy does, so that its OnGUI no longer draws over the battle.
        MyAds.current.gameObject.SetActive(false);
        _stateGame = GameState.Gameplay;
    }

    public static bool IsTutorial()
    {
        return false;
    }
}
