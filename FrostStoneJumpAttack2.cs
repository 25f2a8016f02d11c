/*
 * Moves the boss in a ballistic jump aimed to reach the target's starting position after
 * JUMP_ATTACK_TIME. On landing it deals one hit and, with ice armour, throws a ring of snowballs.
 * Start computes the launch velocity and gravity, Update integrates them each frame and watches
 * for ground, and IsFinish reports done once landing is detected. End restores the shadow and
 * stops the jump sound.
 */
using UnityEngine;

public class FrostStoneJumpAttack2 : EnemyState
{
	public class MyData:GameUnitStateData
	{
		public int InnerState;
		public Vector3 Speed;
        public Vector3 Position;
        public float Gravity;
        public Timer CheckTimer = new Timer();
	}
	public FrostStoneJumpAttack2()
	{
	}
	public override void Start(Enemy enemy)
	{
		if(!enemy.StateData.ContainsKey(this))
		{
			enemy.StateData.Add(this,new MyData());
		}
		MyData data = enemy.StateData[this] as MyData;
		data.InnerState = 0;
        // The ground ray is held off until this 0.1-second timer is ready, so it cannot end the
        // jump at take-off.
        data.CheckTimer.SetTimer(0.1f,false);

        FrostStone e = enemy as FrostStone;
        e.PlayAnimation(AnimationString.BOSS_DASH02, WrapMode.Loop);
        Vector3 speed = enemy.GetTargetPosition() - enemy.GetPosition();
        speed.y = 0;
		data.Speed = speed/FrostStoneParameter.JUMP_ATTACK_TIME;
        data.Speed.y =  FrostStoneParameter.JUMP_ATTACK_HEIGHT / FrostStoneParameter.JUMP_ATTACK_TIME;
        // A vertical speed of H/T with gravity -2(H/T)/T returns the boss to its start height
        // after T. With T = 1 and H = 4, it rises at 4 with gravity -8, peaks 1 unit up at 0.5 s
        // and is back at 1 s.
        data.Gravity =  -data.Speed.y * 2 / FrostStoneParameter.JUMP_ATTACK_TIME;
        data.Position = enemy.GetTargetPosition();
		enemy.SetCanTurn(false);
        e.SetShadow(false);

        e.PlaySoundLoop(AudioName.FROSTSTONE_JUMP_ATTACK);//MUST BEFORE ResetAttack!


        e.ResetAttack(e.mSkill.JumpAttackSkill);
	}

	public override void Update(Enemy enemy,float deltaTime)
	{
		MyData data = enemy.StateData[this] as MyData;
        FrostStone e = enemy as FrostStone;

        if (data.InnerState == 0)
        {
            
    		Vector3 oldSpeed = data.Speed;
            data.Speed += new Vector3(0,Time.deltaTime*data.Gravity,0);
            // Averaging the old and new velocity makes each step exact under constant gravity.
            Vector3 detlaPosition = (oldSpeed+data.Speed)/2;
			enemy.MoveDelta(detlaPosition*Time.deltaTime);

            bool isFinished = false;
            if (data.CheckTimer.Ready2())
            {
                Ray ray = new Ray(enemy.GetPosition()+new Vector3(0, 0.5f, 0), Vector3.down);
                int mask = (1 << PhysicsLayer.WALL_AGAINST_PALYER);
                // The ray starts 0.5 above the boss and is 0.7 long, so it finds that layer within
                // 0.2 below the boss's position.
                if (Physics.Raycast(ray, 0.7f, mask))
                {
                    isFinished = true;
                }
            }
			// Landing counts either when the boss is grounded within 0.5 above the target's
			// starting height or when the delayed ray finds the layer.
			if( (enemy.GetPosition().y < data.Position.y+0.5f && enemy.GetCharacterController().isGrounded) || isFinished)
			{
				data.InnerState = 1;
                enemy.CheckHit2(((FrostStone)enemy).mSkill.JumpAttackSkill);
                if (e.HasIceArmor)
                {
                    CreateBall(enemy);
                }
			}
        }

    }

    private void CreateBall(GameUnit gameUnit)
     {
        Vector3 direction = new Vector3(UnityEngine.Random.value,0,UnityEngine.Random.value);
        direction = direction.normalized;
        for (int i = 0; i < FrostStoneParameter.JUMP_ATTACK_BALL_NUM; i++)
        {
			Vector3 startPos = gameUnit.GetPosition();
			Vector3 velocity = Quaternion.Euler(0,i*360f/FrostStoneParameter.JUMP_ATTACK_BALL_NUM,0)*direction*
                UnityEngine.Random.Range(FrostStoneParameter.JUMP_ATTACK_BALL_RADIUS.x,
                FrostStoneParameter.JUMP_ATTACK_BALL_RADIUS.y);
            velocity.y = 0;
			// Each ball's flight time is its random horizontal range divided by the fixed
			// horizontal speed. A range of 6 at speed 3 takes 2 s, and a height of 4 gives an
			// upward speed of 2 and gravity of -2, so under those values the ball is back at
			// launch height after 2 s.
			float duration = velocity.magnitude/FrostStoneParameter.SMALL_SNOW_BALL_HORIZONTAL_SPEED;
			Vector3 direction2 = velocity.normalized*FrostStoneParameter.SMALL_SNOW_BALL_HORIZONTAL_SPEED;

			direction2.y +=  FrostStoneParameter.SMALL_SNOW_BALL_HEIGHT/duration;
			float gravity =  2*direction2.y/duration;

			GameObject attack = Pool.sAllocate("SW2_Effect/B3_Snowball01_ball");
			attack.transform.position = startPos;
			ParaHitCheckScript script = attack.GetComponent<ParaHitCheckScript>();
			// Pooled objects may already carry the script, so one is added only when it is
			// missing.
			if(script == null)
			{
				script = attack.AddComponent<ParaHitCheckScript>();
			}
			script.Speed = direction2;
			script.Gravity = -gravity;
			script.SetDamageInfo(FrostStoneParameter.GetInstance(),(int)FrostStoneParameter.EDamageType.SMALL_SNOW_BALL);
			script.Vfx = "SW2_Effect/B3_Snowball01_hit";
            script.VfxDuration = 2f;
            script.Attacker = gameUnit;
			script.Reset();


		}
	}

    public override void End(Enemy enemy)
    {
        FrostStone e = enemy as FrostStone;
        e.SetShadow(true);
        e.StopSound(AudioName.FROSTSTONE_JUMP_ATTACK);
    }

    public override bool IsFinish(GameUnit gameUnit)
    {
        MyData data = gameUnit.StateData[this] as MyData;
        return data.InnerState == 1;
    }

 
}
