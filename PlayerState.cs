/*
 * Base for player states, adding NextState, a per-frame step given the player and the frame time.
 */
/*
 * Per-frame player states: each NextState(player, deltaTime) override picks the player's
 * animations, sounds and camera zoom, and may move the player to another state through SetState.
 * VehicleIdleState and VehicleAttackState form a loop. Idle switches to attack and starts the
 * vehicle's looping sound when fire is pressed. Attack returns to idle and ends that sound when
 * fire is released, but a non-looping shoot clip must finish first. The local player drives the
 * camera and the vehicle from its own input, while remote players take their direction and cannon
 * turn from interpolation data. Every path assumes player.mVehicle is set while the player is in a
 * vehicle state, because several lines dereference it without a check.
 */
using UnityEngine;

//States of Player
public abstract class PlayerState : GameUnitState
{
    public PlayerState()
    {

    }

	public abstract void NextState(Player player, float deltaTime);
}


public class PlayerWaitVSRebirthState : PlayerState
{
    public PlayerWaitVSRebirthState()
    {

    }

    /// <summary>
    /// Does nothing, so the player stays in this state until other code calls SetState.
    /// </summary>
    public override void NextState(Player player, float deltaTime)
    {

    }
}

public class RunState : PlayerState
{
    public RunState()
    {
    }

    /// <summary>
    /// Empty, so running is handled outside this state and the state never changes on its own.
    /// </summary>
    public override void NextState(Player player, float deltaTime)
    {
    }
}

public class SwitchToBossState : PlayerState
{
    public SwitchToBossState()
    {

    }

    /// <summary>
    /// Polls DoSwitchToBoss every frame. Only when it returns true, and only for the local player,
    /// does this show the loading screen and load the boss level. Remote players do nothing here.
    /// </summary>
    public override void NextState(Player player, float deltaTime)
    {
        if (player.DoSwitchToBoss())
        {
            if (player.IsLocal())
            {
                Debug.Log("levelName = " + GlobalData.GetInstance().BossLevelName);
                // The loading screen is started before LoadLevel, so it is already showing while
                // the level loads.
                LoadingUIScript.mInstance.StartLoading(LocalizationManager.GetInstance().GetString("LOC_MESSEGE_32"), LoadingUIScript.mInstance.GetRandomTip());
                GameWorld.LoadLevel(GlobalData.GetInstance().BossLevelName, ELevelType.GAME);

            }
        }


    }

}

public class VehicleAttackState : PlayerState
{
    public VehicleAttackState()
    {

    }


    /// <summary>
    /// Sets the playback speed of the five ATV mini shoot clips for carrier riders: 1 normally,
    /// 0.25 for ATV_LASER, so a 1-second clip takes 4 seconds. Cannon gunners and players without a
    /// vehicle keep their current speeds.
    /// </summary>
    public override void Start(GameUnit gameUnit)
    {
        Player player = gameUnit as Player;
        if ( player != null )
        {
            if (player.mVehicleState == EPlayerVehicleState.CARRIER)
            {
                if (player.mVehicle != null)
                {
                    float atkSpeed = 1f;
                    if (player.mVehicle.VehicleType == EVehicleType.ATV_LASER)
                    {
                        atkSpeed = 0.25f;
                    }

                    // Each named clip must exist on the player's Animation component, because the
                    // indexer returns null for an unknown name.
                    player.GetObject().animation["ATV_mini_shoot_back"].speed =atkSpeed;
                    player.GetObject().animation["ATV_mini_shoot_forward"].speed = atkSpeed;
                    player.GetObject().animation["ATV_mini_shoot_idle"].speed = atkSpeed;
                    player.GetObject().animation["ATV_mini_shoot_left"].speed = atkSpeed;
                    player.GetObject().animation["ATV_mini_shoot_right"].speed = atkSpeed;
                }
            }
        }
    }

    /// <summary>
    /// Runs each frame while the rider is firing. It stops the hand weapon animation, lets the
    /// local player zoom the camera and drive a carrier, fires and plays shoot clips on frames
    /// where CoolDown allows, and otherwise plays movement or idle clips. When fire is released, it
    /// returns to VEHICLE_IDLE_STATE.
    /// </summary>
    public override void NextState(Player player, float deltaTime)
    {
        InputController inputController = player.inputController;

        // The rider is using the vehicle's weapon, so the hand weapon's animation is stopped every
        // frame.
        player.GetWeapon().StopGunAnim();
        if (player.IsLocal())
        {
            // Zoom depends on role and vehicle type: the LONG_SWORD_CANNON gunner uses
            // ZoomToLongSwordSub and other cannons use ZoomToCannonAttack; the LONG_SWORD carrier
            // uses ZoomToLongSwordMain and other carriers use ZoomToVehicle.
            if (player.mVehicleState == EPlayerVehicleState.CANNON)
            {
              if ( player.mVehicle!=null && player.mVehicle.VehicleType == EVehicleType.LONG_SWORD_CANNON)
              {
                GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToLongSwordSub(deltaTime);
              }
              else
              {
                GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToCannonAttack(deltaTime);
              }
            }
            else if (player.mVehicleState == EPlayerVehicleState.CARRIER)
            {
                if (  player.mVehicle!=null && player.mVehicle.VehicleType == EVehicleType.LONG_SWORD)
                {
                  GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToLongSwordMain(deltaTime);
                }
                else
                {
			      GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToVehicle(deltaTime);

                }
                // Only the local carrier moves the vehicle from input here; remote vehicles are
                // not moved by this state.
                player.mVehicle.Move(inputController.inputInfo.moveDirection);
            }
        }

		// Loop-shooting vehicles repeat their shoot clip. Others use ClampForever, so the clip
		// holds its last frame, and the fire-release check at the end waits on it.
		WrapMode wrapMode = WrapMode.Loop;
		if (!player.mVehicle.IsTypeOfLoopShooting()) 
		{
			wrapMode = WrapMode.ClampForever;	
		}
        // Shots and shoot animations happen only on frames where CoolDown returns true.
        if (player.mVehicle.CoolDown())
        {
            // Attack runs only on the owning client; remote copies of the player only create the
            // trajectory.
            if (player.IsLocal())
                player.mVehicle.Attack();
            else
                player.mVehicle.CreateTrajectory();

            if (player.mVehicleState == EPlayerVehicleState.CARRIER)
            {

                // The player clip is the vehicle prefix, VEHICLE_SHOOT and a direction joined by
                // underscores; the vehicle clip is the same name without the prefix, so rider and
                // vehicle play matching poses. The local player takes the direction from input and
                // a remote player from interpolation.
                if (inputController.inputInfo.IsMoving())
                {
                    if (player.IsLocal())
                    {
                        player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.GetDirectionString(inputController.inputInfo.dir), wrapMode, 0.5f);
                        player.mVehicle.PlayAnimation(AnimationString.VEHICLE_SHOOT + "_" + AnimationString.GetDirectionString(inputController.inputInfo.dir), wrapMode, 0.5f);
                    }
                    else
                    {
                        player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.GetDirectionString(((RemotePlayer)player).GetInterpolation().moveDirection), wrapMode, 0.5f);
                        player.mVehicle.PlayAnimation(AnimationString.VEHICLE_SHOOT + "_" + AnimationString.GetDirectionString(((RemotePlayer)player).GetInterpolation().moveDirection), wrapMode, 0.5f);

                    }

                    // The move and idle loops are swapped so that only the sound matching the
                    // current motion keeps playing.
                    AudioManager.GetInstance().StopSound(player.mVehicle.GetIdleSoundName(), player.GetObject());
                    AudioManager.GetInstance().PlaySoundSingleLoop(player.mVehicle.GetMoveSoundName(), player.GetObject(), player.GetTransform());

                }
                else
                {

                    player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.Idle, wrapMode, 0.5f);
                    player.mVehicle.PlayAnimation(AnimationString.VEHICLE_SHOOT + "_" + AnimationString.Idle, wrapMode, 0.5f);

                    AudioManager.GetInstance().StopSound(player.mVehicle.GetMoveSoundName(), player.GetObject());
                    AudioManager.GetInstance().PlaySoundSingleLoop(player.mVehicle.GetIdleSoundName(), player.GetObject(), player.GetTransform());
                }
          }
            else if (player.mVehicleState == EPlayerVehicleState.CANNON)
            {
                // Cannons other than LONG_SWORD_CANNON pick the rider's shoot clip by the sign of
                // cannonTurn: 0 plays idle, a positive value plays right and a negative value
                // plays left. The vehicle always plays shoot idle.
                if (player.mVehicle != null && player.mVehicle.VehicleType != EVehicleType.LONG_SWORD_CANNON )
                {
                    float cannonTurn = 0;
                if (player.IsLocal())
                {
                    cannonTurn = GameApp.GetInstance().GetGameWorld().GetCamera().cannonTurn;
                }
                else
                {
                    cannonTurn = ((RemotePlayer)player).GetInterpolation().cannonTurn;
                }
                if (cannonTurn == 0)
                {

                    player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.Idle, wrapMode, 0.5f);
                    player.mVehicle.PlayAnimation(AnimationString.VEHICLE_SHOOT + "_" + AnimationString.Idle, wrapMode, 0.5f);
                }
                else if (cannonTurn > 0)
                {
                    player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.DIRECTION_RIGHT, wrapMode, 0.5f);
                    player.mVehicle.PlayAnimation(AnimationString.VEHICLE_SHOOT + "_" + AnimationString.Idle, wrapMode, 0.5f);
                }
                else
                {
                    player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.DIRECTION_LEFT, wrapMode, 0.5f);
                    player.mVehicle.PlayAnimation(AnimationString.VEHICLE_SHOOT + "_" + AnimationString.Idle, wrapMode, 0.5f);
                }
                }
                else
                {
                    if ( player.mVehicle!=null)
                    {
                        // 这里是为了下炮的动画
                        string direction = "idle";
                        // This cast is valid only because this branch is reached only when
                        // VehicleType is LONG_SWORD_CANNON. The gunner's lower-body clip follows
                        // the main rider's movement and stays "idle" when there is no main rider
                        // or the main rider is not moving.
                        if ( ((VehicleLongSwordCannon)player.mVehicle).GetMainRider() != null )
                        {
                            Player main = ((VehicleLongSwordCannon)player.mVehicle).GetMainRider();
                            if ( main.inputController.inputInfo.IsMoving() )
                            {
                                if (main.IsLocal())
                                {
                            		direction = AnimationString.GetDirectionString(main.inputController.inputInfo.dir);
                                }
                                else
                                {
                           			direction = AnimationString.GetDirectionString( ((RemotePlayer)main).GetInterpolation().moveDirection);
                                }
                            }
                        }
                        
                    player.mVehicle.PlayAnimation(AnimationString.VEHICLE_SHOOT + "_" + AnimationString.Idle, wrapMode, 0.5f);
                    player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + direction, wrapMode, 0.5f);

                        AnimationState leftState =player.GetObject().animation[ player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.DIRECTION_LEFT];
                        AnimationState rightState =player.GetObject().animation[player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.DIRECTION_RIGHT];
                        
                        Quaternion turretRotation = player.mVehicle.GetRotationTransform().localRotation;
                        Vector3 eulerAngles = turretRotation.eulerAngles;
                        
                        // Maps the turret's local yaw around 180 degrees to a signed lean. For
                        // example, y = 215 gives 0.5, y = 250 gives 1 and y = 110 gives -1.
                        // eulerAngles.y lies in [0, 360), so y = 0 gives about -2.57.
                        float rotation = (eulerAngles.y - 180f) / 70f;
                        
                        // The two lean clips get opposite weights. With rotation 0.5, right gets
                        // 0.5 and left gets -0.5, and only the right clip is then played.
                        leftState.weight = -rotation;
                        rightState.weight = rotation;
                        
                        // Layer 10 places the lean clips above lower-layer clips such as the
                        // direction clip, so the lean blends over them.
                        leftState.layer = 10;
                        rightState.layer = 10;
                        
                        // A rotation of exactly 0 plays neither lean clip.
                        if (rotation < 0)
                        {
                            player.PlayAnimation(leftState.name, wrapMode, 0.5f);
                        }
                        else if (rotation > 0)
                        {
                            player.PlayAnimation(rightState.name, wrapMode, 0.5f);
                        }
                    
                    }
                }
            }
        }
        else
        {
            // On frames with no shot, non-looping shooters that are carriers go back to looping
            // move or idle clips chosen from inputController. Loop-shooting vehicles keep their
            // current clip.
            if (!player.mVehicle.IsTypeOfLoopShooting())
            {

                if (inputController.inputInfo.IsMoving())
                {

                    if (player.mVehicleState == EPlayerVehicleState.CARRIER)
                    {
                    player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.GetDirectionString(inputController.inputInfo.dir), WrapMode.Loop, 0.5f);
                    player.mVehicle.PlayAnimation(AnimationString.GetDirectionString(inputController.inputInfo.dir), WrapMode.Loop, 0.5f);
                }
                }
                else
                {

                    if (player.mVehicleState == EPlayerVehicleState.CARRIER)
                    {
                    player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.Idle, WrapMode.Loop, 0.5f);
                    player.mVehicle.PlayAnimation(AnimationString.Idle, WrapMode.Loop, 0.5f);
                    }

                }
            }
            // 剑炮 
            if (player.mVehicle != null && player.mVehicle.VehicleType == EVehicleType.LONG_SWORD_CANNON)
            {
                // 这里是为了下炮的动画
                string direction = "idle";
                // The LONG_SWORD_CANNON gunner keeps updating its lower-body direction and lean
                // between shots, using the same rules as the shooting branch.
                if (((VehicleLongSwordCannon)player.mVehicle).GetMainRider() != null)
                {
                    Player main = ((VehicleLongSwordCannon)player.mVehicle).GetMainRider();
                    if (main.inputController.inputInfo.IsMoving())
                    {
                        if (main.IsLocal())
                        {
                            direction = AnimationString.GetDirectionString(main.inputController.inputInfo.dir);
                        }
                        else
                        {
                            direction = AnimationString.GetDirectionString(((RemotePlayer)main).GetInterpolation().moveDirection);
                        }
                    }
                }

                player.mVehicle.PlayAnimation(AnimationString.VEHICLE_SHOOT + "_" + AnimationString.Idle, wrapMode, 0.5f);
                player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + direction, wrapMode, 0.5f);

                
                AnimationState leftState =player.GetObject().animation[ player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.DIRECTION_LEFT];
                AnimationState rightState =player.GetObject().animation[player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.DIRECTION_RIGHT];
                
                // Same yaw-to-lean mapping as in the shooting branch: (y - 180) / 70.
                float rotation = (player.mVehicle.GetRotationTransform().localRotation.eulerAngles.y - 180) / 70f;
                
                leftState.weight = -rotation;
                rightState.weight = rotation;
                
                leftState.layer = 10;
                rightState.layer = 10;
                
                if (rotation < 0)
                {
                    player.PlayAnimation(leftState.name, wrapMode, 0.5f);
                }
                else if (rotation > 0)
                {
                    player.PlayAnimation(rightState.name, wrapMode, 0.5f);
                }
            }
        }

        // When fire is released, a non-looping shooter stays in this state while its shoot idle
        // clip, or its shoot clip for the current direction, is still playing and
        // AnimationPlayed(..., 1.0f) is false. Loop shooters leave at once.
        if (inputController.inputInfo.fire == false)
        {
		    if (player.mVehicle.IsTypeOfLoopShooting()==false)
			{
				if (player.IsPlayingAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.Idle)
			        && !player.AnimationPlayed(player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.Idle, 1.0f))
				{
					return; 
				}
				// The direction clip is checked only while input reports movement, and the name is
				// built from the local input direction.
				if (inputController.inputInfo.IsMoving() && player.IsPlayingAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.GetDirectionString(inputController.inputInfo.dir))
			       && !player.AnimationPlayed(player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.GetDirectionString(inputController.inputInfo.dir) , 1.0f))
				{
					return; 
				}
			}
			// EndLoopingSound here pairs with the StartLoopingSound called when the idle state
			// enters attack.
			player.SetState(Player.VEHICLE_IDLE_STATE);
            player.mVehicle.EndLoopingSound();
        }
    }

}

public class VehicleIdleState : PlayerState
{
    public VehicleIdleState()
    {

    }

    /// <summary>
    /// Runs each frame while the rider is not firing. It uses the same camera zoom choice and local
    /// carrier movement as the attack state, then plays looping movement, idle or lean clips. When
    /// fire is pressed, it switches to VEHICLE_ATTACK_STATE.
    /// </summary>
    public override void NextState(Player player, float deltaTime )
    {

        player.GetWeapon().StopGunAnim();
        InputController inputController = player.inputController;

        // Clears the vehicle's gun effect every idle frame, so no muzzle effect persists after
        // firing stops.
        player.mVehicle.StopGunEffect();
        bool hasFly = player.GetSkills().GetSkill(SkillsType.FLY) > 0f ? true : false;

        if (player.IsLocal())
        {
            if (player.mVehicleState == EPlayerVehicleState.CARRIER)
            {
                if ( player.mVehicle!=null &&  player.mVehicle.VehicleType == EVehicleType.LONG_SWORD)
                {
                    GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToLongSwordMain(deltaTime);
                }
                else
                {
				    GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToVehicle(deltaTime);
                }
                player.mVehicle.Move(inputController.inputInfo.moveDirection);
            }
            else if (player.mVehicleState == EPlayerVehicleState.CANNON)
            {
                if (player.mVehicle != null && player.mVehicle.VehicleType == EVehicleType.LONG_SWORD_CANNON)
                {
                    GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToLongSwordSub(deltaTime);
                }
                else
                {
                    GameApp.GetInstance().GetGameWorld().GetCamera().ZoomToCannonAttack(deltaTime);
                }
            }
        }

        // The carrier plays a looping clip in the input direction (interpolated for remote
        // players) or idle, and switches between the move and idle sound loops to match.
        if (player.mVehicleState == EPlayerVehicleState.CARRIER)
        {
            if (inputController.inputInfo.IsMoving())
            {
                if (player.IsLocal())
                {
                    player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.GetDirectionString(inputController.inputInfo.dir), WrapMode.Loop, 0.5f);
                    player.mVehicle.PlayAnimation(AnimationString.GetDirectionString(inputController.inputInfo.dir), WrapMode.Loop, 0.5f);
                }
                else
                {
                    player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.GetDirectionString(((RemotePlayer)player).GetInterpolation().moveDirection), WrapMode.Loop, 0.5f);
                    player.mVehicle.PlayAnimation(AnimationString.GetDirectionString(((RemotePlayer)player).GetInterpolation().moveDirection), WrapMode.Loop, 0.5f);

                }
                AudioManager.GetInstance().StopSound(player.mVehicle.GetIdleSoundName(), player.GetObject());
                AudioManager.GetInstance().PlaySoundSingleLoop(player.mVehicle.GetMoveSoundName(), player.GetObject(), player.GetTransform());
            }
            else
            {
                player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.Idle, WrapMode.Loop, 0.5f);
                player.mVehicle.PlayAnimation(AnimationString.Idle, WrapMode.Loop, 0.5f);
                AudioManager.GetInstance().StopSound(player.mVehicle.GetMoveSoundName(), player.GetObject());
                AudioManager.GetInstance().PlaySoundSingleLoop(player.mVehicle.GetIdleSoundName(), player.GetObject(), player.GetTransform());
            }
        }
        else if (player.mVehicleState == EPlayerVehicleState.CANNON)
        {
            // Non-sword cannons choose idle, right or left rider clips by the sign of cannonTurn,
            // as in the attack state, but with non-shoot clip names.
            if (player.mVehicle != null && player.mVehicle.VehicleType != EVehicleType.LONG_SWORD_CANNON )
            {
            float cannonTurn = 0;
            if (player.IsLocal())
            {
                cannonTurn = GameApp.GetInstance().GetGameWorld().GetCamera().cannonTurn;
            }
            else
            {
                cannonTurn = ((RemotePlayer)player).GetInterpolation().cannonTurn;
            }
            if (cannonTurn == 0)
            {

                player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.Idle, WrapMode.Loop, 0.5f);
                player.mVehicle.PlayAnimation(AnimationString.Idle, WrapMode.Loop, 0.5f);
            }
            else if (cannonTurn > 0)
            {
                player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.DIRECTION_RIGHT, WrapMode.Loop, 0.5f);
                player.mVehicle.PlayAnimation(AnimationString.Idle, WrapMode.Loop, 0.5f);
            }
            else
            {
                player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + AnimationString.DIRECTION_LEFT, WrapMode.Loop, 0.5f);
                player.mVehicle.PlayAnimation(AnimationString.Idle, WrapMode.Loop, 0.5f);
            }
            }
            else 
            {
                if ( player.mVehicle!=null)
                {
                    // 这里是为了下炮的动画
                    string direction = "idle";
                    // The cast relies on the earlier check that this is a LONG_SWORD_CANNON. The
                    // lower-body direction follows the main rider, defaulting to "idle".
                    if (((VehicleLongSwordCannon)player.mVehicle).GetMainRider() != null)
                    {
                        Player main = ((VehicleLongSwordCannon)player.mVehicle).GetMainRider();
                        if (main.inputController.inputInfo.IsMoving())
                        {
                            if (main.IsLocal())
                            {
                                direction = AnimationString.GetDirectionString(main.inputController.inputInfo.dir);
                            }
                            else
                            {
                                direction = AnimationString.GetDirectionString(((RemotePlayer)main).GetInterpolation().moveDirection);
                            }
                        }
                    }

                    player.mVehicle.PlayAnimation(AnimationString.Idle, WrapMode.Loop, 0.5f);
                    player.PlayAnimation(player.mVehicle.GetNamePrefex() + "_" + direction, WrapMode.Loop, 0.5f);


                    AnimationState leftState = player.GetObject().animation[player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.DIRECTION_LEFT];
                    AnimationState rightState = player.GetObject().animation[player.mVehicle.GetNamePrefex() + "_" + AnimationString.VEHICLE_SHOOT + "_" + AnimationString.DIRECTION_RIGHT];

                    // Same lean mapping as the attack state: (y - 180) / 70, so 180 degrees gives
                    // 0 and neither lean clip is played.
                    float rotation = (player.mVehicle.GetRotationTransform().localRotation.eulerAngles.y - 180) / 70f;

                    leftState.weight = -rotation;
                    rightState.weight = rotation;

                    leftState.layer = 10;
                    rightState.layer = 10;

                    if (rotation < 0)
                    {
                        player.PlayAnimation(leftState.name, WrapMode.Loop, 0.5f);
                    }
                    else if (rotation > 0)
                    {
                        player.PlayAnimation(rightState.name, WrapMode.Loop, 0.5f);
                    }
                }
            }
        }

        // Pressing fire starts the vehicle's looping sound, which the attack state ends when fire
        // is released.
        if ( inputController.inputInfo.fire == true)
        {
            player.SetState(Player.VEHICLE_ATTACK_STATE);
            player.mVehicle.StartLoopingSound();
        }

    }

}

public class WinState : PlayerState
{
    public WinState()
    {
    }

    /// <summary>
    /// Polls DoWin every frame. Once it returns true, the local player clears mission messages if
    /// the HUD exists, sets the GameOverUIWin state and starts the win music.
    /// </summary>
    public override void NextState(Player player, float deltaTime)
    {
        if (player.DoWin())
        {
            if (player.IsLocal())
            {
                if (null != MissionDetailsHUD.m_Instance)
                {
                    MissionDetailsHUD.m_Instance.ClearMessage();
                }
                GameApp.GetInstance().GetGameWorld().SetGameState(GameState.GameOverUIWin);
                // If this runs on later frames, this check keeps the win track from restarting.
                if (!AudioManager.GetInstance().IsPlayingMusic(AudioName.BGM_WIN))
                {
                    AudioManager.GetInstance().PlayMusic(AudioName.BGM_WIN);
                }
            }
        }
    }
}
