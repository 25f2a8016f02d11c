/*
 * Shared helpers for the UI tests. They make a fresh save with new GameApp and SocialManager
 * singletons, load prefabs, build scripts with their public references filled, capture console
 * output, and read or click the message box.
 */
using System.IO;
using System.Reflection;
using UnityEngine;

static class StorePage
{
    public static UserState FreshSave()
    {
        EngineLoop.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "store-" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        EngineLoop.Settings["persistentDataPath"] = dir;
        // Clearing the private static instance fields makes the next GetInstance calls build new
        // objects that use the new folder.
        typeof(GameApp).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(SocialManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UserState user = GameApp.GetInstance().GetUserState();
        user.Init();
        return user;
    }

    public static T Load<T>(string prefab) where T : Component
    {
        return ((GameObject)Object.Instantiate(Resources.Load(prefab))).GetComponent<T>();
    }

    public static UIMsgBox MessageBox()
    {
        return Load<UIMsgBox>("UI/Common/MessageBox/Prefab/MsgUI");
    }

    public static T Make<T>(string name) where T : MonoBehaviour
    {
        GameObject go = Placeholder(name, null);
        // The object stays inactive while T is added and its fields are filled, so T's Awake runs
        // only once the references are in place.
        go.SetActive(false);
        T script = go.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Fields marked HideInInspector, or already set, are left alone. GameObject fields get
            // a child prefab, Component fields get a child with that component added, and other
            // types are not touched.
            if (f.IsDefined(typeof(HideInInspector), false) || f.GetValue(script) != null) continue;
            if (f.FieldType == typeof(GameObject))
                f.SetValue(script, Placeholder(f.Name, go.transform));
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
                f.SetValue(script, Placeholder(f.Name, go.transform).AddComponent(f.FieldType));
        }
        go.SetActive(true);
        return script;
    }

    static GameObject Placeholder(string name, Transform parent)
    {
        // Each prefab comes from Resources under Placeholder/ and is renamed to drop the (Clone)
        // suffix that Instantiate adds.
        GameObject go = (GameObject)Object.Instantiate(Resources.Load("Placeholder/" + name));
        go.name = name;
        go.transform.parent = parent;
        return go;
    }

    public static string Logged(System.Action action)
    {
        TextWriter console = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        // The finally restores the real console even when the action throws.
        try { action(); }
        finally { System.Console.SetOut(console); }
        return log.ToString();
    }

    public static void Click(string button)
    {
        UIMsgBox.instance.m_Msg.transform.Find(button).gameObject.SendMessage("OnClick");
    }

    public static string Shown()
    {
        // Returns null when no message is showing.
        return UIMsgBox.instance.IsMessageShow() ? UIMsgBox.instance.m_Msg.m_Information.text : null;
    }
}
