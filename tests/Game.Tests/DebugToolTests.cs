/*
 * Tests the shader debug button and the debug overlay. Overlay builds a DebugUI root that holds
 * one UILabel per path in Labels under Camera/Anchor/Panel, reusing any path segment already made,
 * so sibling labels share their Global or Mission parent. The tests load the NormalTest scene by
 * clicking the start button, switch every model part to a bumped shader and raise its shininess,
 * and check that the overlay labels fill only while Global.ENABLE_DEBUG_UI is true.
 */
using UnityEngine;
using Xunit;

public class DebugToolTests
{
    static readonly string[] Labels = { "Global/Label - FPS", "Global/Label - Memory", "Global/Label - Protocol", "Global/Label - NetworkTime", "Global/Label - Damage",
        "Mission/Label - Difficulty", "Mission/Label - EnemyKilled", "Mission/Label - NextAction", "Mission/Label - Precision", "Mission/Label - RunDistance" };

    static DebugUI Overlay()
    {
        GameObject root = new GameObject("DebugUI");
        foreach (string label in Labels)
        {
            Transform t = root.transform;
            // Each path is walked one segment at a time, creating any child that is missing.
            foreach (string part in ("Camera/Anchor/Panel/" + label).Split('/'))
            {
                Transform next = t.Find(part);
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    next.parent = t;
                }
                t = next;
            }
            // The label goes on the last segment of the path, for example "Label - FPS".
            t.gameObject.AddComponent<UILabel>();
        }
        return root.AddComponent<DebugUI>();
    }

    [Fact]
    public void TheDebugButtonLoadsTheShaderTestSceneThroughTheStart()
    {
        StorePage.FreshSave();
        EngineLoop.SceneBuilder = SceneBuilder.Build;
        NormalDebugButton button = (NormalDebugButton)SceneBuilder.AddRoot("NormalDebugButton");
        button.functionType = NormalDebugButton.ENormalShaderFunctionType.START_LEVEL;

        Assert.True(SceneBuilder.Click("NormalDebugButton"));
        // A single frame is enough for the click to load NormalTest, which removes the button and
        // provides a NormalDebug.
        EngineLoop.Frame();

        Assert.Equal("NormalTest", Application.loadedLevelName);
        Assert.Null(SceneBuilder.Find("NormalDebugButton"));
        Assert.NotNull(SceneBuilder.Find("NormalDebug").GetComponent<NormalDebug>());
    }

    [Fact]
    public void TheShaderButtonsSwitchEveryPartOfTheModelAndRaiseItsShine()
    {
        StorePage.FreshSave();
        NormalDebug debug = new GameObject("NormalDebug").AddComponent<NormalDebug>();
        GameObject[] parts = { debug.head = new GameObject("head"), debug.body = new GameObject("body"), debug.foot = new GameObject("foot"), debug.hand = new GameObject("hand"), debug.jian = new GameObject("jian") };
        foreach (GameObject part in parts) part.AddComponent<SkinnedMeshRenderer>();
        // The body gets two materials, so the check below covers every material and not just the
        // first.
        debug.body.GetComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
        NormalDebugButton button = new GameObject("NormalDebugButton").AddComponent<NormalDebugButton>();
        button.normalShaderDebug = debug;

        // The button's default function type switches the shader on all five parts.
        Placeholders.Click(button.gameObject);
        foreach (GameObject part in parts) Assert.Equal("Mobile/Bumped Diffuse", part.GetComponent<SkinnedMeshRenderer>().material.shader.name);
        Assert.Equal("Mobile/Bumped Diffuse", debug.body.GetComponent<SkinnedMeshRenderer>().materials[1].shader.name);

        button.functionType = NormalDebugButton.ENormalShaderFunctionType.ADD_SHINING;
        Placeholders.Click(button.gameObject);
        // The shininess is compared to 0.01 at four decimal places.
        Assert.Equal(0.01f, debug.hand.GetComponent<SkinnedMeshRenderer>().material.GetFloat("_Shininess"), 4);
    }

    [Fact]
    public void TheDebugOverlayFillsItsLabelsOnlyWhenTheDebugUIIsOn()
    {
        StorePage.FreshSave();
        GameApp.GetInstance().CreateGameWorld();
        GameApp.GetInstance().GetGameWorld().DifficultyLevel = 3;
        DebugUI ui = Overlay();
        EngineLoop.Frames(10);
        ui.SetProtocol("GET /Sw2/Login");
        // The three labels are concatenated, so an empty result means all of them stayed empty
        // while the flag was off.
        Assert.Equal("", ui.m_FPS.text + ui.m_Difficulty.text + ui.m_Protocol.text);

        Global.ENABLE_DEBUG_UI = true;
        // The finally block turns the static flag off again, so later tests do not see the overlay
        // enabled.
        try
        {
            EngineLoop.Frames(10);
            ui.SetProtocol("GET /Sw2/Login");

            Assert.StartsWith("FPS: ", ui.m_FPS.text);
            Assert.Equal("Difficulty: 3", ui.m_Difficulty.text);
            Assert.Equal("GET /Sw2/Login", ui.m_Protocol.text);
            EngineLoop.Frames(330);
            // After 330 more frames, the protocol label has cleared itself.
            Assert.Equal("", ui.m_Protocol.text);
        }
        finally
        {
            Global.ENABLE_DEBUG_UI = false;
        }
    }
}
