/*
 * Wraps PlayerPrefs so that ints and strings are stored directly and other objects are stored as
 * JsonUtility JSON strings.
 */
using UnityEngine;

namespace JBData
{
	public static class LocalData
	{
		private const int TYPE_OBJECT = 0;

		public static int Get (string key, int defaultValue)
		{
			return PlayerPrefs.GetInt (key, defaultValue);
		}

		public static int Get (string key)
		{
			// A missing key reads as 0.
			return PlayerPrefs.GetInt (key);
		}

		public static object Get (string key, System.Type type)
		{
			// A missing key yields an empty string, which JsonUtility cannot turn into an object,
			// so it reads as null.
			string jsonString = PlayerPrefs.GetString (key);
			return jsonString == string.Empty ? null : JsonUtility.FromJson (jsonString, type);
		}

		public static string GetString (string key)
		{
			return PlayerPrefs.GetString (key);
		}

		public static void Set (string key, int value)
		{
			PlayerPrefs.SetInt (key, value);
		}

		public static void Set (string key, string value)
		{
			PlayerPrefs.SetString (key, value);
		}

		/// <summary>
		/// A string is stored unchanged rather than JSON-encoded, so GetString returns it as given.
		/// obj must be non-null because its type is read.
		/// </summary>
		public static void Set (string key, object obj)
		{
			string jsonString;
			if (obj.GetType () == typeof(string)) {
				jsonString = obj.ToString();
			} else {
				jsonString = JsonUtility.ToJson (obj);
			}
			PlayerPrefs.SetString (key, jsonString);
		}
		
		public static void Delete (string key)
		{
			PlayerPrefs.DeleteKey (key);
		}
	}
}
