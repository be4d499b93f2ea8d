using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BirdGame;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BirdGame.Tests
{
    /// <summary>
    /// Each test starts the game with empty prefs of its own and plays it through the start's
    /// typed commands.
    /// </summary>
    public abstract class Play : IDisposable
    {
        protected readonly string prefs = Path.GetTempFileName();

        protected Play()
        {
            File.Delete(prefs);
            UnityEngine.Purchasing.StandInStore.paysForTest = false;
            UnityEngine.Random.InitState(7);
            Boot();
        }

        //A new run of the game: its statics start empty, as in a new process
        void Boot()
        {
            DataHandler.selectedBird = null;
            typeof(CompleteProject.Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Game.Boot(prefs);
            Program.Wait(1);
        }

        public void Dispose()
        {
            File.Delete(prefs);
        }

        protected static void Do(params string[] commands)
        {
            foreach (string command in commands) { Program.Command(command); }
        }

        protected static string Screen()
        {
            return Program.Show();
        }

        //Quits and starts again from the same prefs file
        protected void Restart()
        {
            Do("quit");
            Boot();
        }

        protected static int Gold { get { return DataHandler.instance.credits[0]; } }
        protected static int Diamonds { get { return DataHandler.instance.credits[1]; } }

        protected static void Credit(int gold, int diamonds)
        {
            DataHandler.instance.AddCredits(0, gold);
            DataHandler.instance.AddCredits(1, diamonds);
        }

        //Guided start into the level with the shown bird and map, tutorial closed
        protected static void EnterLevel()
        {
            Do("StartPressed", "Start_NextPressed", "Start_NextPressed");
            if (GameplayDataHandler.instance.ui_Tutorial.activeSelf) { Do("Tutorial_OKPressed"); }
            Program.Wait(1);
        }

        protected static GameObject Bird { get { return GameplayDataHandler.instance.bird; } }

        protected static GameplayEnemyHandler[] Enemies()
        {
            return GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<GameplayEnemyHandler>()).Where(e => e != null).ToArray();
        }

        //Holds the bird still just above a walking enemy and poops on it, once
        protected static void PoopOn(GameplayEnemyHandler enemy)
        {
            Bird.transform.position = enemy.transform.position + new Vector3(0, 1.8f);
            Do("key A");
            Program.Wait(0.6f);
        }

        //Sets a daily mission slot as a saved one, in prefs and in memory
        protected static void MissionSlot(int slot, string type, int goal)
        {
            PlayerPrefs.SetString("DailyMission_Type_" + slot, type);
            PlayerPrefs.SetInt("DailyMission_Goal_" + slot, goal);
            PlayerPrefs.SetInt("DailyMission_Progress_" + slot, 0);
            PlayerPrefs.SetInt("DailyMission_Completed_" + slot, 0);
            DailyMissionHandler.instance.currentMissionGoals[slot] = goal;
            DailyMissionHandler.instance.currentMissionProgress[slot] = 0;
        }
    }
}
