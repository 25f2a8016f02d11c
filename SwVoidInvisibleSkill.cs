/*
 * A skill button. While the SwVoid reports cooldown done, a click, or holding the SwVoidSkill
 * input gated by a 0.2-second timer, fires the skill. Otherwise the collider is off and the sprite
 * fill shows progress read from the SwVoid's timers 1 and 0.
 */
using UnityEngine;

public class SwVoidInvisibleSkill : MonoBehaviour 
{
    public UISprite m_Button;
    public GameObject m_Background;

    private SwVoid m_SwVoid;
    private ESwVoidType m_Type;
    Timer checkTimer;
    
    void OnClick()
    {
        m_SwVoid.ActiveSkill();
    }

    void Start()
    {
        checkTimer = new Timer();
        checkTimer.SetTimer(0.2f, true);
    }
    
    void Update()
    {
        if (m_SwVoid.IsCoolDown())
        {
            collider.enabled = true;

            if(Input.GetButton("SwVoidSkill")&&checkTimer .Ready ())
			{
				checkTimer.Do();				
                 OnClick();
			}
        }
        else
        {
            collider.enabled = false;
            
            Timer PreTimer = m_SwVoid.GetTimer(1);
            if (!PreTimer.Ready())
            {
                m_Button.fillAmount = 1 - PreTimer.GetTimeSpan() / PreTimer.GetInterval();
            }
            else
            {
                Timer NexTimer = m_SwVoid.GetTimer(0);
                if (!NexTimer.Ready())
                {
                    // With intervals 2 and 10 and time spans 2 and 6, the fill is (6-2)/(10-2) =
                    // 0.5.
                    m_Button.fillAmount = (NexTimer.GetTimeSpan() - PreTimer.GetTimeSpan()) / (NexTimer.GetInterval() - PreTimer.GetInterval());
                }
            }
        }
    }

    public void SetSwVoid(SwVoid swVoid)
    {
        m_SwVoid = swVoid;
    }
}
