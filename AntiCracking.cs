/*
 * Encodes an int as a Base64 string by XORing each of its four bytes with a key byte and a
 * position byte. Decoding applies the same XOR, which undoes it, so the same key must be used both
 * ways. A null or empty key falls back to a built-in key.
 */
using System;
using System.Text;

public class AntiCracking
{
	public static string CryptBufferStr(int value, string key)
	{
		byte[] keyBytes = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(key) ? "AntiCracking" : key);
		byte[] bytes = BitConverter.GetBytes(value);
		for (int i = 0; i < bytes.Length; i++)
		{
			// Position bytes are i*31+7, giving 7, 38, 69 and 100 for the four bytes; the key
			// repeats if it is shorter than four bytes.
			bytes[i] = (byte)(bytes[i] ^ keyBytes[i % keyBytes.Length] ^ (byte)(i * 31 + 7));
		}
		return Convert.ToBase64String(bytes);
	}

	public static int DecryptBufferStr(string buffer, string key)
	{
		if (string.IsNullOrEmpty(buffer))
		{
			// A null or empty buffer decodes to 0, so a value never set reads as 0.
			return 0;
		}
		byte[] keyBytes = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(key) ? "AntiCracking" : key);
		byte[] bytes = Convert.FromBase64String(buffer);
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] = (byte)(bytes[i] ^ keyBytes[i % keyBytes.Length] ^ (byte)(i * 31 + 7));
		}
		return BitConverter.ToInt32(bytes, 0);
	}
}
