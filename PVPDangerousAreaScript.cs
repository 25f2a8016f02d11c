/*
 * Removes the area after a set time and limits how often it acts on the local player, using a
 * repeating timer per unit. Start picks the timer table. When Group is -1 the table is private;
 * otherwise it is a static table shared by every area with the same Group, so overlapping areas of
 * one group share one cooldown per unit. OnTriggerStay fires the player's timer each time it is
 * ready.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPDangerousAreaScript : MonoBehaviour
{
	public int Group = -1;
	private static Dictionary<int, Dictionary<GameUnit, Timer>> sSharedTimerDictionary = new Dictionary<int, Dictionary<GameUnit, Timer>>();
	
	public int Damage = 0;
	public float ExistDuration = 0;
	public float DamageInterval = 0;
	
	private float startTime;

	private Dictionary<GameUnit, Timer> TimerDictionary;

	public void Start()
	{
		startTime = Time.time;

		if (Group == -1)
		{
			TimerDictionary = new Dictionary<GameUnit, Timer>();
		}
		else
		{
			if (!sSharedTimerDictionary.ContainsKey(Group))
			{
				sSharedTimerDictionary.Add(Group, new Dictionary<GameUnit, Timer>());
			}
			TimerDictionary = sSharedTimerDictionary[Group];
		}
	}

	public void Update()
	{
		// An ExistDuration of zero or less means the area never removes itself here.
		if (ExistDuration > 0 && Time.time - startTime >= ExistDuration)
		{
			Destroy(gameObject);
		}
	}

	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.layer == PhysicsLayer.PLAYER)												// Player 对应layer
		{
			Player player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
			
			// The timer is created on the first stay, so the first check happens in the same
			// physics step the player is first seen.
			if (!TimerDictionary.ContainsKey(player)) {
				Timer timer = new Timer(DamageInterval, true);
				TimerDictionary.Add(player, timer);
			}

			if (TimerDictionary[player].Ready())
			{
				bool forceBlock = player.GetSkills().GetSkill(SkillsType.FLY) > 0;
				TimerDictionary[player].Do();
			}
		}
	}
}
