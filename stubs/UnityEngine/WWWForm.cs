// Stand-in for UnityEngine.WWWForm (Unity 4): form fields posted url-encoded by WWW.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<string> fields = new List<string>();

        /// <summary>
        /// Spaces are escaped as %20 here, while Unity's form encoding writes them as +.
        /// </summary>
        public void AddField(string fieldName, string value) { fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
    }
}
