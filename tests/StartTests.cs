/*
 * Checks a first boot on empty prefs: only the first bird and map unlocked, other birds null and
 * maps Locked, three missions with positive goals, and the main menu showing its tutorial with
 * music playing.
 */
using UnityEngine;
using Xunit;

namespace BirdGame.Tests
{
    public class StartTests : Play
    {
        [Fact]
        public void FirstStartCreatesBirdsMapsAndMissions()
        {
            Assert.Equal(new[] { "Unlocked", null, null, null }, DataBirds.instance.birdList.ConvertAll(b => b.isUnlocked).ToArray());
            Assert.Equal(new[] { "Unlocked", "Locked", "Locked" }, DataLevels.instance.levelList.ConvertAll(l => l.isUnlocked).ToArray());
            for (int i = 0; i < 3; i++) { Assert.True(DailyMissionHandler.instance.currentMissionGoals[i] > 0); }
            Assert.Equal(1, PlayerPrefs.GetInt("DailyMission"));
            string screen = Screen();
            Assert.Contains("StartLabel: Start", screen);
            Assert.Contains("[MainMenuTutorial]", screen);
            Assert.True(MainMenuHandler.instance.audio_MusicSource.isPlaying);
        }
    }
}
