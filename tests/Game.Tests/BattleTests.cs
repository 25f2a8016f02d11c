/*
 * Battle mechanics in the first mission and in EnemyTests.NewBattle. Gun reach, damage and fire
 * interval are taken from the weapon table, alongside active-skill cooldown, a buff packet from
 * another player, and getting on and off a vehicle. The later tests cover damage-type boosts with
 * ice armour, rocket blast radius, and condition states with their compare conditions. TankAhead
 * places a tank straight in front of the player, and Passive attaches an always-on skill.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests
{
    static GameWorld Battle()
    {
        CampaignTests.NewSave();
        GameWorld world = CampaignTests.StartFirstMission();
        EnemyTests.RunUntil(() => HUDBase.instance != null && MissionManager.GetInstance().GetCurrentStageMission(0).ActionCounter > 0);
        return world;
    }

    static Enemy TankAhead(GameWorld world, Player player, float distance)
    {
        // Identity rotation faces the player along +z, so a tank at +distance on z is dead ahead
        // of (300, 0, 300).
        player.SetPosition(new Vector3(300, 0, 300));
        player.GetTransform().rotation = Quaternion.identity;
        return world.SpawnEnemy(EnemyType.TANK, 99, new Vector3(300, 0, 300 + distance), false, false, 1, 0);
    }

    [Fact]
    public void FiringTheGunHitsAnEnemyInRangeForTheTableDamageOncePerFireInterval()
    {
        GameWorld world = EnemyTests.NewBattle();
        LocalPlayer player = world.GetLocalPlayer();
        GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.WEAPON);
        Weapon gun = player.GetWeapon();
        // Row 0 is expected to be the starting gun (GunID 1, asserted below); column 2 is read as
        // its damage and column 3 as its fire interval.
        int damage = table.GetInt(0, 2);
        float interval = table.GetFloat(0, 3);
        // Five units past the column 18 value; the unchanged Hp after ten frames of firing shows
        // that the shot does not reach that far.
        Enemy tank = TankAhead(world, player, table.GetFloat(0, 18) + 5);
        int hp = tank.Hp;

        player.inputController.fire = true;
        EngineLoop.Frames(10);
        Assert.Equal(Player.ATTACK_STATE, player.State);
        Assert.Equal(hp, tank.Hp);

        // At ten units ahead the next shot hits for exactly the table damage, and the second hit
        // lands no sooner than one interval after the first.
        tank.SetPosition(new Vector3(300, 0, 310));
        EnemyTests.RunUntil(() => tank.Hp < hp);
        float shot = Time.time;
        Assert.Equal(1, gun.GunID);
        Assert.Equal(hp - damage, tank.Hp);
        EnemyTests.RunUntil(() => tank.Hp < hp - damage);
        Assert.Equal(hp - 2 * damage, tank.Hp);
        Assert.True(Time.time - shot >= interval);

        // Releasing fire returns the player to idle within two frames, and no further damage
        // lands.
        player.inputController.fire = false;
        EngineLoop.Frames(2);
        Assert.Equal(Player.IDLE_STATE, player.State);
        int left = tank.Hp;
        EngineLoop.Frames(10);
        Assert.Equal(left, tank.Hp);
    }

    [Fact]
    public void AnActiveSkillOnCooldownCannotFireAgainUntilItsCooldownPasses()
    {
        GameWorld world = Battle();
        LocalPlayer player = world.GetLocalPlayer();
        AdvancedSkill skill = new AdvancedSkill();
        skill.SetOnTriggerType((int)AdvancedSkill.EOnTriggerType.ACTIVE_SKILL);
        skill.SetOnTriggerValues("5", "0");
        skill.SetOffTriggerType((int)AdvancedSkill.EOffTriggerType.WAIT_TIME);
        skill.SetOffTriggerValues("2", "0");
        skill.AddSkill(SkillsType.SPEED_BOOTH, 2);
        skill.InitToPlayerSkill(player.GetSkills());
        // The refreshed HUD lists this skill first, and the "Skill0" button clicks it.
        HUDBase.instance.m_SkillHUDManager.RefreshSkillButtons();
        StateSkill button = HUDBase.instance.m_SkillHUDManager.m_SkillList[0];
        float speed = player.GetSkills().GetSkill(SkillsType.SPEED_BOOTH);
        EngineLoop.Frame();

        // Activation adds the skill's 2 to SPEED_BOOTH, and the value drops back once the
        // wait-time off trigger ends the skill.
        Assert.True(SceneBuilder.Click("Skill0"));
        Assert.True(skill.IsActived());
        Assert.Equal(speed + 2, player.GetSkills().GetSkill(SkillsType.SPEED_BOOTH));
        EnemyTests.RunUntil(() => !skill.IsActived());
        Assert.Equal(speed, player.GetSkills().GetSkill(SkillsType.SPEED_BOOTH));

        // An immediate second click does nothing: the skill stays off and IsSkillCoolDown() is
        // still false. IsSkillCoolDown() turns true only once the button may fire again.
        SceneBuilder.Click("Skill0");
        Assert.False(skill.IsActived());
        Assert.False(button.IsSkillCoolDown());

        EnemyTests.RunUntil(() => button.IsSkillCoolDown());
        SceneBuilder.Click("Skill0");
        Assert.True(skill.IsActived());
    }

    [Fact]
    public void ABuffAnotherPlayerSendsActivatesThePlayersSkillOfThatId()
    {
        LocalPlayer player = EnemyTests.NewBattle().GetLocalPlayer();
        AdvancedSkill skill = new AdvancedSkill();
        skill.SetOnTriggerType((int)AdvancedSkill.EOnTriggerType.OTHER_PLAYER);
        skill.SetExternalId(77);
        skill.InitToPlayerSkill(player.GetSkills());
        // Eight bytes, two ints: the player's channel id, then the external id 77 that the skill
        // was registered under.
        BytesBuffer buff = new BytesBuffer(8);
        buff.AddInt(player.GetChannelID());
        buff.AddInt(77);
        Response response = ResponseFactory.CreateResponse(OnlinePacketID.C_PLAYER_BUFF);

        response.ReadData(buff.GetBytes());
        response.ProcessLogic();

        Assert.True(skill.IsActived());
    }

    [Fact]
    public void GettingOnAVehicleSwitchesStateAndWeaponAndGettingOffSwitchesBack()
    {
        GameWorld world = Battle();
        LocalPlayer player = world.GetLocalPlayer();
        Weapon gun = player.GetWeapon();
        GameObject getOff = HUDBase.instance.getOffVehicle;

        // Spawning the ATV mounts the player, changing the state, the vehicle reference and the
        // CARRIER role, and the get-off button shows.
        Vehicle atv = world.SpawnVehicle(player, EVehicleType.ATV_MINI);
        EnemyTests.RunUntil(() => player.State == Player.VEHICLE_IDLE_STATE);
        Assert.Same(atv, player.mVehicle);
        Assert.Equal(EPlayerVehicleState.CARRIER, player.mVehicleState);
        Assert.True(getOff.activeSelf);

        player.inputController.fire = true;
        EnemyTests.RunUntil(() => player.State == Player.VEHICLE_ATTACK_STATE);
        player.inputController.fire = false;
        EnemyTests.RunUntil(() => player.State == Player.VEHICLE_IDLE_STATE);

        // The click clears mVehicleState at once, while the state and the vehicle reference follow
        // over later frames, hence the wait.
        Assert.True(SceneBuilder.Click("GetOff"));
        Assert.Equal(EPlayerVehicleState.NONE, player.mVehicleState);
        EnemyTests.RunUntil(() => player.State == Player.IDLE_STATE && player.mVehicle == null);
        Assert.False(getOff.activeSelf);
        // The on-foot gun comes back as the same instance and can fire again.
        Assert.Same(gun, player.GetWeapon());
        player.inputController.fire = true;
        EnemyTests.RunUntil(() => player.State == Player.ATTACK_STATE);
    }

    static AdvancedSkill Passive(Player player, SkillsType type, float value)
    {
        AdvancedSkill skill = new AdvancedSkill();
        skill.SetOnTriggerType((int)AdvancedSkill.EOnTriggerType.ALWAYS_EFFECTIVE);
        skill.AddSkill(type, value);
        // The ALWAYS_EFFECTIVE value counts as soon as it is bound, and each call adds another
        // skill, so boosts from earlier calls stay in force.
        skill.InitToPlayerSkill(player.GetSkills());
        return skill;
    }

    [Fact]
    public void AShotsDamageTypePicksItsOwnBoostAndIceArmourHalvesIt()
    {
        GameWorld world = EnemyTests.NewBattle();
        LocalPlayer player = world.GetLocalPlayer();
        Weapon gun = player.GetWeapon();
        Assert.Equal(PlayerDamageType.BULLET, gun.GetDamageType());
        Enemy tank = world.SpawnEnemy(EnemyType.TANK, 99, new Vector3(0, 0, 300), false, false, 1, 0);
        int damage = (int)gun.damage;

        // An energy boost leaves a BULLET shot at its base damage.
        Passive(player, SkillsType.ENERGY_DAMAGE, 100f);
        int hp = tank.Hp;
        tank.HitEnemy(player, gun.CreateDamageProperty());
        Assert.Equal(hp - damage, tank.Hp);

        // A 50% bullet boost gives damage × 1.5, truncated to int: 30 becomes 45, and 25 becomes
        // 37.
        Passive(player, SkillsType.BULLET_DAMAGE, 50f);
        hp = tank.Hp;
        tank.HitEnemy(player, gun.CreateDamageProperty());
        Assert.Equal(hp - (int)(damage * 1.5f), tank.Hp);

        FrostStone boss = (FrostStone)GameWorld.SpawnBoss(EnemyType.FROST_STONE, 0, new Vector3(0, 0, 320));
        boss.HasIceArmor = true;
        hp = boss.Hp;
        boss.HitEnemy(player, gun.CreateDamageProperty());
        // Ice armour scales the already truncated boosted damage by ICE_ARMOR_DECREASE_DAMAGE and
        // truncates again; with the armour off, the full boosted damage lands.
        Assert.Equal(hp - (int)((int)(damage * 1.5f) * FrostStoneParameter.ICE_ARMOR_DECREASE_DAMAGE), boss.Hp);
        boss.HasIceArmor = false;
        hp = boss.Hp;
        boss.HitEnemy(player, gun.CreateDamageProperty());
        Assert.Equal(hp - (int)(damage * 1.5f), boss.Hp);
    }

    [Fact]
    public void ARocketBlastHitsTheEnemiesWithinItsRadiusAndTheRadiusSkillsWidenIt()
    {
        // The setup hook puts weapon id 3 into battle slot 0, so the player starts with the RPG,
        // whose blast range is column 17 of weapon row 2.
        GameWorld world = EnemyTests.NewBattle(() => GameApp.GetInstance().GetUserState().SetBattleWeaponID(0, 3));
        LocalPlayer player = world.GetLocalPlayer();
        Weapon rpg = player.GetWeapon();
        GameDataTable table = GameDataManager.GetInstance().GetGameDataTable(DataFileName.EQUIPMENT, DataSheetName.WEAPON);
        Assert.Equal(WeaponType.RPG, rpg.GetWeaponType());
        Assert.Equal(table.GetFloat(2, 17), rpg.GetBombRange());
        Vector3 blast = new Vector3(0, 0, 300);
        Enemy near = world.SpawnEnemy(EnemyType.TANK, 91, blast + new Vector3(2, 0, 0), false, false, 1, 0);
        Enemy edge = world.SpawnEnemy(EnemyType.TANK, 92, blast + new Vector3(0, 0, rpg.GetBombRange() - 0.5f), false, false, 1, 0);
        Enemy far = world.SpawnEnemy(EnemyType.TANK, 93, blast, false, false, 1, 0);
        // Moved out past the range plus its own hit-collider radius plus one, so it stays outside
        // whether or not the check counts the collider.
        far.SetPosition(blast + new Vector3(rpg.GetBombRange() + far.GetHitColliderRadius() + 1, 0, 0));
        // All three tanks are checked against near's starting Hp, so they are expected to start
        // equal.
        int hp = near.Hp;
        BulletProjectile bullet = BulletScript.CreateBullet(BulletType.Projectile, player) as BulletProjectile;

        // The blast at the centre hits near (2 units off) and edge (0.5 inside the range) for the
        // full rocket damage and misses far.
        bullet.ExplosionDetect(rpg.CreateDamageProperty(), null, false, 0, null, blast, rpg.GetBombRange(), false, false);
        Assert.Equal(hp - (int)rpg.damage, near.Hp);
        Assert.Equal(hp - (int)rpg.damage, edge.Hp);
        Assert.Equal(hp, far.Hp);

        Passive(player, SkillsType.RPG_RADIUS_PERCENT_INCREASE, 20f);
        Passive(player, SkillsType.RPG_RADIUS_INCREASE, 2f);
        // The percent applies before the flat bonus: base × 1.2 + 2, so a base of 5 gives 8, not
        // (5 + 2) × 1.2 = 8.4.
        Assert.Equal(table.GetFloat(2, 17) * 1.2f + 2f, rpg.GetBombRange(), 3);
        bullet.ExplosionDetect(rpg.CreateDamageProperty(), null, false, 0, null, blast, rpg.GetBombRange(), false, false);
        // The widened range reaches far, which takes one full hit.
        Assert.Equal(hp - (int)rpg.damage, far.Hp);
    }

    [Fact]
    public void ConditionsLeaveAStateOnlyWhenTheirCompareHoldsAndACooldownRearmsOnFiring()
    {
        GameWorld world = EnemyTests.NewBattle();
        Enemy tank = world.SpawnEnemy(EnemyType.TANK, 99, new Vector3(0, 0, 300), false, false, 1, 0);
        CreatureConditionInfo info = ConditionStateManager.GetInstance().CreateConditionInfo(tank);
        ConditionState idle = new ConditionState();
        ConditionState stun = info.mStateDic[Enemy.STUN_STATE];
        ConditionState hit = info.mStateDic[Enemy.GOTHIT_STATE];
        Condition never = new Condition();
        // The test expects a plain BaseCompareCondition never to trigger, so idle can only be left
        // through the cooldown condition.
        never.mCompare = new BaseCompareCondition();
        never.mNext = hit;
        CDCompareCondition cd = new CDCompareCondition();
        cd.mTimer = new Timer(1f);
        Condition toStun = new Condition();
        toStun.mCompare = cd;
        toStun.mNext = stun;
        idle.mConditionList.Add(never);
        idle.mConditionList.Add(toStun);
        tank.ChangeToConditionState(idle);

        idle.Update(tank);
        Assert.Same(idle, tank.mConditionState);
        // The update right after entering idle found the one-second timer still running.
        // Thirty-five frames are expected to pass it, and the next update moves the tank to stun.
        EngineLoop.Frames(35);
        idle.Update(tank);
        Assert.Same(stun, tank.mConditionState);
        Assert.Same(Enemy.STUN_STATE, tank.GetState());
        tank.ChangeToConditionState(idle);
        // Back in idle, an immediate update stays put because firing the transition re-armed the
        // cooldown.
        idle.Update(tank);
        Assert.Same(idle, tank.mConditionState);

        int kills = 0;
        PerKillCompareCondition perKill = new PerKillCompareCondition();
        perKill.mValue1 = 3;
        // The delegate reads the loop's kills, with every and times passed in by the condition.
        perKill.mDelegate = delegate(GameUnit unit, int every, int times) { return kills >= every * times; };
        List<bool> fired = new List<bool>();
        for (kills = 1; kills <= 7; kills++)
        {
            fired.Add(perKill.IsTriggered(tank));
        }
        // Fires at 3 and 6 only, matching every = 3 with times starting at 1 and rising after each
        // firing: 3 ≥ 3 × 1, then 6 ≥ 3 × 2, while 7 < 3 × 3.
        Assert.Equal(new List<bool> { false, false, true, false, false, true, false }, fired);

        DynamicCDFloat2CompareCondition dynamic = new DynamicCDFloat2CompareCondition();
        dynamic.mValue1 = 2f;
        dynamic.mValue2 = 2f;
        // Not ready at first, still not after 30 frames, ready after 61 in total, and the firing
        // re-arms it, so the next check is false again.
        Assert.False(dynamic.IsTriggered(tank));
        EngineLoop.Frames(30);
        Assert.False(dynamic.IsTriggered(tank));
        EngineLoop.Frames(31);
        Assert.True(dynamic.IsTriggered(tank));
        Assert.False(dynamic.IsTriggered(tank));
    }
}
