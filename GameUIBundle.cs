/*
 * Holds named values passed to a menu's OnInit. Adding an existing key replaces its value, and
 * getting an absent key returns null.
 */
using System.Collections.Generic;

public class GameUIBundle
{
	private Dictionary<string, object> mValues = new Dictionary<string, object>();

	public void Add(string key, object value)
	{
		mValues[key] = value;
	}

	public object Get(string key)
	{
		object value;
		if (mValues.TryGetValue(key, out value))
		{
			return value;
		}
		return null;
	}
}
