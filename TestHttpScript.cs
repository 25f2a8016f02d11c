/*
 * Computes an uppercase hex MD5 digest of a string; the Unity callbacks here are empty.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public class TestHttpScript : MonoBehaviour
{
    public string CryptMD5String(string oriStr)
    {
        // Characters outside ASCII all become '?' before hashing, so such strings can share a
        // digest.
        byte[] textBy = Encoding.ASCII.GetBytes(oriStr);     //计算MD5值前将字符串转换为ASCII字符集的字节序列   

        MD5 md5 = new MD5CryptoServiceProvider();        //计算指定字节数组的哈希值  
        byte[] hashBy = md5.ComputeHash(textBy);
        StringBuilder sb = new StringBuilder();  //将byte[]数组转换为string类并指定X2返回16进制数字
        for (int i = 0; i < hashBy.Length; i++)
        {
            // Each of the 16 hash bytes gives two hex digits, e.g. 10 becomes "0A".
            sb.Append(hashBy[i].ToString("X2"));
        }
        return sb.ToString();  //指定X返回32位大写MD5密码字符串
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
    }
}
