using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Keeps the pieces of stuff the player has unlocked, the equipment the frog wears and their
    /// colours, as the saved game carries them (JSON text). The jumping equipment is worn while the
    /// frog jumps.
    /// </summary>
    public class StuffManager : Singleton<StuffManager>
    {
        [System.Serializable]
        private class StuffList
        {
            public List<string> items = new List<string>();
        }

        private StuffList unlockedPieces = new StuffList();
        private StuffList equipment = new StuffList();
        private StuffList colors = new StuffList();

        internal bool isInitialized = false;
        internal bool isJumpingEquipment = false;

        protected StuffManager() { } // to avoid the constructor of singleton instance to be called

        /// <summary>
        /// Must match the ProgressOnLoad calls made in Start.
        /// </summary>
        internal int GetInitialLoadingEventsNumber()
        {
            return 1;
        }

        private IEnumerator Start()
        {
            // The saved game is read by the SavedGameManager; its last restored state is taken
            // from there, as the LevelSelector does for its own part.
            yield return new WaitUntil(() => Singleton<SavedGameManager>.Instance.isInitialized && Singleton<LoadingScreen>.Instance.isInitialized);

            var lastRestoredSavedGame = Singleton<SavedGameManager>.Instance.GetLastRestoredSavedGame();
            if (lastRestoredSavedGame != null)
            {
                unlockedPieces = FromJson(lastRestoredSavedGame.unlockedPiecesOfStuff);
                equipment = FromJson(lastRestoredSavedGame.equipment);
                colors = FromJson(lastRestoredSavedGame.equipmentColors);
            }

            Singleton<LoadingScreen>.Instance.ProgressOnLoad(1);
            isInitialized = true;
        }

        private static StuffList FromJson(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return new StuffList();
            }
            return JsonUtility.FromJson<StuffList>(json) ?? new StuffList();
        }

        internal void SetJumpingEquipment()
        {
            isJumpingEquipment = true;
        }

        internal void UnsetJumpingEquipment()
        {
            isJumpingEquipment = false;
        }

        internal void ClearUnlockedPiecesOfStuff()
        {
            unlockedPieces.items.Clear();
        }

        internal void ClearEquipment()
        {
            equipment.items.Clear();
            colors.items.Clear();
        }

        internal string GetJsonUnlockedPieces()
        {
            return JsonUtility.ToJson(unlockedPieces);
        }

        internal string GetJsonEquipment()
        {
            return JsonUtility.ToJson(equipment);
        }

        internal string GetJsonColors()
        {
            return JsonUtility.ToJson(colors);
        }
    }
}
