/*
 * Serializable data holder for saved settings and progress; collections such as bonuses, unlocked
 * levels and equipment are each stored as a single string.
 */
using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    [System.Serializable]
    public class ArmedFlyingRobotFrogSavedGame
    {
        public bool isVibrationAllowed;
        public bool isMute;
        public int currentLevel;
        public string bonuses;
        public string munitions;

        public int nbStars;
        public string unlockedLevels;
        public string beatenBosses;

        public string equipment;
        public string equipmentColors;
        public string unlockedPiecesOfStuff;
    }
}
