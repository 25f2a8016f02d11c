/*
 * Decodes a server message that spawns a skill effect, such as a bomb, missile, mine, impact wave
 * or hook, and creates it in the battle scene. ReadData unpacks the type, a position sent in
 * tenths of a unit, the owner and the extras that depend on the type. ProcessLogic runs only
 * during battle. It moves the position onto the floor below, picks a prefab or pooled object by
 * type, and then gives the owning player and any extra data to the spawned object's component.
 */
using System;
using UnityEngine;

public class SpawnObjectResponse : Response
{
	/// <summary>
	/// Raw ESpawnObjectType value; it decides which optional fields follow in the message.
	/// </summary>
	private Byte type;
	private int OwnerId;
	private Int16 skillId;
	private Vector3 position;
	private float eX;
	private float eY;
	private int targetId;
	
	public SpawnObjectResponse() : base () 
	{
	}
	
	public override void ReadData(byte[] data)
	{
		BytesBuffer buffer = new BytesBuffer(data);
		type = buffer.ReadByte();
		// Coordinates travel as shorts in tenths, so a raw 125 becomes 12.5.
		position.x = buffer.ReadShort() / 10f;
		position.y = buffer.ReadShort() / 10f;
		position.z = buffer.ReadShort() / 10f;
		OwnerId = buffer.ReadInt();
		// Flash and slow bombs carry a skill ID, impact waves and hooks carry two angles instead,
		// and hooks also carry a target ID, so this read order must match the sender's layout.
		if(type == (byte)ESpawnObjectType.FLASH || type == (byte)ESpawnObjectType.SLOW_BOMB)
		{	
			skillId = buffer.ReadShort();
		}
		else if(type == (byte)ESpawnObjectType.IMPACT_WAVE || type == (byte)ESpawnObjectType.HOOK)
		{
			// eX and eY become the X and Y Euler angles of the spawned wave or hook, in tenths
			// like the position.
			eX = buffer.ReadShort() / 10f;
			eY = buffer.ReadShort() / 10f;
		}
		if(type == (byte)ESpawnObjectType.HOOK)
		{
			targetId = buffer.ReadInt();
		}
	}
	
	public override void ProcessLogic()
	{
		GameWorld world = GameApp.GetInstance().GetGameWorld();
        if (world == null)
        {
            return;
        }
		// Effects that arrive outside battle are dropped.
		if(world.State != GameState.Playing) {
			return;
		}

		// validate position
		float fposy = Global.FLOORHEIGHT;
		// Casts from one unit above the sent point straight down for up to 10 units against the
		// floor layer; on a miss, Y falls back to the global floor height.
		Ray ray = new Ray(position + new Vector3( 0, 1f, 0 ), Vector3.down );
        RaycastHit hitinfo;
        if ( Physics.Raycast( ray, out hitinfo, 10.0f, 1 << PhysicsLayer.FLOOR ) ) {
            fposy = hitinfo.point.y;
        }
		// The server's Y is always replaced, so every effect starts on the floor before the
		// per-type offsets below.
		position.y = fposy;
		
		ESpawnObjectType st = (ESpawnObjectType)type;
        
		//spawn the object
		Player owner = GameApp.GetInstance().GetGameWorld().GetPlayerByUserID(OwnerId);
		GameObject spawnedObject = null;
		if(st == ESpawnObjectType.NORMAL_BOMB)
		{
			UnityEngine.Object prefab = Resources.Load(EffectName.SKILL_REVENGE_BOMB);
            // Bomb-style effects, waves and hooks are raised one unit above the floor, while
            // missiles and nuclear effects spawn at floor height.
            position += new Vector3( 0, 1f, 0 );
            spawnedObject = UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity)  as GameObject;
		}
		else if(st == ESpawnObjectType.FLASH)
		{
			UnityEngine.Object prefab = Resources.Load(EffectName.SKILL_REVENGE_FALSH);
            position += new Vector3( 0, 1f, 0 );
            spawnedObject = UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity) as GameObject;
		}
		else if(st == ESpawnObjectType.MISSLE)
		{
			UnityEngine.Object prefab = Resources.Load(EffectName.SKILL_MISSLE);
			spawnedObject = UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity)  as GameObject;
		}
		else if (st == ESpawnObjectType.NUCLEAR)
		{
			UnityEngine.Object prefab = Resources.Load(EffectName.SKILL_NUCLEAR);
			spawnedObject = UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity) as GameObject;
		}
		else if (st == ESpawnObjectType.SLOW_AREA)
		{
			UnityEngine.Object prefab = Resources.Load(EffectName.SKILL_SLOW_MISSLE);
			spawnedObject = UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity) as GameObject;
			spawnedObject.GetComponent<GeneratedBomb>().SetSkill(skillId);
		}
		else if (st == ESpawnObjectType.SLOW_BOMB)
		{
			UnityEngine.Object prefab = Resources.Load(EffectName.SKILL_REVENGE_SLOW_BOMB);
            position += new Vector3( 0, 1f, 0 );
            spawnedObject = UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity) as GameObject;
			spawnedObject.GetComponent<GeneratedBomb>().SetSkill(skillId);
		}
		else if(st == ESpawnObjectType.TRIPPLE_MISSLE)
		{
			UnityEngine.Object prefab = Resources.Load(EffectName.SKILLL_TRIPLE_MISSLE);
			spawnedObject = UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity) as GameObject;
		}
		else if(st == ESpawnObjectType.MINE)
		{
            // Mines come from the shared effect pool instead of Instantiate and sit 0.2 units
            // above the floor.
            position += Vector3.up * 0.2f;
			spawnedObject = EffectPool.GetInstance().GetEffectPool(EffectPoolType.MINE).CreateObject(position, Vector3.zero, Quaternion.identity);
		}
		else if(st == ESpawnObjectType.IMPACT_WAVE)
		{
			UnityEngine.Object prefab = Resources.Load(EffectName.IMPACT_WAVE);
            position += new Vector3( 0, 1f, 0 );
            spawnedObject = UnityEngine.Object.Instantiate(prefab, position, Quaternion.Euler(eX, eY, 0)) as GameObject;
		}
		else if(st == ESpawnObjectType.HOOK)
		{
			UnityEngine.Object prefab = Resources.Load(EffectName.HOOK);
            position += new Vector3( 0, 1f, 0 );
            spawnedObject = UnityEngine.Object.Instantiate(prefab, position, Quaternion.Euler(eX, eY, 0)) as GameObject;
		}
		else
		{
            Debug.Log("Invalid Revenge Bomb Type!");
		}
		
		// Stays null for an unknown type. Otherwise the owner goes on the component that matches
		// the type, and every remaining type is expected to carry GeneratedBomb.
		if(spawnedObject != null)
		{
			if(st == ESpawnObjectType.IMPACT_WAVE)
			{
				ImpactWave iw = spawnedObject.GetComponent<ImpactWave>();
				iw.owner = owner;
			}
			else if(st == ESpawnObjectType.MINE)
			{
				Mine oM = spawnedObject.GetComponent<Mine>();
				oM.owner = owner;
                // Init runs only after owner is assigned.
                oM.Init();
			}
			else if(st == ESpawnObjectType.HOOK)
			{
				HookScript hook = spawnedObject.GetComponent<HookScript>();
				hook.owner = owner;
				// The hook starts at the raised spawn position and targets the unit with the sent
				// ID.
				hook.SetBeginPos(position);
				hook.SetTargetUnit(targetId);
			}
			else
			{
				GeneratedBomb oB = spawnedObject.GetComponent<GeneratedBomb>();
				oB.owner = owner;
			}
		}
	}
}
