/*
 * Drops a ring of falling rocks around the target. Start plays the animation, faces the target,
 * rolls a random distance for each ring band and picks a random horizontal start direction. Once
 * ShowShadowTime has passed since the state began, Update spawns every rock in a single frame,
 * spaced evenly around the target, with each rock's activation timed on its own. Update also plays
 * the attack sound at two animation trigger points.
 */
using UnityEngine;

public class DeadEyeRockAttackState : EnemyState
{

    public class MyData : GameUnitStateData
    {
        public int InnerState = 0;
        public float[] Distances = null;
        public Vector3 StartDirecion;
    }


    public override void Start(Enemy enemy)
    {

        enemy.PlayAnimation(AnimationString.DEAD_EYE_ROCK_ATTACK);
        enemy.LookAtTargetHorizontal();

        if (!enemy.StateData.ContainsKey(this))//add
        {
            enemy.StateData.Add(this, new DeadEyeRockAttackState.MyData());
        }
        DeadEyeRockAttackState.MyData data = enemy.StateData[this] as DeadEyeRockAttackState.MyData;
        data.InnerState = 0;
        // Distance i is drawn between offset i-1 (0 for the first) and offset i, so offsets
        // {2,5,8} give bands 0–2, 2–5 and 5–8.
        data.Distances = new float[DeadEyeParameter.ROCK_ATTACK_RANDOM_OFFSET.Length];
        for (int i = 0; i < DeadEyeParameter.ROCK_ATTACK_RANDOM_OFFSET.Length; i++)
        {
            data.Distances[i] = Random.Range(i == 0 ? 0 : DeadEyeParameter.ROCK_ATTACK_RANDOM_OFFSET[i - 1], DeadEyeParameter.ROCK_ATTACK_RANDOM_OFFSET[i]);
        }
        // Both components come from Random.value, so the start direction lies between +x and +z
        // before the per-rock rotation below.
        data.StartDirecion = new Vector3(Random.value, 0, Random.value);
        data.StartDirecion = data.StartDirecion.normalized;
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        DeadEyeRockAttackState.MyData data = enemy.StateData[this] as DeadEyeRockAttackState.MyData;
        if (data.InnerState == 0)
        {
            if (Time.time - enemy.StateStartTime >= DeadEyeParameter.ShowShadowTime)
            {
                // InnerState is advanced before spawning, so the spawn loop runs only once per
                // entry.
                data.InnerState++;
                GameObject prefab = Resources.Load("SW2_Effect/B2_RockAttack_Fall") as GameObject;
                for (int i = 0; i < DeadEyeParameter.ROCK_ATTACK_TIME.Length; i++)
                {
                    // Rock i sits at angle i·360/n from the start direction, so with 4 rocks that
                    // is 0, 90, 180 and 270 degrees. Distances needs at least as many entries as
                    // ROCK_ATTACK_TIME.
                    Vector3 spawnPoint = Quaternion.Euler(0, i * 360f / DeadEyeParameter.ROCK_ATTACK_TIME.Length, 0)
                    * data.StartDirecion * data.Distances[i];
                    GameObject ro = GameObject.Instantiate(prefab,
                                 enemy.GetTargetPosition() + spawnPoint,
                                 Quaternion.identity) as GameObject;
                    DelayActivateScript das = ro.GetComponent<DelayActivateScript>();
                    // The rocks are spawned ShowShadowTime into the state, so subtracting it makes
                    // rock i activate ROCK_ATTACK_TIME[i] after the state began.
                    das.ActivateTime = DeadEyeParameter.ROCK_ATTACK_TIME[i] - DeadEyeParameter.ShowShadowTime;
                    das.Reset();
                    // The first LaserScript, inactive children included, carries the damage. Its
                    // object also gets a sound that plays 0.3 s in.
                    LaserScript[] laser = ro.GetComponentsInChildren<LaserScript>(true);
                    laser[0].SetDamageInfo(DeadEyeParameter.GetInstance(), (int)DeadEyeParameter.EDamageType.ROCK_ATTACK);
                    laser[0].Attacker = enemy;

                    GameObject shadow = ((Component)laser[0]).gameObject;

                    PlaySoundIn psi = shadow.GetComponent<PlaySoundIn>();
                    if (psi == null)
                    {
                        psi = shadow.AddComponent<PlaySoundIn>();
                    }
                    psi.InTime = 0.3f;
                    psi.Sound = AudioName.DEADEYE_ROCK_FALL;
                }
            }
        }

        if (enemy.IsAnimationTriggered(0.2f) || enemy.IsAnimationTriggered(0.67f))
        {
            enemy.PlaySound(AudioName.DEADEYE_ROCK_ATTACK);
        }
    }

}
