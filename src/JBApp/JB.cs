/*
 * Holds game-wide static state and helpers: screen and grid sizes, card and dot sizing, the
 * player's challenge list, the game timer, scene loading, and ads. Init loads the user, takes
 * maxDots and the card count from the challenge list, reads the canvas scale, and then runs
 * CalculateMap. CalculateMap derives the cell grid and card diameter, then the class count, the
 * dots per class and the dot diameter, in that order, because each step reads the values set by
 * the previous one. Scene loads first clear the static drag, drop and toggle events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

namespace JBApp
{
	public static class JB
	{
		public const string NAME = "JB";
		public const string TAG_DOT_POPPED = "DotPopped";
        public const string SCREEN_TAG = "Screen";

		public const string KEY_SOUND_ENABLED = "SOUND_ENABLED";

		/// <summary>
		/// ShowAds checks this flag, which the static constructor sets to true.
		/// </summary>
		static bool AdsEnabled;

		public static GameObject canvas;
		public static int screenWidth;
		public static int screenHeight;
		public static int minScreenSize;
        public static float canvasRatio;

		public static float cellWidth;
		public static float cellHeight;
		public static float cardDiameter;
		public static float dotDiameter;
		public static float cardFill;
		public static float cellFill;

		static DateTime gameTimeStart;
		static DateTime gameTimeEnd;

		public static int numberCardShow;
		public static int gameTimeLimit;
		public static int maxDots;
		public static List<int> challenge;
		public static List<int> numberClassDots;
		public static int numberClasses;
		/// <summary>
		/// Each key is an upper bound on the dot count and each value is the class count for that
		/// bound; 8 dots match the (10,3) pair and give 3 classes.
		/// </summary>
		public static Dictionary<int, int> configNumberClasses;
		public static Dictionary<string, int> areaGrid;
		/// <summary>
		/// These are per-class caps; CalculateNumberClassDots takes the first numberClasses of them
		/// as weights.
		/// </summary>
		public static List<int> maxNumberClassDots;
        
        /// <summary>
        /// This runs on the first access to JB, so the screen size is read at that moment and is
        /// not refreshed later.
        /// </summary>
        static JB()
        {
            AdsEnabled = true;
			screenWidth = Screen.width;
			screenHeight = Screen.height;
			minScreenSize = Mathf.Min (Screen.height, Screen.width);
            canvasRatio = 1;

			cardFill = 0.97f;
			cellFill = 0.846f;

			numberCardShow = 0;
            gameTimeLimit = 0;
			maxDots = 7;
			numberClasses = 7;
			configNumberClasses = new Dictionary<int, int> ();
			configNumberClasses.Add (5, 2);
			configNumberClasses.Add (10, 3);
			configNumberClasses.Add (30, 4);
			configNumberClasses.Add (50, 5);
			configNumberClasses.Add (70, 6);
			maxNumberClassDots = new List<int> { 1, 6, 12, 18, 25, 31, 37 };
        }
		public static void Init()
		{
			// challenge.Max needs a non-empty challenge list.
			App.User user = App.User.Init ();
			challenge = user.challenge;
			maxDots = challenge.Max ();
			numberCardShow = challenge.Count;

            // The scene needs an object tagged Screen, because its scale is read on the next line.
            canvas = GameObject.FindGameObjectWithTag (SCREEN_TAG);
            // The canvas scale is read before CalculateMap, so Init(true) can divide the computed
            // diameters by it afterwards.
            canvasRatio = canvas.transform.localScale.x;
			CalculateMap ();
		}

        public static void Init(bool scale)
        {
            Init ();
            if(scale)
            {
                // This converts the sizes into canvas-local units: a canvas scale of 0.5 turns a
                // card diameter of 200 into 400.
                cardDiameter /= canvasRatio;
                dotDiameter /= canvasRatio;
            }
        }

		private static void CalculateDotDiameter()
		{
			CalculateDotDiameter (numberClasses, cardDiameter);
		}

        public static float CalculateDotDiameter(int _numberClasses, float _cardDiameter)
        {
            // A card of diameter 304 with 3 classes gives 304 / 5 * 0.97, about 58.98. The result
            // is also stored in the static dotDiameter.
            dotDiameter = _cardDiameter / (_numberClasses * 2 - 1) * cardFill;
            return dotDiameter;
        }

		public static int CalculateNumberClasses(int _numberDots)
		{
			// The first pair whose key is at least the dot count sets numberClasses. Above 70 dots
			// no pair matches, so the previous value is kept; it starts at 7.
			foreach (KeyValuePair<int, int> pair in configNumberClasses)
			{
				if (_numberDots <= pair.Key)
				{
					numberClasses = pair.Value;
					break;
				}
			}
			return numberClasses;
		}

		public static List<int> CalculateNumberClassDots(int maxDots)
		{
			List<int> result = new List<int> ();
			int totalDotsCalculated = 0;
			int numberClassDotsI;
			// Dots are shared out in proportion to the caps. With maxDots 8 and 3 classes the
			// weights are {1,6,12}, summing to 19: class 0 gets ceil(0.42) = 1, class 1 gets
			// ceil(2.53) = 3, and class 2 gets ceil(5.05) = 6, which is then cut to 8 - 4 = 4. The
			// result is {1,3,4}.
			List<int> tempConfig = maxNumberClassDots.Take (numberClasses).ToList ();
			int totalTempConfig = tempConfig.Sum ();
			for (numberClassDotsI = 0; numberClassDotsI < numberClasses; numberClassDotsI++) 
			{
				result.Add ((int)Mathf.Ceil (tempConfig [numberClassDotsI] / (float)totalTempConfig * maxDots));
				// From the second class on, a share equal to its cap is lowered by one.
				if (numberClassDotsI > 0 && result [numberClassDotsI] == tempConfig [numberClassDotsI]) {
					result [numberClassDotsI] = result [numberClassDotsI] - 1;
				}
				// This clamp keeps the running total from passing maxDots, so later classes can
				// receive 0.
				if (totalDotsCalculated + result [numberClassDotsI] > maxDots) {
					result [numberClassDotsI] = maxDots - totalDotsCalculated;
				}
				totalDotsCalculated += result [numberClassDotsI];
			}

			numberClassDots = result;
			return numberClassDots;
		}

		public static void CalculateMap()
		{
			// Integer division: a 1080x1920 screen gives cellWidth 360, 3 columns, 5 rows and a
			// cardDiameter of floor(360 * 0.846) = 304.
			cellWidth = Mathf.Min (screenHeight, screenWidth) / 3;
			areaGrid = new Dictionary<string, int> ();
			areaGrid.Add ("cols", (int)Mathf.Floor (screenWidth / cellWidth));
			areaGrid.Add ("rows", (int)Mathf.Floor (screenHeight / cellWidth));
			// Integer division drops the remainder, so 1920 / 5 gives 384.
			cellHeight = screenHeight / areaGrid ["rows"];
			cardDiameter = Mathf.Floor (cellWidth * cellFill);
			CalculateNumberClasses (maxDots);
			CalculateNumberClassDots (maxDots);
			CalculateDotDiameter (numberClasses, cardDiameter);
		}

		public static int CalculateGameTimeInterval()
		{
			int result = 0;
			// The limit falls as dots rise: 10 dots give 72, 25 give 32, 50 give 23 - 10 = 13, and
			// 90 or more give 5.
			if (maxDots < 20) 
			{
				result = 92 - maxDots * 2;
			} 
			else if (maxDots < 30) 
			{
				result = 107 - maxDots * 3;
			} 
			else if(maxDots < 90)
			{
				result = 23 - (int)Mathf.Floor (maxDots / 5);
			}
			else
			{
				result = 5;
			}
			gameTimeLimit = result;
			return result;
		}

        public static GameObject AddGameObject (GameObject prefab)
		{
			return PrefabManager.CreateGameObject (prefab);
        }

        public static void SetParent (GameObject gameObject, GameObject parent)
		{
			gameObject.transform.SetParent (parent.transform, false);
			gameObject.SetActive (true);
        }

        public static GameObject GetPrefab( string strPrefabName )
		{
            return PrefabManager.Load (strPrefabName, false);
        }

        public static void SetGameTimeStart ()
        {
			gameTimeStart = DateTime.UtcNow;
        }

        public static void SetGameTimeEnd ()
        {
			gameTimeEnd = DateTime.UtcNow;
        }

        public static void EndGame (bool timeOver)
        {
			// The elapsed time is measured between SetGameTimeStart and SetGameTimeEnd, so both
			// must have been called first.
			bool isNewRecord = App.User.EndGame ((gameTimeEnd - gameTimeStart).TotalSeconds, timeOver);
			GameMain.Notify (isNewRecord);
        }

        public static void Log (object obj)
        {
			Type type = obj.GetType ();
			// Strings and numbers are logged directly; any other object is logged as JsonUtility
			// JSON.
			if (type.Equals (typeof(string))
			    || type.Equals (typeof(int))
			    || type.Equals (typeof(float))
			    || type.Equals (typeof(double))) {
				Debug.Log (obj);
			} else {
				Debug.Log(JsonUtility.ToJson (obj));
			}
        }

		public static void LoadScene(string sceneName) 
		{
			// Clearing the static events drops handlers added by the old scene's objects, so they
			// are not called after that scene is unloaded.
			ResetEvent ();
			SceneManager.LoadScene (sceneName);
		}

		public static void LoadScene( string sceneName, float timeFadeOut, float timeFadeIn, Color color )
		{
			ResetEvent ();
			// The events are cleared even when FadeScene ignores the request because a fade is
			// already running.
			FadeScene.LoadScene(sceneName, timeFadeOut, timeFadeIn, color);
		}
        
		private static void ResetEvent()
		{
			Draggable.Reset ();
			Droppable.Reset ();
			Toggle.Reset ();
		}

		public static GameObject GetDotPopped()
		{
			// Only one object with this tag is returned; SetDotPopped marks an object by setting
			// that tag.
			return GameObject.FindWithTag (TAG_DOT_POPPED);
		}

		public static void SetDotPopped(GameObject dot)
		{
			dot.tag = TAG_DOT_POPPED;
		}

		public static void ShowAds()
		{
			if (!AdsEnabled) {
				return;
			}

			// If no ad is ready, nothing is shown and the call has no effect.
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();
			}
		}
	}
}
