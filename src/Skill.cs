using UnityEngine;

/// <summary>
/// Pooled shot fired by cActor and cHero. It flies straight to _positionTarget; there the closest
/// unit of the other side within reach loses dame and gets the status effect of the shot's tier,
/// and a pooled Effect shows.
/// </summary>
public class Skill : MonoBehaviour
{
    public Vector3 _positionTarget;
    public int dame;
    public int _style;
    public int _moveSkill;
    public int _Lv;
    public int _isPlayer = 1;
    public float _speed = 12f;
    // Reach around the target point, squared like cActor's ranges.
    public float _rangeHit = 2f;
    public float _timeEffect = 1f;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, _positionTarget, _speed * Time.deltaTime);
        if ((transform.position - _positionTarget).sqrMagnitude < 0.0001f)
        {
            Hit();
        }
    }

    void Hit()
    {
        cActor actor = FindClosest();
        if (actor != null)
        {
            bool alive = actor._blood > 0;
            actor._blood -= dame;
            actor.UpdateBarBlood();
            if (alive && actor._blood <= 0 && actor._isPlayer == -1)
            {
                // A killed enemy pays its full health in gold.
                PlayGame._Gold.Add(actor._Maxblood);
                GameObject ob = PoolPlayer.current.GetPoolObject(3);
                ob.transform.position = actor.transform.position;
                ob.GetComponent<Bonus>().bonus = " " + actor._Maxblood + "$";
                ob.SetActive(true);
            }
            int tier = _Lv / Define._MaxlevelEachTyleSkill;
            if (tier == 0)
            {
                actor._timeEffectFire = _timeEffect;
                actor.SetColorEffectFire();
            }
            else if (tier == 1)
            {
                actor._timeEffectFreeze = _timeEffect;
                actor.SetColorEffectFreeze();
            }
            else
            {
                actor._timeEffectStun = _timeEffect;
            }
        }
        GameObject obEffect = PoolPlayer.current.GetPoolObject(2);
        obEffect.transform.position = _positionTarget;
        Effect effect = obEffect.GetComponent<Effect>();
        effect.LoadAni(_style);
        effect.LoadAniIndex(_Lv);
        obEffect.SetActive(true);
        gameObject.SetActive(false);
    }

    cActor FindClosest()
    {
        System.Collections.Generic.List<cActor> list = _isPlayer == 1 ? AllGame.current._listEnemy : AllGame.current._listPlayer;
        float range = _rangeHit;
        cActor closest = null;
        for (int i = 0; i < list.Count; i++)
        {
            float d = list[i].Distance(gameObject);
            if (d < range)
            {
                range = d;
                closest = list[i];
            }
        }
        return closest;
    }

    void OnDisable()
    {
        // cHero fills only the target, damage and style, so its shots start from the defaults.
        _isPlayer = 1;
        _Lv = 0;
    }
}
