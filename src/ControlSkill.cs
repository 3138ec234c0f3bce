/*
 * Handles taps on skill-upgrade buttons and buys the next level of the skill chosen by
 * PlayGame._IndexUpdateIcon. A tap is hit-tested with a 2D physics point query. Whichever child
 * named Skill0 to Skill3 owns the band holding the current level calls checkIncreaseLevelSkill,
 * which pays gold from the cost column of Define.PlayerSkill and refreshes the matching players.
 * changeIconSkillWhenChangePlayer repaints the child icons from the sprites loaded in Start, so it
 * can only run after that load.
 */
using UnityEngine;
using GooglePlayGames;
using System;

public class ControlSkill : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance.
    /// </summary>
    public static ControlSkill Instance;
    public Sprite[] fruitSprites;
    public GameObject _IconSpecial;
    private GameObject selected;
    /// <summary>
    /// One-slot buffer: only the first collider found under the tap is examined.
    /// </summary>
    Collider2D[] hit = new Collider2D[1];
    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        fruitSprites = Resources.LoadAll<Sprite>("Sprite/Menu/Fire");
        changeIconSkillWhenChangePlayer();
    }

    // Update is called once per frame
    void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            checkTouch(Input.mousePosition);
        }
    }

    public void checkTouch(Vector3 pos)
    {
        Vector2 wp = Camera.main.ScreenToWorldPoint(pos);
        // If nothing is under the tap, nothing is selected, so a tap on empty space buys nothing.
        selected = Physics2D.OverlapPointNonAlloc(wp, hit) >= 1 ? hit[0].gameObject : null;
        if (selected)
        {
            // Each button takes one band of levels, using thresholds k*4-1 with
            // _MaxlevelEachTyleSkill = 4. Skill0 takes levels 0-2, Skill1 3-6, Skill2 7-10 and
            // Skill3 11-14. Level 15, the last table row, can be reached but not bought past.
            if (selected.transform.name.CompareTo("Skill0")==0 && PlayGame._levelSkill[PlayGame._IndexUpdateIcon].Get()< Define._MaxlevelEachTyleSkill - 1)
            {
                checkIncreaseLevelSkill();
            }else
            if (selected.transform.name.CompareTo("Skill1") == 0 && PlayGame._levelSkill[PlayGame._IndexUpdateIcon].Get() >= Define._MaxlevelEachTyleSkill - 1 && PlayGame._levelSkill[PlayGame._IndexUpdateIcon].Get() < 2* Define._MaxlevelEachTyleSkill - 1)
            {
                checkIncreaseLevelSkill();
            }
            else
            if (selected.transform.name.CompareTo("Skill2") == 0 && PlayGame._levelSkill[PlayGame._IndexUpdateIcon].Get() >= 2* Define._MaxlevelEachTyleSkill - 1 && PlayGame._levelSkill[PlayGame._IndexUpdateIcon].Get() < 3 * Define._MaxlevelEachTyleSkill - 1)
            {
                checkIncreaseLevelSkill();
            }
            else
            if (selected.transform.name.CompareTo("Skill3") == 0 && PlayGame._levelSkill[PlayGame._IndexUpdateIcon].Get() >= 3 * Define._MaxlevelEachTyleSkill - 1 && PlayGame._levelSkill[PlayGame._IndexUpdateIcon].Get() < 4 * Define._MaxlevelEachTyleSkill - 1)
            {
                checkIncreaseLevelSkill();
            }
        }
    }

    public void changeIconSkillWhenChangePlayer()
    {
        int k = 0;
        // Children are visited in hierarchy order, and k selects the k-th sprite of the type's
        // block.
        foreach (Transform child in transform)
        {
            // Swaps icon blocks 1→2, 2→3 and 3→1, leaving 0 unchanged. For example, index 1 uses
            // block 2, so four children get sprites 8 to 11.
            int _type = PlayGame._IndexUpdateIcon;
            if(_type==1)
                _type = 2;
            else if (_type == 2)
                _type = 3;
            else if (_type == 3)
                _type = 1;

            child.gameObject.GetComponent<SpriteRenderer>().sprite = fruitSprites[_type*Define._numberSkill + k];
            k++;
        }
        // The special icon uses sprites 16 to 19 for indices 0 to 3.
        _IconSpecial.gameObject.GetComponent<SpriteRenderer>().sprite = fruitSprites[16+ PlayGame._IndexUpdateIcon];
    }
    
    public void checkIncreaseLevelSkill()
    {
        // The price is the cost column of the current level's row, read before the level rises.
        // Type 0 at level 0 costs 200, so with 250 gold the level becomes 1 and 50 gold is left.
        int Co = Define.PlayerSkill[PlayGame._IndexUpdateIcon][PlayGame._levelSkill[PlayGame._IndexUpdateIcon].Get()][Define._Cost];
        if (PlayGame._Gold.Get() >= Co)
        {
            PlayGame._levelSkill[PlayGame._IndexUpdateIcon].Add(1);
            // Every listed player of the upgraded type re-reads its stats, so the new level
            // applies immediately.
            for (int _i = 0; _i < AllGame.current._listPlayer.Count; _i++)
            {
                if (AllGame.current._listPlayer[_i]._type == PlayGame._IndexUpdateIcon)
                {
                    AllGame.current._listPlayer[_i].UpdatePro(PlayGame._IndexUpdateIcon);
                }
            }
            //update
            PlayGame._Gold.Add(-1 * Co);
        }
        else
        {
            // With too little gold, neither the level nor the gold changes.
            PlayGame.ShowCoin();
        }
    }    
}
