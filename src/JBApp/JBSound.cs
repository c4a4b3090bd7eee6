/*
 * Plays a named sound through the AudioSource on the object called "Sound" followed by that name.
 * It does this only when the stored sound setting equals 1.
 */
using UnityEngine;
using JBApp;
using JBData;

namespace JBApp
{
    public static class JBSound
    {
		public static bool enabled;
        
        public static void Play( string name )
        {
			if (!GetSoundStatus())
			{
				return;
			}
            AudioSource source = GameObject.Find("Sound" + name).GetComponent<AudioSource>();
			source.Play();
        }

		private static bool GetSoundStatus()
		{
			// A key that was never set reads as 0, so sound stays off until the setting is stored
			// as 1.
			return JBData.LocalData.Get (JB.KEY_SOUND_ENABLED) == 1;
		}
    }
}
