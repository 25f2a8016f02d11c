using System;
using UnityEngine;

public class StateCombo : MonoBehaviour
{
    public UILabel m_Number;
    public UISprite m_ComboSprite;

    Player player;
    int prevCombo;
    float comboZoom;
    float effectTime;

    void Awake()
    {
        player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        m_Number.gameObject.SetActive(false);
        m_ComboSprite.gameObject.SetActive(false);
        prevCombo = 0;
        comboZoom = 1.8f;
        effectTime = 0.5f;
    }

    void Update()
    {
        if (player == null)
        {
            player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        }

        if (player != null)
        {
            int combo = player.GetCombo();
            if (combo > 1)
            {
                m_Number.gameObject.SetActive(true);
                m_ComboSprite.gameObject.SetActive(true);
                m_Number.text = String.Format("{0:D2}", combo);

                if (combo >= 2 && prevCombo != combo)
                {
                    GameObject obj0 = (GameObject)GameObject.Instantiate(m_Number.gameObject, m_Number.transform.position, m_Number.transform.rotation);
                    obj0.transform.parent = transform;
                    obj0.transform.localScale = Vector3.one;

                    TweenScale.Begin(obj0, effectTime, comboZoom * Vector3.one);
                    TweenAlpha.Begin(obj0, effectTime, 0f);

                    obj0.AddComponent<AutoDestroyScript>();
                    obj0.GetComponent<AutoDestroyScript>().life = effectTime;

                    GameObject obj1 = (GameObject)GameObject.Instantiate(m_ComboSprite.gameObject, m_ComboSprite.transform.position, m_ComboSprite.transform.rotation);
                    obj1.transform.parent = transform;
                    obj1.transform.localScale = Vector3.one;

                    TweenScale.Begin(obj1, effectTime, comboZoom * Vector3.one);
                    TweenAlpha.Begin(obj1, effectTime, 0f);

                    obj1.AddComponent<AutoDestroyScript>();
                    obj1.GetComponent<AutoDestroyScript>().life = effectTime;
                }

                prevCombo = combo;
            }
            else
            {
                prevCombo = 0;
                m_Number.gameObject.SetActive(false);
                m_ComboSprite.gameObject.SetActive(false);
            }
            
        }
    }
}
