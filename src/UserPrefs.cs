/*
 * Stores game preferences in Unity's PlayerPrefs under transformed key names, with every value
 * passed through the Security class and saved as a string. Getters look up the transformed key
 * first. If only an untransformed key of the same name exists, they read it, rewrite it in the new
 * form and delete the old entry, so older data moves over on first read. secKey and unsecKey shift
 * each character by a repeating cipher.
 */
using UnityEngine;


public class UserPrefs
{
    /// <summary>
    /// Cycled character by character by secKey and unsecKey; changing it makes keys already saved
    /// under the old cipher unreachable.
    /// </summary>
    private const string encrypt = "kf8!5s4D/8f#1d5W1*Ad?gB9+5W4q3";

    public static void SetInt(string key, int val)
    {
        // Ints, floats and strings are all saved with PlayerPrefs.SetString, so the Get methods
        // must read them back with GetString.
        PlayerPrefs.SetString(secKey(key), Security.secInt(val));
    }

    public static void SetFloat(string key, float val)
    {
        PlayerPrefs.SetString(secKey(key), Security.secFloat(val));
    }

    public static void SetString(string key, string val)
    {
        PlayerPrefs.SetString(secKey(key), Security.secString(val));
    }

    public static int GetInt(string key, int def)
    {
        if (PlayerPrefs.HasKey(secKey(key))) {return Security.unSecInt(PlayerPrefs.GetString(secKey(key)));}
        // Legacy fallback: the plain key is read with the matching native getter, so it is
        // expected to have been saved with that type.
        if (PlayerPrefs.HasKey(key))
        {
            int v = PlayerPrefs.GetInt(key);
            // The value is rewritten before the old key is deleted, so it exists under one of the
            // two keys at every step.
            SetInt(key, v);
            PlayerPrefs.DeleteKey(key);
            return v;
        }
        return def;
    }

    public static int GetInt(string key)
    {
        if (PlayerPrefs.HasKey(secKey(key))) { return Security.unSecInt(PlayerPrefs.GetString(secKey(key))); }
        if (PlayerPrefs.HasKey(key))
        {
            int v = PlayerPrefs.GetInt(key);
            SetInt(key, v);
            PlayerPrefs.DeleteKey(key);
            return v;
        }
        // Without a default, a missing key yields 0 here and string.Empty in GetString.
        return 0;
    }

    public static float GetFloat(string key, float def)
    {
        if (PlayerPrefs.HasKey(secKey(key))) { return Security.unSecFloat(PlayerPrefs.GetString(secKey(key))); }
        if (PlayerPrefs.HasKey(key))
        {
            float v = PlayerPrefs.GetFloat(key);
            SetFloat(key, v);
            PlayerPrefs.DeleteKey(key);
            return v;
        }
        return def;
    }

    public static float GetFloat(string key)
    {
        if (PlayerPrefs.HasKey(secKey(key))) { return Security.unSecFloat(PlayerPrefs.GetString(secKey(key))); }
        if (PlayerPrefs.HasKey(key))
        {
            float v = PlayerPrefs.GetFloat(key);
            SetFloat(key, v);
            PlayerPrefs.DeleteKey(key);
            return v;
        }
        return 0;
    }

    public static string GetString(string key, string def)
    {
        if (PlayerPrefs.HasKey(secKey(key))) { return Security.unSecString(PlayerPrefs.GetString(secKey(key))); }
        if (PlayerPrefs.HasKey(key))
        {
            string v = PlayerPrefs.GetString(key);
            SetString(key, v);
            PlayerPrefs.DeleteKey(key);
            return v;
        }
        return def;
    }

    public static string GetString(string key)
    {
        if (PlayerPrefs.HasKey(secKey(key))) { return Security.unSecString(PlayerPrefs.GetString(secKey(key))); }
        if (PlayerPrefs.HasKey(key))
        {
            string v = PlayerPrefs.GetString(key);
            SetString(key, v);
            PlayerPrefs.DeleteKey(key);
            return v;
        }
        return string.Empty;
    }

    public static void DeleteKey(string key)
	{
        // Only one form is removed; a plain key survives if a transformed one also exists.
        if (PlayerPrefs.HasKey(secKey(key))) { PlayerPrefs.DeleteKey(secKey(key)); }
        else { PlayerPrefs.DeleteKey(key); }
	}
	
	public static void DeleteAll()
	{
        // Clears all PlayerPrefs, including entries not written through this class.
        PlayerPrefs.DeleteAll();
	}

    public static bool HasKey(string key)
    {
        // Unlike the getters, this ignores plain keys, so an unmigrated value reports false.
        return PlayerPrefs.HasKey(secKey(key));
    }

    private static string secKey(string key)
    {
       string encKey = string.Empty;
       int intCrypt = 0;
       for (int i = 0; i <= key.Length - 1; ++i)
       {
           // Each character code is added to the cipher character's code, modulo 255; for example
           // 200 + 100 = 300 gives 45.
           encKey += System.Convert.ToChar((System.Convert.ToInt32(key[i]) + System.Convert.ToInt32(encrypt[intCrypt])) % 255);
           ++intCrypt;
           if (intCrypt == encrypt.Length) { intCrypt = 0; }
       }
       return encKey;
    }

    private static string unsecKey(string encKey)
    {
        string key = string.Empty;
        int intAscii = 0;
        int intCrypt = 0;
        for (int i = 0; i <= encKey.Length - 1; ++i)
        {
            intAscii = System.Convert.ToInt32(encKey[i]) - System.Convert.ToInt32(encrypt[intCrypt]);
            // Reverses secKey: 45 - 100 = -55, plus 255 gives 200 again; a difference of exactly 0
            // becomes 255.
            if (intAscii <= 0) { intAscii += 255; }
            else { intAscii %= 255; }
            key += System.Convert.ToChar(intAscii);
            ++intCrypt;
            if (intCrypt == encrypt.Length) { intCrypt = 0; }
        }
        return key;
    }
}
