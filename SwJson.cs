using System;
using System.Collections.Generic;
using UnityEngine;

public class SwJson
{
    public SwJson ()
    {
    }
    public static List<string> ToJsonArray (string str)
    {
        List<string> array = new List<string> ();
        int count = str.Length;
        count = count - 2;
        count = Mathf.Clamp (count, 0, count);
        str = str.Substring (1, count);
        int start = 0;
        for (int i=0; i<count; i++) 
        {
            if (str.Substring (i, 1).Equals (",")) 
            {
                if (start == i) 
                {
                    array.Add ("0");
                    start = i + 1;
                } 
                else 
                {
                    string temp = str.Substring (start, i - start);
                    array.Add (temp);
                    start = 1 + i;
                }
            }
        }
        string other = str.Substring (start, count - start);
        if (count > 0)
            array.Add (other);
        return array;
    }
    public static string ToJson<T> (IList<T> jsonObjectList)
    {
        try {
            string jsonString = "[";
            for (int i=0; i<jsonObjectList.Count; i++) {
                T jsonObject = jsonObjectList [i];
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
