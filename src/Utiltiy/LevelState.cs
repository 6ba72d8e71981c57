/*
 * Static level-wide state shared between scripts: the current level number, a guide target
 * position, a cleared flag, whether the guide arrow is needed, vehicle flags and a fail counter.
 * As static fields, the values persist across scene loads until these methods change them.
 */
using UnityEngine;

namespace Utiltiy
{
    public static class LevelState
    {

        private static bool level;
        /// <summary>
        /// Changed only through increasefailCounter and resetfailCounter.
        /// </summary>
        private static int failCounter;
       
        public static bool bike;
        public static bool vehicle;

        public static int CurrentLevel;
        public static Vector3 pointer;
        public static void MakelevelCleared()
        {
            level = true;
        }
        public static void levelUncleared()
        {
            level = false;
        }
        public static bool levelCleared()
        {
            return level;
        }
        /// <summary>
        /// Starts true; TriggerLevelEnd clears it through ArrowNotNeeded when the player reaches
        /// one of its triggers.
        /// </summary>
        public static bool needarrow = true;
        public static bool isArrowNeeded()
        {
            return needarrow;
        }

        public static void makeArrowNeeded()
        {
            needarrow = true;
        }

        public static void ArrowNotNeeded()
        {
            needarrow = false;
        }

        public static void increasefailCounter()
        {
            failCounter++;
        }
        public static int getfailCounter()
        {
            return failCounter;
        }
        public static void resetfailCounter()
        {
            failCounter = 0;
        }


    }



}
