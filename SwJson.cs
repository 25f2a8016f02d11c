/*
 * Text helpers: ToJsonArray splits a bracketed list into element strings, and ToJson joins list
 * items into one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SwJson
{
    public SwJson ()
    {
    }
    public static List<string> ToJsonArray (string json)
    {
        List<string> elements = new List<string> ();
        int count = json.Length;
        // Drops the first and last characters, taken as the brackets.
        count = count - 2;
        count = Mathf.Clamp (count, 0, count);
        json = json.Substring (1, count);
        int start = 0;
        for (int i=0; i<count; i++) 
        {
            // Splits on every comma, with no regard for quotes or nesting; an empty slot becomes
            // "0", so "[1,,3]" gives 1, 0, 3.
            if (json.Substring (i, 1).Equals (",")) 
            {
                if (start == i) 
                {
                    elements.Add ("0");
                    start = i + 1;
                } 
                else 
                {
                    string temp = json.Substring (start, i - start);
                    elements.Add (temp);
                    start = 1 + i;
                }
            }
        }
        string other = json.Substring (start, count - start);
        // A trailing comma adds an empty string here, not "0".
        if (count > 0)
            elements.Add (other);
        return elements;
    }
    public static string ToJson<T> (IList<T> jsonObjectList)
    {
        try {
            string jsonString = "[";
            for (int i=0; i<jsonObjectList.Count; i++) {
                T jsonObject = jsonObjectList [i];
                // Null items are skipped, so [1, null, 2] gives "[1,2]"; an empty list gives "[]",
                // and any exception gives "{}".
                if (jsonObject == null) {
                    continue;
                }
                jsonString += jsonObject.ToString () + ",";
            }
            return jsonString.ToString ().TrimEnd (new char[]{','}) + "]";
        } catch {
        }
        return "{}";
    }
}
