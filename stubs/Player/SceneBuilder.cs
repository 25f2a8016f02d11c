// Stands in for what Unity's player and the game's scenes do: the boot scene's objects, each loaded scene's root scripts (from Resources/Scene/<script>.prefab where a scene's objects refer to each other) with their serialized fields filled as a scene would leave them (blank placeholder objects, their scripts' fields filled two levels down, empty lists and strings), a level's MainScript started, its camera's screen flash, its floor under the characters' capsules, its boss spawn point and its hill's control points (one for King of the hill, three for Domination) ahead of the player's start, a main camera, NGUI taps (press, release, click), typing into inputs, sliding sliders, labels, sprites, and the quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class SceneBuilder
{
    public static readonly string[] BootScripts = { "PlayLogoAnimationScript", "AdsScript", "MithrilRewardsScript", "IAPRestoreScript" };

    public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
    {
        { "MainMenu", new[] { "MainMenuScript", "ProgramsRunAtStartScript" } },
        { "ShopAndCustomize2", new[] { "InterMissionScript" } },
        { "MultiMenu", new[] { "LobbyScript" } },
        { "Loading", new[] { "LoadLevelScript" } },
        { "NormalTest", new[] { "NormalDebug" } },
    };

    public static readonly string[] LevelScripts = { "MainScript", "InGameUIScript" };

    public static void Boot()
    {
        EngineLoop.SceneBuilder = Build;
        MakeCamera();
        foreach (string script in BootScripts) AddRoot(script);
    }

    public static void Build(string level)
    {
        MakeCamera();
        string[] scripts;
        if (!Scenes.TryGetValue(level, out scripts))
        {
            foreach (string script in LevelScripts) AddRoot(script);
            GameObject.Find("MainScript").AddComponent<LevelStart>();
            GameObject flash = new GameObject("ScreenFlash");
            flash.transform.parent = Camera.main.transform;
            flash.AddComponent<ScreenFlashScript>();
            GameObject floor = new GameObject("Floor");
            floor.layer = PhysicsLayer.FLOOR;
            floor.transform.position = new Vector3(0f, -1f, 0f);
            floor.AddComponent<BoxCollider>().size = new Vector3(1000f, 0f, 1000f);
            GameObject bossSpawnPoint = new GameObject(TagName.BOSS_SPAWN_POINT);
            bossSpawnPoint.tag = TagName.BOSS_SPAWN_POINT;
            bossSpawnPoint.transform.position = new Vector3(0f, 0f, 20f);
            MakeHill();
            return;
        }
        foreach (string script in scripts) AddRoot(script);
    }

    public static void MakeHill()
    {
        GameObject hill = new GameObject("__KingOfTheHill");
        AddPoint(hill, "", 0, new Vector3(0f, 0f, 10f));
        for (int i = 1; i <= 3; i++) AddPoint(hill, i.ToString(), (byte)(i - 1), new Vector3(12f * (i - 2), 0f, 10f));
    }

    static void AddPoint(GameObject hill, string number, byte id, Vector3 position)
    {
        GameObject cube = new GameObject("Cube" + number);
        cube.transform.parent = hill.transform;
        cube.transform.position = position;
        PointScript point = cube.AddComponent<PointScript>();
        point.Id = id;
        point.enabled = false;
        GameObject marker = new GameObject("Point" + number);
        marker.transform.parent = hill.transform;
        marker.transform.position = position;
        marker.AddComponent<MeshRenderer>().enabled = false;
    }

    static void MakeCamera()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
    }

    public static Type FindScript(string name)
    {
        Type t = typeof(UILabel).Assembly.GetType(name);
        return t != null && typeof(MonoBehaviour).IsAssignableFrom(t) ? t : null;
    }

    public static Component AddRoot(string script)
    {
        Type t = FindScript(script);
        if (t == null)
        {
            Debug.LogError("Scene script " + script + " is not in the build");
            return null;
        }
        GameObject root = BlankObject(script);
        // The root stays inactive while its fields are filled, so its Awake and OnEnable see them
        // set, as after Unity loads a scene; here they hold blank placeholders rather than the
        // scene's own objects.
        root.SetActive(false);
        Component c = root.GetComponent(t) ?? root.AddComponent(t);
        Fill(c, 2);
        root.SetActive(true);
        return c;
    }

    /// <summary>
    /// Every null field that is public or marked SerializeField, on the script and its base classes
    /// up to MonoBehaviour, gets a placeholder from Blank. A Unity scene would leave any reference
    /// it never assigned null. Readonly fields and fields already set are left alone.
    /// </summary>
    static void Fill(Component c, int depth)
    {
        for (Type bt = c.GetType(); bt != typeof(MonoBehaviour); bt = bt.BaseType)
            foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && f.GetValue(c) == null)
                {
                    object blank = Blank(f.Name, f.FieldType, depth);
                    if (blank != null) f.SetValue(c, blank);
                }
    }

    static object Blank(string name, Type t, int depth)
    {
        if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
        if (t == typeof(string)) return "";
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
        if (!typeof(UnityEngine.Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(t);
        if (t == typeof(GameObject)) return BlankObject(name);
        if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
        {
            GameObject g = BlankObject(name);
            Component c = g.GetComponent(t);
            if (c != null) return c;
            g.SetActive(false);
            c = g.AddComponent(t);
            // A component that a field points to gets its own fields filled with one level less
            // depth, so AddRoot's depth 2 reaches two levels down and deeper references stay null.
            if (depth > 0 && c is MonoBehaviour) Fill(c, depth - 1);
            g.SetActive(true);
            return c;
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(t) && !t.IsAbstract && typeof(Component) != t)
        {
            try
            {
                UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t, true);
                o.name = name;
                return o;
            }
            catch (MissingMethodException)
            {
                return null;
            }
        }
        return null;
    }

    public static void Quit()
    {
        List<GameObject> all = EngineLoop.SceneObjects();
        foreach (GameObject g in all) g.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
        foreach (GameObject g in all) if (g != null && g.transform.parent == null) UnityEngine.Object.DestroyImmediate(g);
    }

    static GameObject BlankObject(string name)
    {
        GameObject g = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Scene/" + name, typeof(GameObject)));
        g.name = name;
        return g;
    }

    public static GameObject Find(string name, int n = 1)
    {
        return EngineLoop.SceneObjects().Where(g => g.name == name && g.activeInHierarchy).Skip(n - 1).FirstOrDefault();
    }

    public static bool Click(string name, int n = 1)
    {
        GameObject go = Find(name, n);
        if (go == null) return false;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        return true;
    }

    public static bool TypeText(string name, string text)
    {
        GameObject go = Find(name);
        UIInput input = go != null ? go.GetComponent<UIInput>() : null;
        if (input == null) return false;
        input.value = text;
        return true;
    }

    public static bool Slide(string name, float value)
    {
        GameObject go = Find(name);
        UISlider slider = go != null ? go.GetComponent<UISlider>() : null;
        if (slider == null) return false;
        slider.value = value;
        return true;
    }

    public static List<string> Labels()
    {
        return EngineLoop.SceneObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<UILabel>()).Where(l => l.enabled && !string.IsNullOrEmpty(l.text))
            .Select(l => l.name + ": " + l.text).ToList();
    }

    public static List<string> Sprites()
    {
        return EngineLoop.SceneObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<UISprite>()).Where(s => s.enabled && !string.IsNullOrEmpty(s.spriteName))
            .Select(s => s.name + ": " + s.spriteName).ToList();
    }
}
