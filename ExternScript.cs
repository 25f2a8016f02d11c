/*
 * Declares native entry points looked up in the running binary through the __Internal library
 * name. Beside them are C# wrappers that return fixed values: empty strings, 0, or no action. The
 * exception is GetCurrentLanguage, which forwards to the Android bridge.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ExternScript
{
    // native interface stuff
    [DllImport("__Internal")]
    protected static extern string _GetCFUUID();

    [DllImport("__Internal")]
    protected static extern string _GetMacAddress();
    
    [DllImport("__Internal")]
    protected static extern string _GetIDFA();
	
	[DllImport("__Internal")]
	protected static extern int get_used_memory(); 

	[DllImport("__Internal")]
	protected static extern void remove_Notifications(); 
	
	[DllImport("__Internal")]
	protected static extern string getCurrentLanguage();

    // c# wrappers
    public static string GetCFUUID()
    {
        // Callers get an empty string here, never null.
        return string.Empty;
    }

    public static string GetMacAddress()
    {
        return string.Empty;
    }
    
    public static string GetIDFA()
    {
        return string.Empty;
    }
	
	public static int GetUsedMemory()
	{
		return 0;
	}
	
	public static void removeNotifications()
	{
		
	}
	
	public static string GetCurrentLanguage()
	{
		// The result comes from the Java activity, or en on PC.
		return AndroidPluginScript.GetCurrentLanguage();
	}
}
