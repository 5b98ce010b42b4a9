/*
 * Stores game data in Unity PlayerPrefs with both entry names and values encrypted. Each value is
 * converted to a string, the name and the string are each encrypted with one fixed key and
 * Base64-encoded, and reads reverse these steps. ECB with no IV makes Encrypt deterministic, so an
 * encrypted name always maps to the same stored entry.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public class GamePlayerPrefs {

    private const string key = "PLACEHOLDER_KEY_0123456789ABCDEF";

	public static void SetFloat(string key, float value)
	{
		// Formatting and TryParse both use the current culture, so a value reads back correctly
		// while the culture stays the same.
		SetString(key, value.ToString());
	}
	
	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}	
	
	public static void SetString(string key, string value)
	{
		string eKey = Encrypt(key);
		// Empty values are stored as empty text without encryption, and GetString returns them
		// without decrypting.
		string eValue = value.Length == 0 ? string.Empty : Encrypt(value);
		PlayerPrefs.SetString(eKey, eValue);
	}	
	
	public static float GetFloat(string key)
	{
		string m = GetString(key);
		// Missing, empty and unparsable entries all read back as 0, so callers cannot tell them
		// apart.
		if (m.Length != 0)
		{
			float result = 0;
			if (float.TryParse(m, out result))
			{
				return result;
			}			
			return 0;
		}
		return 0;
	}	
	
	public static int GetInt(string key)
	{
		string m = GetString(key);
		if (m.Length != 0)
		{
			int result = 0;
			if (int.TryParse(m, out result))
			{
				return result;
			}			
			return 0;
		}
		return 0;
	}
	
	public static string GetString(string key)
	{
		string eKey = Encrypt(key);
		string v = PlayerPrefs.GetString(eKey);
		// A missing entry comes back from PlayerPrefs as empty text, so it looks the same as a
		// stored empty value.
		if (v.Length == 0)
		{
			return string.Empty;
		}
		return Decrypt(v);
	}
 
    private static string Encrypt(string toE)
    {
        byte[] keyArray = Encoding.UTF8.GetBytes(key);
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
        ICryptoTransform cTransform = rDel.CreateEncryptor();
        byte[] toEncryptArray = Encoding.UTF8.GetBytes(toE);
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }
 
    private static string Decrypt(string toD)
    {
        byte[] keyArray = Encoding.UTF8.GetBytes(key);
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
        ICryptoTransform cTransform = rDel.CreateDecryptor();
        // Text that is not Base64 or not valid ciphertext throws here, and GetString does not
        // catch it.
        byte[] toEncryptArray = Convert.FromBase64String(toD);
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        return Encoding.UTF8.GetString(resultArray);
    }
}
