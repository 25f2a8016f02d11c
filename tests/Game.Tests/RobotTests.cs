/*
 * Tests the friend robot partner in a fresh battle. The partner should target the enemy its leader
 * last hit when that enemy is near, and join with the friend's own weapon while spending one
 * summon. It should catch up when the leader moves away. When killed, it should vanish, then come
 * back at full HP beside the leader once the leader fights on.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RobotTests
{
    [Fact]
    public void AFriendsRobotPartnerShootsTheEnemyInRangeOfItsFightingLeader()
    {
        GameWorld world = EnemyTests.NewBattle();
        LocalPlayer player = world.GetLocalPlayer();
        player.SetPosition(Vector3.zero);
        OnlineFriend friend = new OnlineFriend();
        friend.SetName("Dana");
        Robot partner = world.CreateRobot(friend);
        // One stalker at 60 units and one at 12 let the test show that the partner picks the one
        // in range; the far one's HP has to stay full.
        Enemy outOfRange = world.SpawnEnemy(EnemyType.STALKER, 1, new Vector3(0, 0, 60), false, false, 1, 0);
        Enemy stalker = world.SpawnEnemy(EnemyType.STALKER, 2, new Vector3(0, 0, 12), false, false, 1, 0);

        player.SetLastHitTarget(stalker);
        EnemyTests.RunUntil(() => stalker.Hp < stalker.MaxHp);

        Assert.Equal("Dana", partner.Name);
        Assert.Same(stalker, partner.GetTarget());
        Assert.Equal(outOfRange.MaxHp, outOfRange.Hp);
    }

    [Fact]
    public void AFriendChosenAsPartnerJoinsTheMissionWithItsOwnWeaponAndSpendsASummon()
    {
        OnlineFriend friend = new OnlineFriend();
        friend.SetUserId(7);
        friend.SetMaxCount(3);
        // Weapon 2 differs from the local player's weapon 1, so the robot's gun shows which
        // loadout it took.
        friend.GetCustomize().mWeaponIdArray[0] = 2;
        GameWorld world = EnemyTests.NewBattle(() =>
        {
            GameApp.GetInstance().GetUserState().SetFriendDictionary(new Dictionary<int, OnlineFriend> { { 7, friend } });
            GlobalData.GetInstance().Partner = friend;
        });

        Assert.Equal(2, world.GetRobotList()[0].GetWeapon().GunID);
        Assert.Equal(1, world.GetLocalPlayer().GetWeapon().GunID);
        // A maximum of 3 that now shows 2 remaining means one summon was spent when the partner
        // joined.
        Assert.Equal(2, GameApp.GetInstance().GetUserState().GetFriendRemainDictionary()[7]);
        GlobalData.GetInstance().Partner = null;
    }

    [Fact]
    public void APartnerLeftBehindRunsBackBesideItsLeader()
    {
        GameWorld world = EnemyTests.NewBattle();
        LocalPlayer player = world.GetLocalPlayer();
        player.SetPosition(Vector3.zero);
        Robot partner = world.CreateRobot(new OnlineFriend());
        player.SetPosition(new Vector3(0, 0, 30));

        // The partner first has to switch to its catch state, then come within ROBOT_DISTANCE.y
        // plus one unit of the leader.
        EnemyTests.RunUntil(() => partner.mConditionStates[0].mState == Robot.RobotMoveCatchState);
        EnemyTests.RunUntil(() => Vector3.Distance(partner.GetPosition(), player.GetPosition()) < Robot.ROBOT_DISTANCE.y + 1);
    }

    [Fact]
    public void AKilledPartnerVanishesAndComesBackAtFullHpAfterItsLeaderFightsOn()
    {
        GameWorld world = EnemyTests.NewBattle();
        LocalPlayer player = world.GetLocalPlayer();
        player.SetPosition(Vector3.zero);
        Robot partner = world.CreateRobot(new OnlineFriend());
        Enemy stalker = world.SpawnEnemy(EnemyType.STALKER, 1, new Vector3(0, 0, 80), false, false, 1, 0);

        EngineLoop.Frame();
        partner.UnderAttack(partner.MaxHp);
        EnemyTests.RunUntil(() => !partner.GetObject().activeSelf, 200);
        Assert.Equal(Robot.RobotInvalidState, partner.mConditionStates[1].mState);
        // The partner stays out for these 60 frames and for the 270 after the leader attacks, then
        // has to return within the next 60.
        EngineLoop.Frames(60);
        player.SetLastHitTarget(stalker);
        EngineLoop.Frames(30 * 9);
        Assert.False(partner.InPlayingState());

        EnemyTests.RunUntil(() => partner.InPlayingState(), 60);
        Assert.Contains(partner, world.GetRobotList());
        Assert.Equal(partner.MaxHp, partner.Hp);
        Assert.True(Vector3.Distance(partner.GetPosition(), player.GetPosition()) < 3);
    }
}
