/*
 * Keeps the player's progress (dot level, failure and wrong-match counters, last time) in one
 * static active User. The active User is loaded from LocalData on first access, or created and
 * saved when none is stored. Scenes call the static entry points (Play, NewGame, MatchWrong,
 * EndGame), which change that user and write it back under the last-access key. EndGame chooses
 * success or failure. Success raises maxDots and appends the round time to a semicolon-separated
 * history under KEY_TIME_INTERVAL_STORAGE. A run of three failures lowers maxDots and pops that
 * history. GetChallenge turns maxDots into the dot counts of the next round's cards.
 */
using System;
using System.Collections.Generic;
using JBApp;
using JBData;

namespace  App
{
    [Serializable]
    public class User
    {
        const string KEY_USER_ACTIVE = "userActive";
        const string KEY_USER_LAST_ACCESS = "userLastAccess";
        public const string KEY_TIME_INTERVAL_STORAGE = "timeIntervalStorage";
        const string STATUS_NEW = "New";
        const string STATUS_ON_GAME = "OnGame";
        const string CHAR_SPLIT = ";";
        public string status = STATUS_NEW;
        /// <summary>
        /// Taken from the static indexMax in the constructor, so it numbers the User objects
        /// constructed in the current run.
        /// </summary>
        public int index { get; private set; }
        static int indexMax = 0;
        public DateTime timeStartLife { get; private set; }
        /// <summary>
        /// The level reached. It grows by one per completed mission, shrinks by one after three
        /// failures in a row, and decides the cards dealt by GetChallenge.
        /// </summary>
        public int maxDots;
        public int numberFailed;
        public int numberMatchWrong;
        public bool hasLostDot;
        /// <summary>
        /// These flags let StartMain play the pop or push animation only once per result. EndGame
        /// clears both.
        /// </summary>
        public bool popped;
        public bool pushed;
        public List<int> challenge;
        public bool missionCompleted;
        /// <summary>
        /// Seconds of the last completed round. After a lost dot it holds the previous time from
        /// the history, or 0 when there is none.
        /// </summary>
        public float timeIntervalLast;
        
        /// <summary>
        /// Shared by all static members. Play, MatchWrong and EndGame read it without a null check,
        /// so GetUserActive, Init or NewUser must have run first.
        /// </summary>
        static User userActive;

        public User()
        {
            index = indexMax;
            indexMax++;
        }

        /// <summary>
        /// Loads or creates the active user and fills its challenge list for the coming round.
        /// </summary>
        public static User Init()
        {
           userActive =  GetUserActive();
           userActive.GetChallenge();
           return userActive;
          

        }

        public static float GetTimeIntervalLast()
        {
            return User.GetUserActive().timeIntervalLast;
        }
       

        public static int GetMaxDots() {
            return User.GetUserActive().maxDots;
        }

        public static User GetUserLastAccess()
        {
            // Whatever LocalData returns is passed through as is; GetUserActive handles the null
            // case.
            return (User)JBData.LocalData.Get(KEY_USER_LAST_ACCESS, typeof(User));
        }

        /// <summary>
        /// Replaces the active user with a fresh level-zero one and empties the shared time history
        /// so it starts with the new user. It then saves the new user under the last-access key.
        /// </summary>
        public static void NewUser()
        {
            userActive = new User();
            ResetTimeIntervalLastInStorage();
            userActive.UpdateUserLastAccess();
        }

        /// <summary>
        /// Resolution order is memory, then storage, then a new user that is saved at once, so the
        /// result is never null.
        /// </summary>
        public static User GetUserActive()
        {
            if (userActive == null)
            {
                userActive = GetUserLastAccess();

            }
            if (userActive == null)
            {
                userActive = new User();
                userActive.UpdateUserLastAccess();
            }
            return userActive;
        }
        /// <summary>
        /// The whole object is stored under one key. MatchWrong and both EndGame outcomes finish
        /// with this call; Play does not, so its status change stays in memory until the next save.
        /// </summary>
        public void UpdateUserLastAccess() {
            LocalData.Set(KEY_USER_LAST_ACCESS, this);
        }

        public void GetChallenge()
        {

            // The result has one card per entry, counting up to maxDots + 1. For example, maxDots
            // 2 gives {1, 2, 3}. From maxDots 4 on, only the four highest counts are dealt.
            switch (maxDots)
            {
                case 0:
                    challenge = new List<int> { 1 };
                    break;
                case 1:
                    challenge = new List<int> { 1, 2 };
                    break;
                case 2:
                    challenge = new List<int> { 1, 2, 3 };
                    break;
                case 3:
                    challenge = new List<int> { 1, 2, 3, 4 };
                    break;
                default:
                    int n = maxDots + 1;
                    // Elements are evaluated left to right with post-decrement, so for maxDots 6
                    // the value n = 7 yields {7, 6, 5, 4}.
                    challenge = new List<int> { n--, n--, n--, n-- };
                    break;

            }
        }

        public static void Play()
        {
            userActive.status = STATUS_ON_GAME;
        }

        public static void NewGame()
        {
            NewUser();
        }

        /// <summary>
        /// Any wrong match during a round makes the following EndGame fail the mission, whatever
        /// the time.
        /// </summary>
        public static void MatchWrong() {
            userActive.numberMatchWrong++;
            userActive.UpdateUserLastAccess();
        }

        /// <summary>
        /// A round fails on timeout or on at least one wrong match, and succeeds otherwise. The
        /// return value is the resulting missionCompleted.
        /// </summary>
        public static Boolean EndGame(double gameTimeInterval, bool timeOver)
        {
            // Clearing these lets StartMain animate the new result once.
            userActive.popped = false;
            userActive.pushed = false;
            if (userActive.numberMatchWrong>0 ||  timeOver ) { 
                userActive.SetMissionFailed();
            }
            else
            {   
                userActive.SetMissionCompleted(gameTimeInterval);
            }
            return userActive.missionCompleted;
        }

        void SetMissionCompleted(double gameTimeInterval)
        {
            this.missionCompleted = true;
            this.timeIntervalLast = (float)gameTimeInterval;
            this.numberFailed = 0;
            this.maxDots ++;
            this.numberMatchWrong = 0;
            this.hasLostDot = false;
            // The time goes onto the history so that a later lost dot can fall back to it.
            PushGameTimeInterval(this.timeIntervalLast);
            this.UpdateUserLastAccess();
        }

        void SetMissionFailed()
        {
            this.missionCompleted = false;
            this.numberFailed++;
            this.hasLostDot = false;
            // Every third failure in a row costs a dot, while there is one to lose, and the shown
            // time falls back to the previous best.
            if (this.numberFailed >= 3 && this.maxDots > 0)
            {
                this.maxDots--;
                this.numberFailed = 0;
                this.hasLostDot = true;
                // PopGameTimeInterval drops the newest entry and returns the one before it.
                this.timeIntervalLast = PopGameTimeInterval();
            }
            this.numberMatchWrong = 0;
            this.UpdateUserLastAccess();
        }

        static void ResetTimeIntervalLastInStorage()
        {
            JBData.LocalData.Delete(KEY_TIME_INTERVAL_STORAGE);
        }

        /// <summary>
        /// The history is a semicolon-separated string with the newest entry last. "3.2;4.5;5.1" is
        /// stored back as "3.2;4.5" and 4.5 is returned. A single entry with no separator deletes
        /// the key and returns 0, and an empty history returns 0.
        /// </summary>
        static float PopGameTimeInterval()
        {
            float result = 0;
            string timeIntervalStorage = User.GetTimeIntervalStorage();
            if (timeIntervalStorage != string.Empty)
            {
                int j = timeIntervalStorage.LastIndexOf(User.CHAR_SPLIT);
                if (j > 0)
                {
                    timeIntervalStorage = timeIntervalStorage.Substring(0, j);

                    JBData.LocalData.Set(KEY_TIME_INTERVAL_STORAGE, timeIntervalStorage);
                    j = timeIntervalStorage.LastIndexOf(User.CHAR_SPLIT);
                    // ToString in PushGameTimeInterval and float.Parse here both use the current
                    // culture, so entries read back correctly only while that culture is
                    // unchanged.
                    result = float.Parse(timeIntervalStorage.Substring(j + 1));
                }
                else
                {
                    User.ResetTimeIntervalLastInStorage();
                }

            }
            return result;

        }

        /// <summary>
        /// The new time is appended after a separator, except as the first entry.
        /// </summary>
        static void PushGameTimeInterval(float gameTimeInterval)
        {
            string timeIntervalStorage = User.GetTimeIntervalStorage();
            if (timeIntervalStorage == string.Empty)
            {
                timeIntervalStorage = gameTimeInterval.ToString();
            }
            else
            {

                timeIntervalStorage = timeIntervalStorage + CHAR_SPLIT + gameTimeInterval.ToString();
            }

            JBData.LocalData.Set(KEY_TIME_INTERVAL_STORAGE, timeIntervalStorage);

        }

        static string GetTimeIntervalStorage() {
            return JBData.LocalData.GetString(KEY_TIME_INTERVAL_STORAGE);

        }


    }
}
