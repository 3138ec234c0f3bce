/*
 * Downloads a text list of promoted games from url, then each entry's image. It shows the entries
 * one at a time on this object's sprite, with next, previous and close touch targets and an OnGUI
 * button that grants diamonds. LoadAds fills MyAdsClass and _SpriteAdsGame and reads each entry's
 * saved state from PlayerPrefs. While _ShowAds is set, Update retries the list every 3.5 s when
 * nothing is loaded, retries missing images, and routes clicks through a physics point test. The
 * diamond button pays an entry's Bonus only when its package has an Android launch intent, then
 * stores state 1 so it cannot pay twice.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class MyAds : MonoBehaviour
{
    public static MyAds current;
    public string url = "https://ads.example/host/myads.txt";

    /// <summary>
    /// These are field positions within one comma-separated entry. _LINKIMAGE is the highest, so it
    /// also sets the minimum field count that LoadAds accepts.
    /// </summary>
    public static int _DBNAME = 1;
    public static int _NAME = 2;
    public static int _LINK = 3;
    public static int _PACK = 4;
    public static int _BONUS = 5;
    public static int _LINKIMAGE = 6;

    public string Parse;
    public string[] StringGame;
    public int _numberAds;
    public ClassMyAds[] MyAdsClass;
    public Sprite[] _SpriteAdsGame;
    public SpriteRenderer spr;
    public SpriteRenderer sprdiamond;
    public bool _ShowAds;
    public int _currentIndexAds;
    GameObject IconNext;

    public bool _IsBonusWhenIstallGame;
    public bool _IsBonusAndroid;

    /// <summary>
    /// Static, and shared by the list retry in Update and by both image retry coroutines, so each
    /// of them advances and resets the same timer.
    /// </summary>
    public static float _timeRefesh;
    //  for google playgames, messager diamond
    public GameObject selected;

    public int _numAdsLoaded;

    GUIStyle smallFont;
    Vector2 size;
    Vector3 screenPosition;
    public Font f;
    public bool setUp = true;
    /// <summary>
    /// A one-slot buffer, so OverlapPointNonAlloc allocates nothing. When several colliders overlap
    /// the point, only one is reported.
    /// </summary>
    Collider2D[] hit = new Collider2D[1];
    string bonus;

    float x0;
    float y0;
    float x1;
    float y1;
    //
    GUIStyle smallFont2;
    Vector2 size2;
    Vector3 screenPosition2;
    string bonus2;

    float x02;
    float y02;
    float x12;
    float y12;

    void Awake()
    {

       transform.localScale = new Vector3(2f,2f,1);
        _IsBonusWhenIstallGame = true;
        _IsBonusAndroid = false;
        _numAdsLoaded = 0;

        current = this;
        spr = this.gameObject.GetComponent<SpriteRenderer>();
        // MocTextAds must be in the scene when this wakes, or GetComponent is called on null.
        sprdiamond = GameObject.Find("MocTextAds").GetComponent<SpriteRenderer>();



        if (!_IsBonusWhenIstallGame)
        {
            GameObject.Find("MocTextAds").GetComponent<SpriteRenderer>().enabled = false;
        }
        // The panel and its downloaded sprites survive scene loads. current points at whichever
        // instance woke last.
        DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
    
        _currentIndexAds = 0;
        _timeRefesh = 0;
        InitAds();
		// GameObject.Find only returns active objects, so IconNext is looked up while still
		// active, then hidden. Update shows it again once every image is loaded and there are at
		// least two.
		IconNext = GameObject.Find ("IconNext");
        IconNext.SetActive(false);
  
    }

    // Update is called once per frame
    void Update()
    {

        if (_ShowAds)
        {

            if (_IsBonusAndroid && _IsBonusWhenIstallGame)
            {
                sprdiamond.enabled = true;

            }
            else
            {
                sprdiamond.enabled = false;
            }

            // _numberAds is 0 while the list is downloading, after a failed download, or when no
            // entry was valid. Then only the close target works, and the list is fetched again
            // every 3.5 s of shown time.
            if (_numberAds == 0)
            {
                //no connect
                if (Input.GetMouseButtonDown(0))
                {
                    checkCloseAds(Input.mousePosition);
                }
                _timeRefesh += Time.deltaTime;
                if (_timeRefesh >= 3.5f)
                {
                    InitAds();
                    _timeRefesh = 0f;
                }
            }
            else
            {
                // With every image loaded, a LoadIndexAds coroutine is started each frame. Since
                // the image exists, it only reassigns the shown sprite.
                if (_numAdsLoaded == _numberAds)
                {
                    SetIndexAds(_currentIndexAds);

                    if (Input.GetMouseButtonDown(0))
                    {
                        checkTouch(Input.mousePosition);
                    }
					if(_numAdsLoaded >= 2)
                  IconNext.SetActive(true);
                }
                else
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        checkTouch(Input.mousePosition);
                    }
                    //reload number ads not loaded yet
                    for (int i = 0; i < _numberAds; i++)
                    {
                        StartCoroutine(LoadAdsMiss(i));
                    }

                    // Recounts the loaded images. The equality test above uses this count on the
                    // next frame.
                    checkShowArrow();
                }
            }
        }
    }

    public void checkShowArrow()
    {
        _numAdsLoaded = 0;
        for (int i = 0; i < _numberAds; i++)
        {
            if (_SpriteAdsGame[i] != null)
            {
                _numAdsLoaded++;
            }

        }
    }

    public void checkCloseAds(Vector3 pos)
    {
        Vector2 point = Camera.main.ScreenToWorldPoint(pos);

        // On a miss, selected keeps its old value. It is cleared after every handled touch, so a
        // miss then does nothing.
        selected = (Physics2D.OverlapPointNonAlloc(point, hit) < 1) ? selected : hit[0].gameObject;

        if (selected)
        {

            if (selected.transform.name.CompareTo("CloseAds") == 0)
            {
                PlayGame.ShowGame();
            }
            selected = null;
        }

    }

    public void checkTouch(Vector3 pos)
    {
        Vector2 point = Camera.main.ScreenToWorldPoint(pos);
        selected = (Physics2D.OverlapPointNonAlloc(point, hit) < 1) ? selected : hit[0].gameObject;

        if (selected)
        {

            //Imageads
            if (selected.transform.name.CompareTo("ImageAds") == 0)
            {
                // Opens the link of the entry currently shown.
                Application.OpenURL(MyAdsClass[_currentIndexAds]._link);
            }

            else if (selected.transform.name.CompareTo("IconNext") == 0)
            {
                // Wraps around: with 3 entries, next from index 2 goes to 0, and previous from 0
                // goes to 2. Raising setUp makes OnGUI reset the message text and its green
                // colour.
                _currentIndexAds++;
                if (_currentIndexAds >= _numberAds)
                {
                    _currentIndexAds = 0;
                }

                setUp = true;

            }
            else if (selected.transform.name.CompareTo("IconPre") == 0)
            {
                _currentIndexAds--;
                if (_currentIndexAds < 0)
                {
                    _currentIndexAds = _numberAds - 1;
                }
                setUp = true;

            }

            else if (selected.transform.name.CompareTo("CloseAds") == 0)
            {
                PlayGame.ShowGame();
            }


            selected = null;
        }
    }



    public void InitAds()
    {
        StartCoroutine(LoadAds());
    }


    IEnumerator LoadAds()
    {
        // Zeroed before the wait, so Update treats the list as absent during the download. A
        // successful load replaces both arrays, which drops images loaded earlier.
        _numberAds = 0;
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            Debug.Log("LOAD MY ADS: ");
            Parse = www.text;
            // The list is split on '-'. The text before the first '-' is skipped, so "x-a-b"
            // yields 2 entries. An entry with fewer than 7 comma separated fields is dropped too.
            StringGame = Parse.Split('-').Where((s, k) => k == 0 || s.Split(',').Length > _LINKIMAGE).ToArray();

            // StringGame[0] is the skipped prefix, so entry i is read from StringGame[i + 1].
            _numberAds = StringGame.Length - 1;
            MyAdsClass = new ClassMyAds[_numberAds];
            _SpriteAdsGame = new Sprite[_numberAds];
            for (int i = 0; i < _numberAds; i++)
            {
                MyAdsClass[i] = new ClassMyAds();
                // Each entry is comma separated. Field 0 is unused and fields 1 to 6 are read, so
                // every entry needs at least 7 fields. A non-integer bonus counts as 0.
                string[] temp = StringGame[i + 1].Split(',');
                MyAdsClass[i]._dbName = temp[_DBNAME];
                MyAdsClass[i]._Name = temp[_NAME];
                MyAdsClass[i]._link = temp[_LINK];
                MyAdsClass[i]._PackName = temp[_PACK];
                System.Int32.TryParse(temp[_BONUS], out MyAdsClass[i].Bonus);

                // A single entry with a positive bonus turns on the diamond icon and the diamond
                // button for every entry.
                if (MyAdsClass[i].Bonus > 0)
                {
                    _IsBonusAndroid = true;
                }

                // Trim strips surrounding whitespace, such as a line break before the next '-',
                // from the image address.
                MyAdsClass[i]._LinkImage = temp[_LINKIMAGE].Trim();

                // The image download starts at once, and entry 0's image goes on the sprite as
                // soon as it arrives. LoadRecord reads whether this entry was already rewarded.
                StartCoroutine(LoadIndexAdsAtFirstGame(i));
                LoadRecord(i);
                setUp = true;
            }
        }
        else
        {
            Debug.Log("LOAD MY ADS FAIL: ");
        }
    }


    /// <summary>
    /// Shares the timer described at the loop in Update. Each sprite is cut from a fixed 400 by 240
    /// pixel rect at 100 pixels per unit, which is 4 by 2.4 units before the doubled scale, pivot
    /// centred.
    /// </summary>
    public IEnumerator LoadAdsMiss(int index)
    {
        if (_SpriteAdsGame[index] == null)
        {
            _timeRefesh += Time.deltaTime;
            if (_timeRefesh >= 2.5f)
            {
                _timeRefesh = 0f;
                WWW wwwTexture = new WWW(MyAdsClass[index]._LinkImage);

                yield return wwwTexture;
                _SpriteAdsGame[index] = new Sprite();
                _SpriteAdsGame[index] = Sprite.Create(wwwTexture.texture, new Rect(0, 0, 400, 240), new Vector2(0.5f, 0.5f), 100);
            }
        }
    }

    /// <summary>
    /// Downloads on a 1.5 s threshold of the shared timer, then shows the image and raises setUp.
    /// If the image is already there, it only puts it on the sprite.
    /// </summary>
    public IEnumerator LoadIndexAds(int index)
    {
        if (_SpriteAdsGame[index] == null)
        {
            _timeRefesh += Time.deltaTime;
            if (_timeRefesh >= 1.5f)
            {
                _timeRefesh = 0f;
                WWW wwwTexture = new WWW(MyAdsClass[index]._LinkImage);

                yield return wwwTexture;
                _SpriteAdsGame[index] = new Sprite();
                _SpriteAdsGame[index] = Sprite.Create(wwwTexture.texture, new Rect(0, 0, 400, 240), new Vector2(0.5f, 0.5f), 100);
                spr.sprite = _SpriteAdsGame[index];

                setUp = true;
            }
        }
        else
        {
            spr.sprite = _SpriteAdsGame[index];
        }

    }

    /// <summary>
    /// Downloads with no timer. Only entry 0 is put on the sprite, so the first entry is shown
    /// first.
    /// </summary>
    public IEnumerator LoadIndexAdsAtFirstGame(int index)
    {
        if (_SpriteAdsGame[index] == null)
        {
            WWW wwwTexture = new WWW(MyAdsClass[index]._LinkImage);
            yield return wwwTexture;
            _SpriteAdsGame[index] = new Sprite();
            _SpriteAdsGame[index] = Sprite.Create(wwwTexture.texture, new Rect(0, 0, 400, 240), new Vector2(0.5f, 0.5f), 100);
            if (index == 0)
            {
                spr.sprite = _SpriteAdsGame[index];
            }
        }
        else
        {
            if (index == 0)
            {
                spr.sprite = _SpriteAdsGame[index];
            }
        }
    }


    public void SetIndexAds(int index)
    {
        StartCoroutine(LoadIndexAds(index));
    }


    public void HideMyAds()
    {
        // Clearing _ShowAds stops both the click handling in Update and all OnGUI drawing. The
        // panel is parked at (-10,-10,1).
        spr.enabled = false;
        _ShowAds = false;
        transform.position = new Vector3(-10f, -10f, 1f);
    }

    public void ShowMyAds(Vector3 v)
    {
        // z is forced to -5 whatever position is passed. The first unrewarded entry is picked
        // before the panel becomes visible.
        v.z = -5f;
        ShowIndexAdsNotInstallBefore();
        spr.enabled = true;
        _ShowAds = true;
        transform.position = v;
        setUp = true;
    

    }
    
    /// <summary>
    /// Picks the first entry whose _StateSave is 0. It stays 0 when every entry was rewarded or
    /// none is loaded.
    /// </summary>
    public void ShowIndexAdsNotInstallBefore()
    {
        _currentIndexAds = 0;

        for (int i = 0; i < _numberAds; i++)
        {
            if (MyAdsClass[i]._StateSave == 0)
            {
                _currentIndexAds = i;
                break;
            }
        }

    }


    /// <summary>
    /// Calls Android's PackageManager through JNI. A non-null launch intent counts as installed; an
    /// exception is logged and counts as not installed.
    /// </summary>
    public bool IsAppInstalled(String bundleID)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        Debug.Log(" ********LaunchOtherApp ");
        AndroidJavaObject launchIntent = null;

        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (Exception ex)
        {
            Debug.Log("exception" + ex.Message);
        }

        if (launchIntent == null)
            return false;

        return true;
	
    }

    void OnGUI()
    {
        // Nothing is drawn or pressed while the panel is hidden.
        if (!_ShowAds)
            return;
        // Runs after each setUp. The button is centred 2 units right of MocTextAds, and the
        // message is centred on MocTextMesseger. Font sizes use integer division: at a screen
        // height of 1080, 1080 / 30 gives 36 and 1080 / 35 gives 30. Both boxes are measured from
        // the sample strings.
        if (setUp)
        {
            //Messager DIAMOND
            Vector3 w1 = GameObject.Find("MocTextAds").transform.position;
            w1.x = w1.x + 2;
            //Get the global position
            screenPosition = Camera.main.WorldToScreenPoint(w1);

            //OnGUI uses a y axis mirrored comprared to the scene
            screenPosition.y = Screen.height - screenPosition.y;
            setUp = false;
            smallFont = new GUIStyle(GUI.skin.button);
            smallFont.font = f;
            smallFont.fontSize = Screen.height / 30;
            smallFont.alignment = TextAnchor.MiddleCenter;
            smallFont.normal.textColor = Color.white;
            smallFont.fontStyle = FontStyle.Bold;
            size = smallFont.CalcSize(new GUIContent("Get 100 diamond"));

            x0 = screenPosition.x - size.x / 2; ;
            y0 = screenPosition.y - 0.5f * size.y;
            x1 = size.x;
            y1 = size.y;


            w1 = GameObject.Find("MocTextMesseger").transform.position;
            //Get the global position
            screenPosition2 = Camera.main.WorldToScreenPoint(w1);

            //OnGUI uses a y axis mirrored comprared to the scene
            screenPosition2.y = Screen.height - screenPosition2.y;
         

            smallFont2 = new GUIStyle(GUI.skin.label);
            smallFont2.font = f;
            smallFont2.fontSize = Screen.height / 35;
            smallFont2.alignment = TextAnchor.MiddleCenter;
            smallFont2.normal.textColor = Color.green;
            smallFont2.fontStyle = FontStyle.Bold;
            // Rebuilding here also restores the default message and green colour, undoing the red
            // notes set by earlier presses.
            bonus2 = "  Install game to get Free Diamond!";
            size2 = smallFont2.CalcSize(new GUIContent("Connect internet to get Free Diamond!"));

            x02 = screenPosition2.x - size2.x / 2; ;
            y02 = screenPosition2.y - 0.5f * size2.y;
            x12 = size2.x;
            y12 = size2.y;
		
        }

        if (this._numberAds > 0)
        {
            if (_IsBonusWhenIstallGame && _IsBonusAndroid)
            {
                if (MyAdsClass[_currentIndexAds]._StateSave == 0)
                {
                    bonus = "Get " + MyAdsClass[_currentIndexAds].Bonus + " diamond";
                    GUI.Label(new Rect(x02, y02, x12, y12), string.Empty + bonus2, smallFont2);

                    // GUI.Button returns true only in the OnGUI pass where the click lands.
                    if (GUI.Button(new Rect(x0, y0, x1, y1), bonus, smallFont))
                    {
                        if (IsAppInstalled(MyAdsClass[_currentIndexAds]._PackName))
                        {
                            PlayGame._Diamon.Add(MyAdsClass[_currentIndexAds].Bonus);		
                            SaveGame.current.SaveDiamon();
                            Sound.Instance.PlaySoundFX(16);
                            // The state is saved under the entry's _dbName, so later presses take
                            // the branch below and only show a message.
                            MyAdsClass[_currentIndexAds]._StateSave = 1;	
                            SaveRecord(_currentIndexAds);
                        }
                        else
                        {
                            smallFont2.normal.textColor = Color.red;
                            bonus2 = "Would you install it?";
                        }
                    }
                }
                else
                {
                    bonus = "Get " + MyAdsClass[_currentIndexAds].Bonus + " diamond";
                    if (GUI.Button(new Rect(x0, y0, x1, y1), bonus, smallFont))
                    {
                        smallFont2.normal.textColor = Color.red;
                        bonus2 = "Thank you, but you got it before!";

                    }
                    GUI.Label(new Rect(x02, y02, x12, y12), string.Empty + bonus2, smallFont2);
                }
            }
            else
            {
                bonus2 = "Get more free game!";
                GUI.Label(new Rect(x02, y02, x12, y12), string.Empty + bonus2, smallFont2);
            }
        }
        else
        {
            smallFont2.normal.textColor = Color.red;
            if (_IsBonusWhenIstallGame)
            {
                bonus2 = "Connecting ... to get free diamond!";
            }
            else
            {
                bonus2 = "Connecting ... to get more game!";
            
            }
            GUI.Label(new Rect(x02, y02, x12, y12), string.Empty + bonus2, smallFont2);
        }
    }

    public void LoadRecord(int index)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so an entry never saved counts as
        // unrewarded. Entries that share a _dbName share one state.
        MyAdsClass[index]._StateSave = PlayerPrefs.GetInt(MyAdsClass[index]._dbName);
    }

    public void SaveRecord(int index)
    {
        PlayerPrefs.SetInt(MyAdsClass[index]._dbName, MyAdsClass[index]._StateSave);
    }


    void Destroy()
    {

        CancelInvoke();
        gameObject.SetActive(false);

    }


    void OnEnable()
    {

        // Enabling the object turns the panel logic back on and rebuilds the GUI layout, but
        // leaves the sprite renderer as it was.
        _ShowAds = true;
        setUp = true;
    }

    void OnDisable()
    {
        CancelInvoke();
    }



}
