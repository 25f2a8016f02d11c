/*
 * Swaps character materials between a plain shader and its outline variant, each looked up by name
 * with Shader.Find. SwitchShader toggles the four parts of a player or robot avatar and gives them
 * a blue outline. SwitchEnemyShader toggles one mesh of an enemy and gives it a red outline.
 * EnableOutline and CloseOutline apply these swaps to the player, every enemy and each robot
 * through one shared instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShaderManager
{

    private static ShaderManager instance = null;

    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call.
    /// </summary>
    public static ShaderManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ShaderManager();
        }
        return instance;
    }

    public void SwitchShader(GameObject Avatar)
    {

        List<Material> list = new List<Material>();

        // FindChild returns null for a missing part, so an avatar without any one of these four
        // children throws here before any material is changed.
        list.Add(Avatar.transform.FindChild("body").renderer.material);
        list.Add(Avatar.transform.FindChild("head").renderer.material);
        list.Add(Avatar.transform.FindChild("hand").renderer.material);
        list.Add(Avatar.transform.FindChild("foot").renderer.material);



        // Each part toggles by its own current shader: plain becomes outlined, outlined becomes
        // plain, and any other shader is left alone.
        foreach (Material m in list)
        {
            if (m.shader.name == "StarWarfare/SNDM_new")
            {
                m.shader = Shader.Find("StarWarfare/SNDM_new_outline");
                // Colour and width are set each time the outline shader is entered, with a width
                // of 0.04.
                m.SetColor("_OutlineColor", Color.blue);
                m.SetFloat("_Outline", 0.04f);
            }
            else if (m.shader.name == "StarWarfare/SNDM_new_outline")
            {
                m.shader = Shader.Find("StarWarfare/SNDM_new");
            }
        }
    }

    public void SwitchEnemyShader(GameObject Avatar)
    {

        Material m = Avatar.transform.Find("objpolySurface57").renderer.material;

        if (m.shader.name == "StarWarfare/Enemy/Bumped_Specular")
        {
            m.shader = Shader.Find("StarWarfare/Enemy/Bumped_Specular_Outline");
            m.SetColor("_OutlineColor", Color.red);
            m.SetFloat("_Outline", 0.04f);
        }
        else if (m.shader.name == "StarWarfare/Enemy/Bumped_Specular_Outline")
        {
            m.shader = Shader.Find("StarWarfare/Enemy/Bumped_Specular");
        }
    }


    public void EnableOutline(GameObject player, Hashtable enemyList, List<Robot> robotList)
    {

        foreach (Enemy en in enemyList.Values)
        {

            Debug.Log(en.GetObject().name);
            Debug.Log(en.GetObject().transform.Find("objpolySurface57") == null);

            Material m;

            // If an enemy's object has no such mesh child, Find returns null and the next access
            // throws; the empty catch then skips that enemy so the rest are still processed.
            try
            {
                m = en.GetObject().transform.Find("objpolySurface57").renderer.material;

                Debug.Log(m.shader.name);

                // Only plain enemies are switched, so a second call leaves enemies that are
                // already outlined as they are instead of toggling them back.
                if (m.shader.name == "StarWarfare/Enemy/Bumped_Specular")
                {
                    Debug.Log("change");

                    m.shader = Shader.Find("StarWarfare/Enemy/Bumped_Specular_Outline");
                    Debug.Log(m.shader.name);
                    m.SetColor("_OutlineColor", Color.red);
                    m.SetFloat("_Outline", 0.04f);
                }

            }
            catch (System.Exception)
            {

            }
        }

        // The body's shader alone decides whether SwitchShader runs; that call then toggles all
        // four parts, and the check keeps an already outlined avatar from being switched back to
        // plain.
        Material material = player.transform.FindChild("body").renderer.material;
        if (material.shader.name == "StarWarfare/SNDM_new")
        {
            GetInstance().SwitchShader(player);
        }



        foreach (Robot r in robotList)
        {
            material = r.GetObject().transform.FindChild("body").renderer.material;
            if (material.shader.name == "StarWarfare/SNDM_new")
            {
                GetInstance().SwitchShader(r.GetObject());
            }
        }

    }

    public void CloseOutline(GameObject player, Hashtable enemyList, List<Robot> robotList)
    {

        foreach (Enemy en in enemyList.Values)
        {
            Material m;
            try
            {
                m = en.GetObject().transform.Find("objpolySurface57").renderer.material;

                // Only outlined enemies go back to plain, and enemies without the mesh are again
                // skipped by the catch.
                if (m.shader.name == "StarWarfare/Enemy/Bumped_Specular_Outline")
                {
                    m.shader = Shader.Find("StarWarfare/Enemy/Bumped_Specular");
                }
            }
            catch (System.Exception)
            {

            }

        }


        // This is the same body check as in EnableOutline but on the outline shader, so only
        // outlined avatars are toggled back to plain.
        Material material = player.transform.FindChild("body").renderer.material;
        if (material.shader.name == "StarWarfare/SNDM_new_outline")
        {
            GetInstance().SwitchShader(player);
        }

        foreach (Robot r in robotList)
        {
            material = r.GetObject().transform.FindChild("body").renderer.material;
            if (material.shader.name == "StarWarfare/SNDM_new_outline")
            {
                GetInstance().SwitchShader(r.GetObject());
            }
        }

    }



}
