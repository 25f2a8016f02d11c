/*
 * Decodes the end-of-round message for a boss round and applies it to the local HUD and to player
 * statistics. ReadData parses the killer id, the win and leave flags, and a player count followed
 * by five ints per player into parallel lists. ProcessLogic then shows an execution, escape or
 * public message and flags a boss win. It also writes each listed player's total score and boss
 * damage into their statistics, opens the score page and moves the giant betrayal mode to its
 * skill-choice state. ReadData must run before ProcessLogic, since the lists are created only
 * there.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerBossDeadResponse : Response
{
    protected int BossKiller;
    protected bool isPlayerBossWin;
    protected bool isPlayerBossLeave;

    protected byte playerCount;
    /// <summary>
    /// These five lists are filled in the same loop step, so index i is the same entry in all of
    /// them. lastRank holds user ids, which are compared against channel ids.
    /// </summary>
    protected List<int> lastRank;
    protected List<int> lastRoundScores;
    protected List<int> totleScores;
    protected List<int> lastDamage;
    protected List<int> totleDamage;

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        BossKiller = buffer.ReadInt();
        isPlayerBossWin = buffer.ReadBool();
        isPlayerBossLeave = buffer.ReadBool();

        playerCount = buffer.ReadByte();
        lastRank = new List<int>();
        lastRoundScores = new List<int>();
        totleScores = new List<int>();
        lastDamage = new List<int>();
        totleDamage = new List<int>();
        // Exactly playerCount records of five ints each are read, in a fixed order. A count of
        // zero leaves every list empty, and the ProcessLogic loop then does nothing.
        for (int i = 0; i < playerCount; i++)
        {
            lastRank.Add(buffer.ReadInt());
            lastRoundScores.Add(buffer.ReadInt());
            totleScores.Add(buffer.ReadInt());
            lastDamage.Add(buffer.ReadInt());
            totleDamage.Add(buffer.ReadInt());
            Debug.Log("mutant info : " + lastRank[i] + "; " + lastRoundScores[i] + "; " + totleScores[i] + "; " + lastDamage[i] + "; " + totleDamage[i] + ";");

        }

    }

    public override void ProcessLogic()
    {
        GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
        if (gameWorld == null)
        {
            return;
        }
        Player player = gameWorld.GetLocalPlayer();
        if (player == null)
        {
            return;
        }

        // The lobby channel id is the value that BossKiller and the lastRank entries are matched
        // against.
        int localPlayerId = Lobby.GetInstance().GetChannelID();
        UserStateHUD.InfoBoxHUD infoBox = UserStateHUD.GetInstance().InfoBox;
        // At most one announcement is shown. The killer gets the private execution message; a zero
        // killer with the leave flag shows the escape text; otherwise the public execution message
        // is shown unless the boss won.
        if (localPlayerId == BossKiller)
        {
            player.VSStatistics.MakeExecuted();
            player.VSStatistics.ShowPrivateInfo(infoBox, PlayerVSStatistics.EExpType.TO_PLAYER_BOSS_EXECUTED);
        }
        else if (BossKiller == 0 && isPlayerBossLeave)
        {
            infoBox.SetMutantInfo(LocalizationManager.GetInstance().GetString("LOC_PVP_BOSS_ESCAPE"));
        }
        else if (!isPlayerBossWin)
        {
            // RemoteBossPlayer is null when no remote player has that id, and it is passed on as
            // is.
            RemotePlayer RemoteBossPlayer = gameWorld.GetRemotePlayerByUserID(BossKiller);
            player.VSStatistics.ShowPublicInfo(infoBox, PlayerVSStatistics.EExpType.TO_PLAYER_BOSS_EXECUTED, RemoteBossPlayer, null, 0);
        }


        // On a boss win the local boss enters its win state, while every other player gets the
        // public win-score message.
        if (isPlayerBossWin)
        {
            if (player.IsBoss)
            {
                player.SetInBossWinState(true);
            }
            else
            {
                player.VSStatistics.ShowPublicInfo(infoBox, PlayerVSStatistics.EExpType.PLAYER_BOSS_WIN_SCORE, null, null, 0);
            }
        }

        bool isTryBoss = false;
        for (int i = 0; i < lastRank.Count; i++)
        {

            if (lastRank[i] == localPlayerId)
            {
                // The server total minus the score held locally, plus the round score times 19.
                // For example, total 500, local 400 and round 10 give 100 + 190 = 290. It must be
                // computed before SetScore below overwrites the local score.
                int mutantForward = (int)(totleScores[i] - player.VSStatistics.GetScore() + lastRoundScores[i] * 19.0f);
                if (player.IsBoss)
                {
                    // The boss sees one of two texts depending on the win flag; non-boss players
                    // get the assist text and their total boss damage.
                    player.VSStatistics.MakePlayerBossWin(lastRoundScores[i]);
                    if (isPlayerBossWin)
                    {
                        infoBox.SetMutantInfo(LocalizationManager.GetInstance().GetString("LOC_MUTANT_HUD3", lastDamage[i], mutantForward));
                    }
                    else
                    {
                        infoBox.SetMutantInfo(LocalizationManager.GetInstance().GetString("LOC_MUTANT_HUD4", lastDamage[i], mutantForward));
                    }
                }
                else
                {
                    player.VSStatistics.MakeKillPlayerBossAssist(lastRoundScores[i]);
                    infoBox.SetMutantInfo(LocalizationManager.GetInstance().GetString("LOC_MUTANT_HUD5", lastDamage[i], mutantForward));
                    Debug.Log("上次输出为 ： " + lastDamage[i]);
                    player.VSStatistics.SetTotleDamageToPlayerBoss(totleDamage[i]);
                }
                // The local score is replaced with the server total only after mutantForward has
                // used the old value.
                player.VSStatistics.SetScore(totleScores[i]);
                Debug.Log("上次输出排名是" + i + " (反的)");
                Debug.Log("上局输出得分是" + lastRoundScores[i]);
                Debug.Log("总得分是" + totleScores[i]);
                isTryBoss = true;
            }
            else
            {
                // Entries for other ids update remote players' statistics; ids with no matching
                // remote player are skipped.
                RemotePlayer remotePlayer = gameWorld.GetRemotePlayerByUserID(lastRank[i]);
                Debug.Log("@@@@@@@@@@@" + lastRank[i]);
                if (remotePlayer != null)
                {
                    Debug.Log(totleScores[i]);
                    remotePlayer.VSStatistics.SetScore(totleScores[i]);
                    remotePlayer.VSStatistics.SetTotleDamageToPlayerBoss(totleDamage[i]);
                }
            }
        }
        if (!isTryBoss)
        {
            Debug.Log("上局没有输出");
        }

        if (HUDBase.instance != null)
        {
            ((HUDOnline)HUDBase.instance).OpenScorePage(true);
        }

        // The state changes only when the current battle logic is a GiantBetrayalModeLogic.
        GiantBetrayalModeLogic giantBetrayalModeLogic = gameWorld.VsBattleLogic as GiantBetrayalModeLogic;
        if (giantBetrayalModeLogic != null)
        {
            giantBetrayalModeLogic.State = GiantBetrayalModeLogic.EGiantBetrayalState.WAIT_BOSS_CHOOSE_SKILL;
        }
    }
}
