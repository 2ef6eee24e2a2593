// Stand-in for the Mad Level Manager asset, which no package registry serves: the level the level
// select started, and the completed levels, kept in PlayerPrefs.
using UnityEngine;

namespace MadLevelManager
{
    public static class MadLevel
    {
        /// <summary>
        /// Set by the host as the level select would.
        /// </summary>
        public static string arguments;

        public static string currentLevelName;
    }

    public static class MadLevelProfile
    {
        public static void SetCompleted(string levelName, bool value)
        {
            PlayerPrefs.SetInt("completed " + levelName, value ? 1 : 0);
        }

        public static bool IsCompleted(string levelName)
        {
            return PlayerPrefs.GetInt("completed " + levelName) == 1;
        }
    }
}
