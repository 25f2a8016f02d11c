/*
 * Pulls a unit toward a point. Init stores the point, sets the pull time and attaches a rush
 * effect. Update then moves the unit toward the point at forceSpeed each frame, until it is within
 * one unit, the time runs out, or the unit is gone or not playing. Ending destroys the effect and
 * this component, not the game object.
 */
using UnityEngine;

public class HookForceScript : MonoBehaviour
{

    Vector3 beginPos;                       //起始位置 
    float beginTime;                        //计时 

    float life = 3;                         //抓取时间
    float forceSpeed = 50;                  //吸引速度 

    GameUnit owner;

    GameObject effect;

    public void Init(Vector3 pos, GameUnit target)
    {
        owner = target;

        pos.y -= 1;
        beginPos = pos;
        beginTime = Time.time;

        float dist = (beginPos - owner.GetPosition()).magnitude;
        // The pull lasts at most 3 seconds, or the time needed to close the gap at forceSpeed
        // minus the unit's Speed. For example, 20 away with Speed 10 gives 20 / 40 = 0.5 seconds.
        life = Mathf.Min(life, dist / (forceSpeed - owner.Speed));

        Object newObj = Resources.Load(EffectName.VD5_RUSH);
        // The effect spawns one unit above this object, faces the target point and is parented so
        // that it moves with it.
        effect = Instantiate(newObj, transform.position + new Vector3(0, 1, 0), Quaternion.identity) as GameObject;
        effect.transform.LookAt(beginPos);
        effect.transform.parent = gameObject.transform;
    }

    void Update()
    {
        if (owner == null || !owner.InPlayingState())
        {
            Destroy(effect);
            Destroy(this);
            return;
        }

        if (Time.time - beginTime > life)
        {
            Destroy(effect);
            Destroy(this);
            return;
        }

        Vector3 mv;
        mv = (beginPos - owner.GetPosition()).normalized * forceSpeed;
        owner.SimpleMove(mv);

        if ((owner.GetPosition() - beginPos).magnitude < 1)
        {
            Destroy(effect);
            Destroy(this);
        }
    }

}
