/*
 * Static registry of the game's levels, holding a fixed play order, per-act checkpoint tables, the
 * levels already streamed in, and a demo-level list. The static constructor fills the order and
 * the tables and sums them, so every lookup is ready on first use. Callers walk the order with
 * GetNextLevel and GetPreviousLevel and map an act and chapter to a level with GetLevelName.
 * StreamLevel loads scenes additively and records each level, so a level is streamed at most once.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Synobex
{
    class LevelManager
    {
        /// <summary>
        /// Filled by StreamLevel and checked by IsLevelLoaded.
        /// </summary>
        static List<LevelName> loadedLevel = new List<LevelName>();
        private static LevelName[] levelOrder;
        /// <summary>
        /// Per-act checkpoint counts keyed by chapter; the tables for acts 2 and 3 start their keys
        /// at Chapter1 even where the level name starts at Chapter0.
        /// </summary>
        private static Dictionary<Chapter, int> act_1 = new Dictionary<Chapter, int>();
        private static Dictionary<Chapter, int> act_2 = new Dictionary<Chapter, int>();
        private static Dictionary<Chapter, int> act_3 = new Dictionary<Chapter, int>();
        /// <summary>
        /// Sum of all three act tables: 42 + 28 + 66 = 136 with the counts below.
        /// </summary>
        internal static int grandTotalCheckpoints { get; private set; }
        /// <summary>
        /// Checkpoint count per level, read by GetLastCheckPoint.
        /// </summary>
        private static Dictionary<LevelName, int> totalCheckPoints = new Dictionary<LevelName, int>();
        private static List<LevelName> demoLevel = new List<LevelName>();

        /// <summary>
        /// Order matters, because the sum reads the tables that SetCheckpoints fills.
        /// </summary>
        static LevelManager()
        {
            SetLevelOrder();
            SetCheckpoints();
            CalculateNumberOfCheckpoint();
        }

        private static void SetLevelOrder()
        {
            // The order runs across acts, so the level after Act1_Chapter4 is Act2_Chapter0.
            levelOrder = new LevelName[12];
            levelOrder[0] = LevelName.Act1_Chapter1;
            levelOrder[1] = LevelName.Act1_Chapter2;
            levelOrder[2] = LevelName.Act1_Chapter3;
            levelOrder[3] = LevelName.Act1_Chapter4;
            levelOrder[4] = LevelName.Act2_Chapter0;
            levelOrder[5] = LevelName.Act2_Chapter1;
            levelOrder[6] = LevelName.Act2_Chapter2;
            levelOrder[7] = LevelName.Act3_Chapter0;
            levelOrder[8] = LevelName.Act3_Chapter1;
            levelOrder[9] = LevelName.Act3_Chapter2;
            levelOrder[10] = LevelName.Act3_Chapter3;
            levelOrder[11] = LevelName.Act3_Chapter4;
        }

        // don't forget to update it accordingly! -dependent on Zone enum
        private static void SetCheckpoints()
        {
            // Each local feeds both its act table and totalCheckPoints, so changing a number here
            // updates both.
            int Act1_Chapter1 = 13;
            int Act1_Chapter2 = 6;
            int Act1_Chapter3 = 4;
            int Act1_Chapter4 = 19;
            act_1.Add(Chapter.Chapter1, Act1_Chapter1);
            act_1.Add(Chapter.Chapter2, Act1_Chapter2);
            act_1.Add(Chapter.Chapter3, Act1_Chapter3);
            act_1.Add(Chapter.Chapter4, Act1_Chapter4);
            totalCheckPoints.Add(LevelName.Act1_Chapter1, Act1_Chapter1);
            totalCheckPoints.Add(LevelName.Act1_Chapter2, Act1_Chapter2);
            totalCheckPoints.Add(LevelName.Act1_Chapter3, Act1_Chapter3);
            totalCheckPoints.Add(LevelName.Act1_Chapter4, Act1_Chapter4);

            int Act2_Chapter0 = 7;
            int Act2_Chapter1 = 9;
            int Act2_Chapter2 = 12;
            // Act 2 levels are keyed one chapter up, e.g. Act2_Chapter0 under Chapter1;
            // GetLevelName uses the same shift.
            act_2.Add(Chapter.Chapter1, Act2_Chapter0);
            act_2.Add(Chapter.Chapter2, Act2_Chapter1);
            act_2.Add(Chapter.Chapter3, Act2_Chapter2);
            totalCheckPoints.Add(LevelName.Act2_Chapter0, Act2_Chapter0);
            totalCheckPoints.Add(LevelName.Act2_Chapter1, Act2_Chapter1);
            totalCheckPoints.Add(LevelName.Act2_Chapter2, Act2_Chapter2);

            int Act3_Chapter0 = 12;
            int Act3_Chapter1 = 8;
            int Act3_Chapter2 = 14;
            int Act3_Chapter3 = 15;
            int Act3_Chapter4 = 17;
            // Act 3 uses the same one-step shift, giving five chapter keys.
            act_3.Add(Chapter.Chapter1, Act3_Chapter0);
            act_3.Add(Chapter.Chapter2, Act3_Chapter1);
            act_3.Add(Chapter.Chapter3, Act3_Chapter2);
            act_3.Add(Chapter.Chapter4, Act3_Chapter3);
            act_3.Add(Chapter.Chapter5, Act3_Chapter4);
            totalCheckPoints.Add(LevelName.Act3_Chapter0, Act3_Chapter0);
            totalCheckPoints.Add(LevelName.Act3_Chapter1, Act3_Chapter1);
            totalCheckPoints.Add(LevelName.Act3_Chapter2, Act3_Chapter2);
            totalCheckPoints.Add(LevelName.Act3_Chapter3, Act3_Chapter3);
            totalCheckPoints.Add(LevelName.Act3_Chapter4, Act3_Chapter4);
        }

        private static void CalculateNumberOfCheckpoint()
        {
            grandTotalCheckpoints = 0;
            grandTotalCheckpoints += CalculateCheckpointInAct(act_1);
            grandTotalCheckpoints += CalculateCheckpointInAct(act_2);
            grandTotalCheckpoints += CalculateCheckpointInAct(act_3);
            Logger.Info("Total checkpoints: " + grandTotalCheckpoints);
        }

        /// <summary>
        /// Adds up the values of one act's table, e.g. 13 + 6 + 4 + 19 = 42 for act 1.
        /// </summary>
        private static int CalculateCheckpointInAct(Dictionary<Chapter, int> act)
        {
            int count = 0;
            foreach( var pair in act) 
            {
                count += pair.Value;
            }
            return count;
        }

        /// <summary>
        /// Returns the stored dictionary itself, so changes made by a caller alter the table here;
        /// grandTotalCheckpoints is not recomputed.
        /// </summary>
        internal static Dictionary<Chapter, int> GetTotals_Act1()
        {
            return act_1;
        }
        internal static Dictionary<Chapter, int> GetTotals_Act2()
        {
            return act_2;
        }
        internal static Dictionary<Chapter, int> GetTotals_Act3()
        {
            return act_3;
        }

        internal static void AddToDemoLevel(LevelName levelName)
        {
            // The same level can be added twice; DemoLevelContains only checks presence.
            demoLevel.Add(levelName);
        }
        internal static bool DemoLevelContains(LevelName levelName)
        {
            return demoLevel.Contains(levelName);
        }

        internal static Zone GetLastCheckPoint(LevelName levelToLoad)
        {
            // The last checkpoint is the count minus one, cast to Zone; Act1_Chapter2 with 6
            // checkpoints gives Zone value 5. A level missing from the table throws
            // KeyNotFoundException.
            return (Zone)(totalCheckPoints[levelToLoad] - 1);

        }


        internal static bool LevelExist(LevelName levelName)
        {
            // Asks Unity whether a scene named after the enum value is in the build.
            bool exists = Application.CanStreamedLevelBeLoaded(levelName.ToString());
            if (exists) { return true; }
            Logger.Info("Level not in build! " + levelName);
            return false;
        }

        internal static AsyncOperation StreamLevel(LevelName levelName)
        {
            // Returns null for an already streamed level, so callers must check before waiting on
            // the result.
            if (IsLevelLoaded(levelName)) { return null; }
            // Recorded before the load completes, so a second request during loading is also
            // refused.
            loadedLevel.Add(levelName);
            Logger.Info("Streaming Level " + levelName);
            return Application.LoadLevelAdditiveAsync(levelName.ToString());
        }

        internal static bool IsLevelLoaded(LevelName levelName)
        {
            if (loadedLevel.Count > 0)
            {
                if (loadedLevel.Contains(levelName))
                {
                    Logger.Info("Level already Loaded " + levelName);
                    return true;
                }
            }
            return false;
        }



        internal static LevelName[] GetAllLevels()
        {
            return levelOrder;
        }

        internal static LevelName GetNextLevel(LevelName level)
        {
            int position = GetCurrentLevelOrder(level);
            // The last level maps to itself, so Act3_Chapter4 has no successor.
            if (position == levelOrder.Length-1) {
                return level; //the same
            }
            return levelOrder[position+1];
        }

        internal static LevelName GetPreviousLevel(LevelName level)
        {
            int position = GetCurrentLevelOrder(level);
            if (position == 0)
            {
                return level; //the same
            }
            return levelOrder[position - 1];
        }

        private static int GetCurrentLevelOrder(LevelName level)
        {
            for (int i = 0; i < levelOrder.Length; i++)
            {
                if (levelOrder[i] == level) {
                    return i;
                }
            }
            // A level missing from the order falls back to index 0, so its next level is
            // Act1_Chapter2.
            return 0;
        }

        /// <summary>
        /// Chapters of acts 2 and 3 map one step down to level names, e.g. Act2 with Chapter1 gives
        /// Act2_Chapter0.
        /// </summary>
        internal static LevelName GetLevelName(Act act, Chapter chapter)
        {
            switch (act)
            {
                case Act.Act1:
                    switch (chapter)
                    {
                        case Chapter.Chapter1:
                            return global::LevelName.Act1_Chapter1;
                        case Chapter.Chapter2:
                            return global::LevelName.Act1_Chapter2;
                        case Chapter.Chapter3:
                            return global::LevelName.Act1_Chapter3;
                        case Chapter.Chapter4:
                            return global::LevelName.Act1_Chapter4;
                    }
                    break;
                case Act.Act2:
                    switch (chapter)
                    {
                        case Chapter.Chapter1:
                            return global::LevelName.Act2_Chapter0;
                        case Chapter.Chapter2:
                            return global::LevelName.Act2_Chapter1;
                        case Chapter.Chapter3:
                            return global::LevelName.Act2_Chapter2;
                    }
                    break;
                case Act.Act3:
                    switch (chapter)
                    {
                        case Chapter.Chapter1:
                            return global::LevelName.Act3_Chapter0;
                        case Chapter.Chapter2:
                            return global::LevelName.Act3_Chapter1;
                        case Chapter.Chapter3:
                            return global::LevelName.Act3_Chapter2;
                        case Chapter.Chapter4:
                            return global::LevelName.Act3_Chapter3;
                        case Chapter.Chapter5:
                            return global::LevelName.Act3_Chapter4;
                    }
                    break;
            }

            // Any unmatched pair, such as Act2 with Chapter4, falls back to the first level.
            return global::LevelName.Act1_Chapter1;
        }
    }



}
