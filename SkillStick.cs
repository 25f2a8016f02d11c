/*
 * Runs one boss skill button on a joystick control. SetSkill loads the icon and skill data, and a
 * press either starts a boss jump or casts the skill. SetTimer and SetTimerNull start and clear a
 * cooldown, which Update draws on innerFront while the button's collider is disabled.
 */
using UnityEngine;

public class SkillStick : MonoBehaviour
{
	public int ID;
	public bool isActiveBuff;
	public int skillId;
	public UISprite innerFront;

	Joystick mSelfJoystick;
	Player localPlayer;
	int bossSkillIndex;

	public float cd{ get; set; }

	public float startTime{ get; set; }

	public float mEffectTime {get;set;}

	void Awake ()
	{
		mSelfJoystick = GetComponent<Joystick> ();
	}


	/// <summary>
	/// Must run after Awake, because the icon is set through the Joystick cached there.
	/// </summary>
	public void SetSkill (int id, int index)
	{
		ID = id;
		mSelfJoystick.inner.GetComponent<UISprite> ().spriteName = GameApp.GetInstance ().GetUserState ().GetPvpSkillManager ().GetMutantSkillById (id).GetIconName ();
		isActiveBuff = MutantSkill.isActiveBuff (ID);
		skillId = MutantSkill.GetSkillId (ID);
		bossSkillIndex = index;
	}

	
	void OnPress (bool isPressed)
	{
		if (isPressed && ID > 0) {
		
			// ID 99 takes the jump path: the local player jumps only if it is a boss and CanJump
			// allows it, and in boss-versus-player mode the state is also sent as a network
			// request. Every other positive ID casts.
			if (ID == 99) {
				if (GameApp.GetInstance ().GetGameWorld ().GetLocalPlayer ().IsBoss) {
					if (GameApp.GetInstance().GetGameWorld().GetLocalPlayer().CanJump()) {
						GameApp.GetInstance ().GetGameWorld ().GetLocalPlayer ().SetState(Player.BOSS_JUMP_STATE);
						if( GameApp.GetInstance().GetGameMode().IsBossVSPlayer())
						{
							PlayerBossStateRequest request = new PlayerBossStateRequest(Player.BOSS_JUMP_STATE);
							GameApp.GetInstance().GetNetworkManager().SendRequest(request);
						}
						return;
					}
				}
			} else {
				OnCastBossSkill ();
			}
			
		}
	}

	void OnCastBossSkill(){

		if (isActiveBuff ) {
			GameApp.GetInstance ().GetGameWorld ().GetLocalPlayer ().TryCastBossActiveBuffer (ID);

		} else {
	
			GameApp.GetInstance ().GetGameWorld ().GetLocalPlayer ().OnCastBossSkill (skillId);
		}
	}

	public void SetTimer (byte bossIndex)
	{
		cd = MutantSkill.GetCdOfActiveBuff (ID);
		startTime = Time.time;
		innerFront.gameObject.SetActive (true);
		innerFront.spriteName = mSelfJoystick.inner.GetComponent<UISprite> ().spriteName;
		// The base icon drops to half alpha while innerFront, showing the same sprite, carries the
		// cooldown fill.
		mSelfJoystick.inner.GetComponent<UISprite> ().color = new Color (1, 1, 1, 0.5f);
	}


	public void SetTimerNull ()
	{
		cd = 0;
		innerFront.gameObject.SetActive (false);
		mSelfJoystick.inner.GetComponent<UISprite> ().color = new Color (1, 1, 1, 1);
	}

	void Update ()
	{
		// A cd of zero means no cooldown is running, so after SetTimerNull this method does
		// nothing.
		if (ID > 0 && cd!=0) {
	
			if (localPlayer == null) {
			
				localPlayer = GameApp.GetInstance ().GetGameWorld ().GetLocalPlayer ();
			}
			if (localPlayer != null) {
				

				
				// The cooldown has two phases: the fill drains over mEffectTime, then refills
				// inverted over the rest of cd. With cd 10 and mEffectTime 4, at 2 s the fill is
				// 1-2/4 = 0.5; at 7 s it is (7-4)/6 = 0.5 inverted; after 10 s the collider is
				// enabled again.
				if (Time.time - startTime > cd) {
				
					collider.enabled = true;
					
				} else {
				
					collider.enabled = false;
					if (Time.time - startTime < mEffectTime) {
						innerFront.invert = false;
						innerFront.fillAmount = 1 - (Time.time - startTime) / mEffectTime;
					} else {
						innerFront.invert = true;
						innerFront.fillAmount = (Time.time - startTime - mEffectTime) / (cd- mEffectTime);
					
					}
				}


			}
		}
	}
	
}
