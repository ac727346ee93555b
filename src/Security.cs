/*
 * Holds the game counters (timer, ball, score, level, tour level and tour target) as Base64 of the
 * UTF-8 text of their value instead of raw numbers. Every add decodes the field, adds, and encodes
 * again, and every get decodes. An empty field stands for "never set" and reads as zero. The class
 * also offers an MD5 hex digest and helpers that turn loosely typed objects into strings, numbers
 * or bools.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class Security {
	
	private static String gameTimer = String.Empty;
	private static String gameBall  = String.Empty;
	private static String gameScore = String.Empty;
	private static String gameLevel = String.Empty;
	
	private static String tourLevel = String.Empty;
	private static String tourTarget = String.Empty;
	
	public static void addTimer(float val)
	{
		// An empty field decodes as 0, so the first add starts from zero. For example,
		// addTimer(1.5) on a fresh timer stores the encoding of the text "1.5".
		float current = Security.unSecFloat (gameTimer);
		current = current + val;
		gameTimer = secFloat (current);
	}
	
	public static void setTimer(float val)
	{
		gameTimer = secFloat (val);
	}

	public static float getTimer()
	{
		return Security.unSecFloat (gameTimer);
	}
	
	public static void addBall(int val)
	{
		int current = Security.unSecInt (gameBall);
		current = current + val;
		gameBall = secInt (current);
	}
	
	public static void setBall(int val)
	{
		gameBall = secInt (val);
	}
	
	public static int getBall()
	{
		return Security.unSecInt (gameBall);
	}
	
	public static void addScore(int val)
	{
		int current = Security.unSecInt (gameScore);
		current = current + val;
		gameScore = secInt (current);
	}
	
	public static void setScore(int val)
	{
		gameScore = secInt (val);
	}
	
	public static int getScore()
	{
		return Security.unSecInt (gameScore);
	}
	
	
	public static void addLevel(int val)
	{
		int current = Security.unSecInt (gameLevel);
		current = current + val;
		gameLevel = secInt (current);
	}
	
	public static void setLevel(int val)
	{
		gameLevel = secInt (val);
	}
	
	public static int getLevel()
	{
		return Security.unSecInt (gameLevel);
	}
	
	
	
	public static void addTourLevel(int val)
	{
		int current = Security.unSecInt (tourLevel);
		current = current + val;
		tourLevel = secInt (current);
	}
	
	public static void setTourLevel(int val)
	{
		tourLevel = secInt (val);
	}
	
	public static int getTourLevel()
	{
		return Security.unSecInt (tourLevel);
	}
	
	
	public static void addTourTarget(int val)
	{
		int current = Security.unSecInt (tourTarget);
		current = current + val;
		tourTarget = secInt (current);
	}
	
	public static void setTourTarget(int val)
	{
		tourTarget = secInt (val);
	}
	
	public static int getTourTarget()
	{
		return Security.unSecInt (tourTarget);
	}
	
	
	public static String secInt(int val)
	{
		// The stored form is the value's decimal text, so unSecInt reverses it with a Base64
		// decode followed by int.Parse.
		var textBytes = System.Text.Encoding.UTF8.GetBytes (val.ToString());
		String base64 = System.Convert.ToBase64String (textBytes);
		return base64;
	}
	
	public static String secFloat(float val)
	{
		var textBytes = System.Text.Encoding.UTF8.GetBytes (val.ToString());
		String base64 = System.Convert.ToBase64String (textBytes);
		return base64;
	}
	
	public static String secString(String val)
	{
		var textBytes = System.Text.Encoding.UTF8.GetBytes (val);
		String base64 = System.Convert.ToBase64String (textBytes);
		return base64;
	}
	
	public static int unSecInt(String sec)
	{
		// The empty string is the only input that yields 0 without parsing. Any other string must
		// be valid Base64 of a number, or FromBase64String or int.Parse throws.
		if (sec != String.Empty) {
			byte[] bytes = System.Convert.FromBase64String (sec);
			String text = System.Text.Encoding.UTF8.GetString(bytes);
			return int.Parse(text);	
		} 
		return 0;
	}
	
	public static float unSecFloat(String sec)
	{
		if (sec != String.Empty) {
			byte[] bytes = System.Convert.FromBase64String (sec);
			String text = System.Text.Encoding.UTF8.GetString(bytes);
			return float.Parse (text);	
		} 
		return 0.0f;
	}
	
	public static String unSecString(String sec)
	{
		if (sec != String.Empty) {
			byte[] bytes = System.Convert.FromBase64String (sec);
			String text = System.Text.Encoding.UTF8.GetString(bytes);
			return text;
		} 
		return String.Empty;
	}
	
	
	public static string Md5Sum(string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
		
		// hash bytes
		System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
		
		// Convert the hash bytes to a string (base 16)
		string hashString = "";
		
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Each byte becomes lowercase hex, and PadLeft keeps a byte such as 10 as "0a" instead
			// of "a". The 16 MD5 bytes give 32 characters.
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		
		return hashString.PadLeft(32, '0');
	}
	
	public static String getString(object val)
	{
		if (val != null) {
			return val.ToString();
		}
		return String.Empty;
	}
	
	public static int getInt(object val)
	{
		// Both null and an empty string give 0. Any other text goes to int.Parse, which throws if
		// the text is not a whole number.
		if (val != null) {
			if(val.ToString() != String.Empty)
			{
				return int.Parse (val.ToString());
			}
			return 0;
		}
		return 0;
	}
	
	public static float getFloat(object val)
	{
		if (val != null) {
			if(val.ToString() != String.Empty)
			{
				return float.Parse (val.ToString());
			}
			return 0.0f;
		}
		return 0.0f;
	}
	
	public static bool getBool(object val)
	{
		if (val != null) {
			// The value is cast, not converted, so any boxed value that is not a bool throws
			// InvalidCastException.
			return (bool)val;
		}
		return false;
	}
	
}
