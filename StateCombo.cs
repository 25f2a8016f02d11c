/*
 * Shows the local player's combo count once it exceeds one. Each time the count changes, it spawns
 * growing, fading copies of the number and the combo sprite over the originals. prevCombo
 * remembers the last shown value, so the effect plays once per change.
 */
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
        // The player may not exist yet here; Update keeps retrying the lookup until one is found.
        player = GameApp.GetInstance().GetGameWorld().GetLocalPlayer();
        m_Number.gameObject.SetActive(false);
        m_ComboSprite.gameObject.SetActive(false);
        prevCombo = 0;
        // Copies grow to 1.8 times their size and fade to zero alpha over 0.5 seconds, the same
        // time after which they are destroyed.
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
                // D2 pads to two digits, so 5 shows "05" while 123 stays "123".
                m_Number.text = String.Format("{0:D2}", combo);

                if (combo >= 2 && prevCombo != combo)
                {
                    GameObject numberCopy = (GameObject)GameObject.Instantiate(m_Number.gameObject, m_Number.transform.position, m_Number.transform.rotation);
                    // Copies are parented to this object with unit local scale, so the scale tween
                    // runs from one to 1.8.
                    numberCopy.transform.parent = transform;
                    numberCopy.transform.localScale = Vector3.one;

                    TweenScale.Begin(numberCopy, effectTime, comboZoom * Vector3.one);
                    TweenAlpha.Begin(numberCopy, effectTime, 0f);

                    numberCopy.AddComponent<AutoDestroyScript>();
                    numberCopy.GetComponent<AutoDestroyScript>().life = effectTime;

                    GameObject comboSpriteCopy = (GameObject)GameObject.Instantiate(m_ComboSprite.gameObject, m_ComboSprite.transform.position, m_ComboSprite.transform.rotation);
                    comboSpriteCopy.transform.parent = transform;
                    comboSpriteCopy.transform.localScale = Vector3.one;

                    TweenScale.Begin(comboSpriteCopy, effectTime, comboZoom * Vector3.one);
                    TweenAlpha.Begin(comboSpriteCopy, effectTime, 0f);

                    comboSpriteCopy.AddComponent<AutoDestroyScript>();
                    comboSpriteCopy.GetComponent<AutoDestroyScript>().life = effectTime;
                }

                prevCombo = combo;
            }
            else
            {
                // Resetting to 0 lets a new combo replay the effect even when it reaches the same
                // count as the previous one.
                prevCombo = 0;
                m_Number.gameObject.SetActive(false);
                m_ComboSprite.gameObject.SetActive(false);
            }
            
        }
    }
}
