/*
 * Plays the armor-up animation, a 5-second effect at the enemy and a sound on start. When the
 * animation reaches ICE_ARMOR_SHOW_TIME, it turns the armor on, sets HasIceArmor and records the
 * current Hp as StartArmorHp.
 */
using UnityEngine;

public class FrostStoneArmorUpState : EnemyState
{
	#region MyData
	public class MyData : GameUnitStateData
	{
		public int InnerState = 0;
	}
	#endregion
	
    public override void Start(Enemy enemy)
    {
        MyData data = GetData<MyData>(enemy);
        data.InnerState = 0;
        // The enemy must be a FrostStone. For any other type this cast yields null and the next
        // line throws.
        FrostStone frostStone = enemy as FrostStone;
        frostStone.PlayAnimation("armorup", WrapMode.ClampForever);
        GameObject effect = Pool.sAllocate("SW2_Effect/B3_Armorup_show", enemy.GetPosition(), 5.0f);
        frostStone.PlaySound(AudioName.FROSTSTONE_ARMOR_UP);
    }

    public override void Update(Enemy enemy, float deltaTime)
    {
        if (enemy.IsAnimationTriggered(FrostStoneParameter.ICE_ARMOR_SHOW_TIME))
        {
            FrostStone frostStone = enemy as FrostStone;
            frostStone.SetArmor(true);
            frostStone.HasIceArmor  = true;
            frostStone.StartArmorHp = frostStone.Hp;
        }
    }

    public override void End(Enemy enemy)
    {
    }
}
