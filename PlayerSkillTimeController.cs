/*
 * Stuns hostile units around the player when Stun is called. Init must run first, since
 * controlRadius stays 0 until then. Nearby enemies that are not tanks or bosses are put into the
 * stun state locally, and in co-op multiplayer the change is sent to the server. In VS mode the
 * channel IDs of opponents in reach are sent in one buff request together with SkillId.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSkillTimeController : PlayerSpecialSkill
{
    public Player player;
    public int SkillId;
    private float controlRadius;

    public void Init()
    {
        controlRadius = 20f;
    }

    public void Stun()
    {
        Hashtable enemyList = GameApp.GetInstance().GetGameWorld().GetEnemies();
        
        foreach (Enemy enemy in enemyList.Values)
        {			
            // Distance is horizontal because the player's position takes the enemy's height. A
            // player at (0,0,0) and an enemy at (12,5,16) are therefore 20 apart, which is within
            // the inclusive radius. Enemies already stunned or in the black hole state are left
            // alone.
            if (enemy != null && enemy.EnemyType != EnemyType.TANK && !enemy.IsBoss()
                && Vector3.Distance(enemy.GetPosition(), new Vector3(player.GetPosition().x, enemy.GetPosition().y, player.GetPosition().z)) <= controlRadius
                && enemy.InPlayingState() && enemy.GetState() != Enemy.STUN_STATE && enemy.GetState() != Enemy.BLACK_HOLE_STATE)
            {
                enemy.SetState(Enemy.STUN_STATE, true);
                if (GameApp.GetInstance().GetGameMode().IsMultiPlayer() && GameApp.GetInstance().GetGameMode().IsCoopMode())
                {
                    EnemyStateRequest request = new EnemyStateRequest(enemy.EnemyID, enemy.GetID(EEnemyStateID.STUN), enemy.GetPosition());
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                }
		    }
        }

        if (GameApp.GetInstance().GetGameMode().IsVSMode())
        {
            List<RemotePlayer> remotePlayerList = GameApp.GetInstance().GetGameWorld().GetRemotePlayers();
            List<int> enemList = new List<int>();

            foreach (RemotePlayer remotePlayer in remotePlayerList)
            {
                // Opponents must also be hittable by a ray from one unit above the player's
                // position, within the radius.
                if (remotePlayer != null && remotePlayer.InPlayingState()
                    && !remotePlayer.IsSameTeam(player)
                    && Vector3.Distance(remotePlayer.GetPosition(), new Vector3(player.GetPosition().x, remotePlayer.GetPosition().y, player.GetPosition().z)) <= controlRadius
                    && remotePlayer.UnitCanBeHitByRay(player.GetPosition() + Vector3.up, controlRadius))
                {
                    enemList.Add(remotePlayer.GetChannelID());
                    Debug.Log("Control " + remotePlayer.GetChannelID());
                }
            }

            // Sent even when no opponent qualified, in which case the list is empty.
            PlayerBuffRequest request = new PlayerBuffRequest(enemList, SkillId);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }
    }

}
