using UnityEngine;
using Xunit;

public class J15RobotTests
{
    [Fact]
    public void AFriendsRobotPartnerShootsTheEnemyItsLeaderIsFighting()
    {
        GameWorld world = J2EnemyTests.NewBattle();
        LocalPlayer player = world.GetLocalPlayer();
        player.SetPosition(Vector3.zero);
        OnlineFriend friend = new OnlineFriend();
        friend.SetName("Dana");
        Robot partner = world.CreateRobot(friend);
        Enemy stalker = world.SpawnEnemy(EnemyType.STALKER, 1, new Vector3(0, 0, 12), false, false, 1, 0);

        player.SetLastHitTarget(stalker);
        J2EnemyTests.RunUntil(() => stalker.Hp < stalker.MaxHp);

        Assert.Equal("Dana", partner.Name);
        Assert.Same(stalker, partner.GetTarget());
    }
}
