/*
 * Sets up a level's graphics when the component starts. Unless low quality is chosen, it reads a
 * per-level XML list of meshes and adds shadow or parallax receivers to them; otherwise it
 * destroys the shadow camera. It then either copies bloom, glow and colour-correction settings
 * from a stage camera prefab onto the main camera, or switches those effects off. Textures are
 * cached by path for the component's lifetime. A static instance, set in Start and cleared in
 * OnDestroy, lets IsBossLevel query the active level.
 */
using System.Collections.Generic;
using System.IO;

using System;
using System.Xml;
using System.Globalization;
using UnityEngine;

internal class EventHandler
{

}

public class GraphicsConfig : MonoBehaviour
{
    public GameObject shadowCamera;
    public GameObject mainCamera;

    public GraphicsParameter[] m_MeshList;
    public LevelName levelName;

    /// <summary>
    /// Cache of loaded textures keyed by normalized resource path. A failed load is stored as null,
    /// so later requests for the same path return null without retrying.
    /// </summary>
    private Dictionary<string, Texture> textureFiles = new Dictionary<string, Texture>();
    /// <summary>
    /// Set in Start and cleared in OnDestroy, so static queries see the current level only while
    /// this component is alive and started.
    /// </summary>
    private static GraphicsConfig sInstance = null;

    /// <summary>
    /// Returns false before Start has run or after the component is destroyed, whatever the level
    /// is.
    /// </summary>
    public static bool IsBossLevel()
    {
        if (sInstance != null)
        {
            return (sInstance.levelName == LevelName.Campaign01_boss ||
            sInstance.levelName == LevelName.Campaign02_boss ||
            sInstance.levelName == LevelName.Campaign03_boss ||
            sInstance.levelName == LevelName.Campaign04_boss ||
            sInstance.levelName == LevelName.Campaign05_boss);
        }
        return false;
    }

    void Start()
    {
        sInstance = this;

        // On low quality no mesh list is read, so m_MeshList keeps whatever value the inspector
        // gave it.
        if (GameApp.GetInstance().GetUserState().IsLowQuality() == false)
        {
            shadowCamera.SetActive(true);

            GraphicsParameter[] gp = GetImprovedMesh(levelName);
            // Replaces any inspector-assigned list; becomes null if the level file is missing or
            // fails to parse.
            m_MeshList = gp;
            if (m_MeshList != null)
            {
                foreach (GraphicsParameter meshParam in m_MeshList)
                {
                    // Entries whose mesh name matched no scene object have a null meshObj and are
                    // skipped here.
                    if (meshParam.meshObj != null)
                    {
                        // Each branch reuses an existing receiver component and adds one only if
                        // none exists, so running this again does not stack components.
                        if (meshParam.improveType == EImproveType.Apply_Shadow_Only)
                        {
                            ShadowReceiver sr = meshParam.meshObj.GetComponent<ShadowReceiver>();
                            if (sr == null)
                            {
                                sr = meshParam.meshObj.AddComponent<ShadowReceiver>();
                            }
                            sr.ChangeTexture();
                        }
                        else if (meshParam.improveType == EImproveType.Apply_Shadow_POM)
                        {
                            POMShadowReceiver pom = meshParam.meshObj.GetComponent<POMShadowReceiver>();
                            if (pom == null)
                            {
                                pom = meshParam.meshObj.AddComponent<POMShadowReceiver>();
                            }
                            // The maps and light direction are assigned before ChangeTexture is
                            // called. A map is null when its file name is empty or the load fails.
                            pom.normalMap = LoadTexture(meshParam.normalMapFile);
                            pom.heightMap = LoadTexture(meshParam.heightMapFile);
                            pom.lightDir = meshParam.lightDir;
                            pom.ChangeTexture();
                        }
                        else if (meshParam.improveType == EImproveType.Apply_Shadow_POM_Material)
                        {
                            POMShadowReceiver pom = meshParam.meshObj.GetComponent<POMShadowReceiver>();
                            if (pom == null)
                            {
                                pom = meshParam.meshObj.AddComponent<POMShadowReceiver>();
                            }
                            pom.lightDir = meshParam.lightDir;
                            // This variant loads no textures: it passes the normal-map file name
                            // to ChangeMaterial, and heightMapFile is not used.
                            pom.ChangeMaterial(meshParam.normalMapFile);
                        }
                        else
                        {
                            Debug.LogWarning("Not supported right now!");
                        }
                    }
                }
            }
        }
        else
        {
            Destroy(shadowCamera);
        }
		
		
		if(GameApp.GetInstance().GetUserState().UsingImageEffects())
		{
			if (mainCamera != null)
			{
				GameObject cameraPrefab = null;
				if(GameApp.GetInstance().GetGameMode().IsVSMode())
				{
					int index = GameApp.GetInstance().GetUserState().GetSelectedStageIndexGeneral();
					// Worked example: in VS mode, index 99 becomes 3 and loads
					// "Graphics/Camera_3"; any other index is used unchanged.
					if(index == 99)
						index = 3;
					Debug.Log("GetSelectedStageIndexGeneral = "+index);
					cameraPrefab = Resources.Load("Graphics/Camera_" + index) as GameObject;
				}
				else 
				{
					// Outside VS mode the index is shifted by one, so stage index 0 loads
					// "Graphics/Camera_1".
					int index = GameApp.GetInstance().GetUserState().GetSelectedStageIndexGeneral() + 1;
					cameraPrefab = Resources.Load("Graphics/Camera_" + index) as GameObject;
				}
				
				// If the prefab for that index does not exist, the main camera's effects are left
				// as they are.
				if (cameraPrefab != null)
				{
					ApplyImageEffects(cameraPrefab);
					cameraPrefab = null;
				}
			}
		}
		else
		{
			// When image effects are off, existing components are only disabled, not removed.
			FastBloom fb = mainCamera.GetComponent<FastBloom>();
			if(fb != null)
				fb.enabled = false;
			GlowEffect ge = mainCamera.GetComponent<GlowEffect>();
			if(ge != null)
				ge.enabled = false;
			ColorCorrectionCurves cc = mainCamera.GetComponent<ColorCorrectionCurves>();
			if(cc != null)
				cc.enabled = false;
		}
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        sInstance = null;
    }

    /// <summary>
    /// Returns null without caching for a null or empty name. Otherwise it returns the cached
    /// texture or loads it from Resources and caches the result.
    /// </summary>
    Texture LoadTexture(string name)
    {
        if (name == null || name.Length == 0)
        {
            Debug.LogWarning("POM texture missing!");
            return null;
        }

        // Backslashes become forward slashes, so "Tex\a" and "Tex/a" share one cache entry and one
        // Resources path.
        name = name.Replace("\\", "/");

        if (textureFiles.ContainsKey(name))
        {
            return textureFiles[name];
        }

        Texture tex = Resources.Load(name) as Texture;
        if (tex == null)
        {
            Debug.LogWarning("Failed to load POM texture : " + name);
        }
        textureFiles.Add(name, tex);


        return tex;
    }

    /// <summary>
    /// For each of bloom, glow and colour correction, it copies the template's fields when the
    /// prefab has that component and the user setting allows it; otherwise it disables the main
    /// camera's component. The copy branch never changes enabled, so a component that was already
    /// disabled stays disabled, while a newly added one starts enabled.
    /// </summary>
    void ApplyImageEffects(GameObject cameraObj)
    {
        FastBloom fb_template = cameraObj.GetComponent<FastBloom>();
        if (fb_template != null && GameApp.GetInstance().GetUserState().UsingBloom())
        {
            FastBloom fb = mainCamera.GetComponent<FastBloom>();
            if (fb == null)
            {
                fb = mainCamera.AddComponent<FastBloom>();
            }
            fb.intensity = fb_template.intensity;
            fb.threshhold = fb_template.threshhold;
            fb.resolution = fb_template.resolution;
            fb.blurIterations = fb_template.blurIterations;
            fb.blurSize = fb_template.blurSize;
            fb.blurType = fb_template.blurType;
            fb.fastBloomShader = fb_template.fastBloomShader;
        }
        else
        {
            FastBloom fb = mainCamera.GetComponent<FastBloom>();
            if (fb != null)
            {
                fb.enabled = false;
            }
        }

        GlowEffect g_template = cameraObj.GetComponent<GlowEffect>();
        // Glow is gated by the bloom setting, not by a separate glow setting.
        if (g_template != null && GameApp.GetInstance().GetUserState().UsingBloom())
        {
            GlowEffect g = mainCamera.GetComponent<GlowEffect>();
            if (g == null)
            {
                g = mainCamera.AddComponent<GlowEffect>();
            }
            g.glowIntensity = g_template.glowIntensity;
            g.blurIterations = g_template.blurIterations;
            g.blurSpread = g_template.blurSpread;
            g.glowTint = g_template.glowTint;
            g.compositeShader = g_template.compositeShader;
            g.downsampleShader = g_template.downsampleShader;
            g.blurShader = g_template.blurShader;
        }
        else
        {
            GlowEffect g = mainCamera.GetComponent<GlowEffect>();
            if (g != null)
            {
                g.enabled = false;
            }
        }

        ColorCorrectionCurves cc_template = cameraObj.GetComponent<ColorCorrectionCurves>();
        if (cc_template != null && GameApp.GetInstance().GetUserState().UsingColorCorrection())
        {
            ColorCorrectionCurves cc = mainCamera.GetComponent<ColorCorrectionCurves>();
            if (cc == null)
            {
                cc = mainCamera.AddComponent<ColorCorrectionCurves>();
            }

            cc.saturation = cc_template.saturation;
            cc.mode = cc_template.mode;
            cc.redChannel = cc_template.redChannel;
            cc.blueChannel = cc_template.blueChannel;
            cc.greenChannel = cc_template.greenChannel;
            cc.selectiveCc = cc_template.selectiveCc;
            cc.zCurve = cc_template.zCurve;
            cc.depthRedChannel = cc_template.depthRedChannel;
            cc.depthBlueChannel = cc_template.depthBlueChannel;
            cc.depthGreenChannel = cc_template.depthGreenChannel;
            cc.simpleColorCorrectionCurvesShader = cc_template.simpleColorCorrectionCurvesShader;
            cc.colorCorrectionCurvesShader = cc_template.colorCorrectionCurvesShader;
            cc.colorCorrectionSelectiveShader = cc_template.colorCorrectionSelectiveShader;
        }
        else
        {
            ColorCorrectionCurves cc = mainCamera.GetComponent<ColorCorrectionCurves>();
            if (cc != null)
            {
                cc.enabled = false;
            }
        }
    }

    /// <summary>
    /// Builds a file-system path under Application.dataPath. This is separate from the
    /// Resources.Load paths used elsewhere in this class.
    /// </summary>
    public static string GetConfigFolder()
    {
        string grapPath = Application.dataPath + "/Resources/Graphics/";
        return grapPath;
    }

    /// <summary>
    /// Parses "Graphics/&lt;levelName&gt;" from Resources as XML and returns one entry per
    /// &lt;mesh&gt; element. The mesh objects are looked up by name with GameObject.Find, so the
    /// scene must already be loaded. Returns null if the file is missing or if any exception
    /// occurs; one bad entry discards the whole list.
    /// </summary>
    public static GraphicsParameter[] GetImprovedMesh(LevelName levelName)
    {
        try
        {
            List<GraphicsParameter> result = new List<GraphicsParameter>();

            TextAsset resFile = Resources.Load("Graphics/" + levelName.ToString(), typeof(TextAsset)) as TextAsset;
            if (null == resFile)
            {
                Debug.LogError("Graphics/" + levelName.ToString() + " does not exist!");
                return null;
            }

            XmlReader parser = XmlReader.Create(new MemoryStream(resFile.bytes));

            while (parser.Read())
            {
                if (parser.IsStartElement())
                {
                    if ("mesh" == parser.Name)
                    {
                        string improveType = parser["improveType"];
                        string meshName = parser["meshObj"];
                        string normalMapFile = parser["normalMapFile"];
                        string heightMapFile = parser["heightMapFile"];
                        string lightDir = parser["lightDir"];

                        GraphicsParameter gp = new GraphicsParameter();
                        // A missing or unrecognized improveType makes Enum.Parse throw, and the
                        // catch below then returns null for the whole level.
                        gp.improveType = (EImproveType)Enum.Parse(typeof(EImproveType), improveType);
                        gp.heightMapFile = heightMapFile;
                        gp.normalMapFile = normalMapFile;
                        // lightDir must have four colon-separated numbers: "0.5:1:0:0" gives
                        // Vector4(0.5, 1, 0, 0). Fewer parts or a missing attribute throws, and
                        // the method then returns null.
                        string[] xyzw = lightDir.Split(':');
                        gp.lightDir = new Vector4(float.Parse(xyzw[0], CultureInfo.InvariantCulture), float.Parse(xyzw[1], CultureInfo.InvariantCulture), float.Parse(xyzw[2], CultureInfo.InvariantCulture), float.Parse(xyzw[3], CultureInfo.InvariantCulture));
                        GameObject go = GameObject.Find(meshName);
                        if (null != go)
                        {
                            MeshRenderer mr = go.GetComponent<MeshRenderer>();
                            if (mr != null)
                            {
                                // Shadow casting and receiving are turned off on every listed mesh
                                // while parsing, before Start attaches any receiver.
                                mr.castShadows = false;
                                mr.receiveShadows = false;
                            }
                        }
                        else
                        {
                            Debug.LogError("Could not find mesh : " + meshName);
                        }
                        // The entry is added even when the object was not found; Start skips it
                        // because meshObj is null.
                        gp.meshObj = go;
                        result.Add(gp);
                    }
                    else if ("root" == parser.Name)
                    {
                        //do nothing
                    }
                }
            }

            // The reader is closed only on this success path.
            parser.Close();

            return result.ToArray();
        }
        catch (Exception e)
        {
            Debug.Log("Failed to load GraphicsConfig: " + e);
        }

        return null;
    }
}
