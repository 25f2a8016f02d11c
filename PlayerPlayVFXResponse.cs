/*
 * Starts or stops a skill's visual effect on a player as the server directs: ReadData decodes the
 * player, the skill ID and a flag, and ProcessLogic toggles the effect and, for super-shield
 * skills, the skill itself.
 */
using UnityEngine;

public class PlayerPlayVFXResponse : Response
{
	protected int playerID;
	protected short skillID;
	protected bool playOrDestroy;
	public PlayerPlayVFXResponse() : base()
	{
	}
	public override void ReadData(byte[] data)
	{
		BytesBuffer bytesBuffer = new BytesBuffer(data);
		this.playerID = bytesBuffer.ReadInt();
		this.skillID = bytesBuffer.ReadShort();
		// Only a byte of 1 means play; any other value means stop.
		this.playOrDestroy = (bytesBuffer.ReadByte() == 1);
	}
	public override void ProcessLogic()
	{
		GameWorld gameWorld = GameApp.GetInstance().GetGameWorld();
		if (gameWorld == null)
		{
			return;
		}
		// The message is ignored only when State is not 0 in VS mode; other modes proceed whatever
		// the State is.
		if ((int)gameWorld.State != 0 && GameApp.GetInstance().GetGameMode().IsVSMode())
		{
			return;
		}
		Player player = gameWorld.GetPlayerByUserID(this.playerID);
		if (player != null)
		{
			AdvancedSkill advancedSkill = player.GetSkills().GetAdvancedSkill((int)this.skillID);
			if (advancedSkill != null)
			{
				if (advancedSkill.GetOnTriggerType() == AdvancedSkill.EOnTriggerType.OPEN_SUPER_SHIELD)
				{
					if (this.playOrDestroy)
					{
						advancedSkill.Active();
					}
					else
					{
						advancedSkill.Inactive();
					}
				}
			}
			else
			{
				UnityEngine.Debug.Log("Skill == null");
			}
			if (this.playOrDestroy)
			{
				gameWorld.PlayVFXOnPlayer(player, (int)this.skillID);
			}
			else
			{
				gameWorld.StopVFXOnPlayer(player, (int)this.skillID);
			}
		}
		else
		{
			UnityEngine.Debug.Log("Can't find player " + this.playerID);
		}
	}
}
