/*
 * Gives a guardian an invisibility skill that fades the player's avatar materials. init reads the
 * cooldown, duration and fade time and collects one material per avatar part. TurnInvisible, after
 * an optional network request, enters INVISIBLE_STATE. StartInvisible switches the materials to an
 * alpha shader and restarts the timers; DoInvisible fades down to alphaRate, holds until
 * invisibleTimer is ready, then fades back to 1 and returns to floating. EndInvisible restores the
 * opaque shader. Local instances stop at alpha 0.2 and others at 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 間諜型的虛空守護者類別
/// </summary>
public class SwVoidSpy : SwVoid
{
    public static SwVoidState INVISIBLE_STATE = new SwVoidInvisibleState();

    private List<Material> matList;

    private float lastActiveSkillTime;

    private bool beginningState;
    private Timer skillTimer;
    private Timer invisibleTimer;
    private byte invisibleType; //0表示不攻擊無法看見,1表示攻擊不顯形(現在不會用到)
    float changeSpeed;
    int changeTime;

    /// <summary>
    /// The lowest alpha reached: 0.2 on the local instance, 0 elsewhere.
    /// </summary>
    private float alphaRate;
    //算出當前透明的值
    private float alphaValue = 1;

    public override void init(GameObject gObject, Player player)
    {
        base.init(gObject, player);
        mType = ESwVoidType.SPY;

        InitSwVoidSpyParameter();

        InitPlayerMaterial();
    }

    /// <summary>
    /// For each name in SUB_AVATAR, takes the child's own renderer material, or else the first
    /// renderer found in its children. Using .material gives this renderer its own material
    /// instance, so alpha changes do not touch shared materials.
    /// </summary>
    private void InitPlayerMaterial()
    {
        matList = new List<Material>();
        foreach (string type in UIConstant.SUB_AVATAR)
        {
            if (mPlayerTransform.FindChild(type).renderer != null)
            {
                matList.Add(mPlayerTransform.FindChild(type).renderer.material);
            }
            else
            {
                Renderer tempRenderer = mPlayerTransform.FindChild(type).GetComponentInChildren<Renderer>();
                if (tempRenderer != null)
                {
                    matList.Add(tempRenderer.material);
                }
            }
        }
    }

    public override void DoIdleFloating(float deltaTime)
    {
        base.DoIdleFloating(deltaTime);
    }

    public void TurnInvisible()
    {
        if (isLocal == true && GameApp.GetInstance().GetGameMode().IsMultiPlayer() == true)
        {
            SwVoidStateRequest request = new SwVoidStateRequest(ESwVoidStateID.SPY_INVISIBLE, 0, 0, Vector3.zero);
            GameApp.GetInstance().GetNetworkManager().SendRequest(request);
        }

        SetState(SwVoidSpy.INVISIBLE_STATE);
    }

    public void StartInvisible()
    {
        lastActiveSkillTime = Time.time;

        alphaValue = 1;
        beginningState = true;

        skillTimer.Do();
        // invisibleTimer is restarted again once the fade-out finishes, so the hold duration
        // counts from full fade.
        invisibleTimer.Do();

        foreach (Material mat in matList)
        {
            mat.shader = Shader.Find("StarWarfare/SNDM_new_Alpha");
        }
    }

    public void DoInvisible()
    {
        if (beginningState == true)
        {
            // A fade time of 0 jumps straight to alphaRate with no gradual fade.
            if (changeSpeed == 0)
            {
                beginningState = false;
                invisibleTimer.Do();
                ChangeAlpha(alphaRate);

            }
            else
            {
                #region 緩慢的程式淡出
                // With changeTime 2, changeSpeed is 0.5 per second, so going from 1 to 0.2 takes
                // 1.6 seconds.
                alphaValue -= Time.deltaTime * changeSpeed;
                if (alphaValue > alphaRate)
                {
                    ChangeAlpha(alphaValue);
                }
                else
                {
                    beginningState = false;
                    invisibleTimer.Do();
                    ChangeAlpha(alphaRate);
                }
                #endregion
            }
        }
        else
        {
            if (invisibleTimer.Ready() == true)//時間到
            {
                #region 緩慢的淡入
                // The fade back in runs at 1 per second; from 0.2 it takes 0.8 seconds.
                alphaValue += Time.deltaTime * 1f;
                if (alphaValue < 1)
                {
                    ChangeAlpha(alphaValue);
                }
                else
                {
                    ChangeAlpha(1);
                    SetState(SwVoid.FLOATING_STATE);
                }
                #endregion
            }
        }

    }

    public void EndInvisible()
    {
        foreach (Material mat in matList)
        {
            // Only materials that expose _Alpha are reset and switched back to the opaque shader.
            if (mat.HasProperty("_Alpha"))
            {
                mat.SetFloat("_Alpha", 1);
                mat.shader = Shader.Find("StarWarfare/SNDM_new");
            }
        }
    }

    public Timer GetTimer()
    {
        return skillTimer;
    }

    public Timer GetInvisibleTimer()
    {
        return invisibleTimer;
    }

    public override void InitSkillButton(StateSkill stateSkill)
    {
        stateSkill.gameObject.SetActive(true);
        stateSkill.SetSwVoid(this);
        stateSkill.SetSkillType(StateSkill.EStateSkillType.SW_VOID);
        stateSkill.SetCoolDownTime(GetTimer(0).GetInterval());
        stateSkill.SetEffectTime(GetTimer(1).GetInterval());
    }

    public override void Destroy()
    {
        EndInvisible();
        base.Destroy();
    }

    public override void ActiveSkill()
    {
        base.ActiveSkill();
        TurnInvisible();
    }

    public override bool IsCoolDown()
    {
        // Unlike the scout, only the skill timer is checked here, not the base cooldown.
        return skillTimer.Ready();
    }

    public override Timer GetTimer(int id)
    {
        if (id == 0)
        {
            return skillTimer;
        }
        else
        {
            return invisibleTimer;
        }
    }

    protected void InitSwVoidSpyParameter()
    {
        skillTimer = new Timer();
        skillTimer.SetTimer(SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.CD), true);

        invisibleTimer = new Timer();
        invisibleTimer.SetTimer(SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE2), false);

        invisibleType = (byte)SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE3);

        changeTime = SwVoidDataManager.GetSwVoidParameterInt(mType, mLevel, SwVoidDataManager.ESwVoidActiveSkillColumn.VALUE1);

        if (changeTime == 0)
        {
            changeSpeed = 0;
        }
        else
        {
            // Fade speed is the reciprocal of changeTime, in alpha units per second.
            changeSpeed = 1f / changeTime * 1;
        }

        if (isLocal == true)//alpha
        {
            alphaRate = 0.2f;
        }
        else
        {
            alphaRate = 0.0f;
        }
    }

    /// <summary>
    /// Writes the same alpha to every collected material that has an _Alpha property and logs the
    /// rest.
    /// </summary>
    protected void ChangeAlpha(float alpha)
    {
        foreach (Material mat in matList)
        {
            if (mat.HasProperty("_Alpha"))
            {
                mat.SetFloat("_Alpha", alpha);
            }
            else
            {
                Debug.Log(mat + " has no alpha");
            }
        }
    }
}
