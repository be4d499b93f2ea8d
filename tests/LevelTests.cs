/*
 * Runs the gameplay scene end to end through the inherited Play helpers. Each fact sends text
 * commands with Do, lets game time pass with Program.Wait, and then checks the Screen text dump,
 * PlayerPrefs values and the GameplayDataHandler singleton. The static helpers are used in order.
 * Walker picks a lone townsperson. Fight angers it with three hits and waits for combat to start.
 * Evade then climbs until the round has ended. Evade only steers and starts nothing, so tests that
 * check a round's result call Fight first. Several tests put a goal into a mission slot with
 * MissionSlot and later read that slot's progress from DailyMissionHandler.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace BirdGame.Tests
{
    public class LevelTests : Play
    {
        /// <summary>
        /// The instance is read afresh on every access and never cached, so tests that reload the
        /// level still see whatever instance currently holds.
        /// </summary>
        static GameplayDataHandler Level { get { return GameplayDataHandler.instance; } }

        static GameplayEnemyHandler Walker()
        {
            // Takes the first enemy that is not in a group and whose name starts with Country_;
            // First throws if there is none, which fails the test.
            return Enemies().First(e => !e.fromGroup && e.enemyName.StartsWith("Country_"));
        }

        //Angers one walker and lets the countdown run out
        static GameplayEnemyHandler Fight()
        {
            GameplayEnemyHandler enemy = Walker();
            // Three hits is the count that EnemiesWalkAndGetAngryAfterEnoughHits shows is needed
            // to anger a lone enemy.
            for (int i = 0; i < 3; i++) { PoopOn(enemy); }
            // Polls in 0.02-second waits for at most 300 steps, about 6 seconds of game time, and
            // stops as soon as inCombat is true; if combat never starts, the loop just ends and
            // the caller's asserts report it.
            for (int frame = 0; frame < 300 && !Level.inCombat; frame++) { Do("wait 0.02"); }
            return enemy;
        }

        //Flies up and away from the throws until the round is over
        static void Evade()
        {
            // Holds the stick fully up for 16 seconds. The tests that follow expect the round to
            // be over with health still at 100, so the climb must outlast the round and stay clear
            // of every throw.
            Do("stick 0 1");
            Program.Wait(16);
            // Releasing the stick leaves the bird still for whatever the test checks next.
            Do("stick 0 0");
        }

        [Fact]
        public void LevelStartsWithTheChosenBirdAndMap()
        {
            // Start and two Next presses enter the level with the default bird and map; the first
            // visit shows the tutorial with time frozen at scale 0 until OK is pressed.
            Do("StartPressed", "Start_NextPressed", "Start_NextPressed");
            Assert.True(Level.ui_Tutorial.activeSelf);
            Assert.Equal(0, Time.timeScale);
            Do("Tutorial_OKPressed");
            Assert.Equal(1, Time.timeScale);
            string screen = Screen();
            Assert.Contains("Health: 100 HP", screen);
            Assert.Contains("Poop: 10", screen);
            Assert.Contains("Level: LVL 1", screen);
            Assert.Contains("MissionsTitle: Missions", screen);
            Assert.True(Level.ui_BirdControllers[0].activeSelf && !Level.ui_BirdControllers[1].activeSelf);
            Assert.Equal("Sparrow_1", Bird.GetComponent<SpriteRenderer>().sprite.name);
            Assert.Contains("Enemy Country_", screen);
            Assert.True(GameplayMusicHandler.instance.backgroundPlayer.isPlaying);
            // Leaves through the pause menu and starts again, so the final assert checks that the
            // tutorial shows only on the first visit.
            Do("Pause_TogglePressed", "Pause_ExitPressed", "StartPressed", "Start_NextPressed", "Start_NextPressed");
            Assert.False(Level.ui_Tutorial.activeSelf);
        }

        [Fact]
        public void LevelCountsArmorStomachAndTheirBoosts()
        {
            // Credit gives 5000 of the first currency and none of the second; items 1 and 4 are
            // bought, then chosen again from the nest and applied to armor and stomach.
            Credit(5000, 0);
            Do("ShopPressed false", "item 1", "Shop_BuyPressed 1", "item 4", "Shop_BuyPressed 1", "Shop_Exit");
            Do("NestPressed", "ShopPressed true", "item 1", "item 4", "Shop_Exit", "Nest_UpgradeBird armor", "Nest_UpgradeBird stomach", "GetMainMenu");
            EnterLevel();
            string screen = Screen();
            // With both upgrades, health reads 126 instead of 100 and poop capacity is 13 instead
            // of 10.
            Assert.Contains("Health: 126 HP", screen);
            Assert.Contains("Poop: 13", screen);
            Assert.True(Bird.transform.GetChild(2).gameObject.activeSelf);
            // Poop is already full at 13, so a normal food cannot raise it further and the count
            // stays at 13.
            Eat("Food_Normal");
            Assert.Equal(13, Level.poop);
        }

        [Fact]
        public void MissionsLoadInTheLevel()
        {
            EnterLevel();
            for (int i = 0; i < 3; i++)
            {
                // Each of the three daily slots needs a positive goal and must not yet be flagged
                // as completed.
                Assert.True(DailyMissionHandler.instance.currentMissionGoals[i] > 0);
                Assert.Equal(0, PlayerPrefs.GetInt("DailyMission_Completed_" + i));
            }
            Do("Pause_TogglePressed");
            // The regex only requires the goal's first digit to be nonzero, so any positive goal,
            // including one of two or more digits, passes.
            Assert.Matches("Progress0: 0 / [1-9]", Screen());
        }

        [Fact]
        public void FlyingMovesTheBirdCameraAndTerrain()
        {
            // The flying goal of 100000 is far beyond what nine seconds can reach, so the slot
            // stays open and its progress can still be read.
            MissionSlot(0, "fly", 100000);
            EnterLevel();
            Do("stick 1 0");
            Program.Wait(9);
            Do("stick 0 0");
            Assert.True(Bird.transform.position.x > 70);
            Assert.True(Camera.main.transform.position.x > 60);
            Assert.Equal(0.3f, Bird.transform.localScale.x);
            // Exactly two terrain pieces are expected to exist after the flight.
            Assert.Equal(2, Engine.objects.Count(o => o.GetComponent<GameplayTerrain>() != null));
            Assert.True(DailyMissionHandler.instance.currentMissionProgress[0] > 400);
            // Steering left flips the sprite by negating localScale.x from 0.3 to -0.3, and this
            // is checked at once, with no wait.
            Do("stick -1 0.5");
            Assert.Equal(-0.3f, Bird.transform.localScale.x);
        }

        [Fact]
        public void PoopingTakesAmmoWithACooldown()
        {
            EnterLevel();
            // Two presses back to back use only one poop, 10 to 9, because the second press falls
            // inside the cooldown.
            Do("key A", "key A");
            Assert.Equal(9, Level.poop);
            Assert.Contains("Poop at", Screen());
            // The 0.6-second wait clears the cooldown before the button is held.
            Program.Wait(0.6f);
            Do("jump down");
            Program.Wait(1);
            Do("jump up");
            int afterJump = Level.poop;
            // Holding the button for one second fires repeatedly, taking 9 down to somewhere from
            // 4 to 6; the range leaves room for frame timing.
            Assert.InRange(afterJump, 4, 6);
            // Holding the fart button for three seconds drains whatever is left to exactly 0.
            Do("Fart_PressedDown");
            Program.Wait(3);
            Do("Fart_Unpressed");
            Assert.Equal(0, Level.poop);
            Screen();
            Do("key A");
            // A press with no poop left plays the empty sound and leaves the count at 0.
            Assert.Contains("Sound: EmptyPoop", Screen());
            Assert.Contains("Poop: 0", Screen());
        }

        [Fact]
        public void PoopSplashesOnTheGround()
        {
            EnterLevel();
            // Placed low at x -30, the dropping reaches the ground within 1.2 seconds, leaving a
            // Splash object and no flying poop; one second later the splash is gone.
            Bird.transform.position = new Vector3(-30, -3);
            Do("key A");
            Program.Wait(1.2f);
            Assert.Contains(Engine.objects, o => o.name == "Splash");
            Assert.DoesNotContain("Poop at", Screen());
            Program.Wait(1);
            Assert.DoesNotContain(Engine.objects, o => o.name == "Splash");
        }

        [Fact]
        public void BoostSpeedsUpThenCoolsDown()
        {
            // The goal of 50 keeps the boost mission open, so progress can show that only one
            // boost counted.
            MissionSlot(1, "boost", 50);
            EnterLevel();
            Do("key S");
            // Boost raises speed from 8.5 to 12.75, which is 8.5 × 1.5, and disables the button.
            Assert.Equal(12.75f, GameplayBirdHandler.instance.speed);
            Assert.False(GameplayBirdHandler.instance.boostButton.interactable);
            Program.Wait(5.5f);
            Assert.Equal(8.5f, GameplayBirdHandler.instance.speed);
            // A second press during the cooldown has no effect, and speed stays at 8.5.
            Do("key S");
            Assert.Equal(8.5f, GameplayBirdHandler.instance.speed);
            // After 20 more seconds the button works again, and the mission has counted only the
            // one accepted boost.
            Program.Wait(20);
            Assert.True(GameplayBirdHandler.instance.boostButton.interactable);
            Assert.Equal(1, DailyMissionHandler.instance.currentMissionProgress[1]);
        }

        static void Eat(string type)
        {
            // Spawns one food from the first terrain's foodPrefab two units to the right of the
            // bird. The tag is set after Instantiate, so the test and not the prefab decides
            // whether the food is normal or poisoned; the short flight right then runs into it.
            GameObject food = UnityEngine.Object.Instantiate(Engine.objects.Select(o => o.GetComponent<GameplayTerrain>()).First(t => t != null).foodPrefab, Bird.transform.position + new Vector3(2, 0), Quaternion.identity);
            food.tag = type;
            Do("stick 1 0");
            Program.Wait(0.4f);
            Do("stick 0 0");
        }

        [Fact]
        public void FoodHealsAndPoisonHurts()
        {
            MissionSlot(0, "food", 10);
            EnterLevel();
            //High above the townsfolk, so no poop angers them
            Bird.transform.position = new Vector3(0, 1000);
            // Health drops from 100 to 50; poop is set to 3, and one press brings it to 2 before
            // eating.
            Level.SubstractHealth(50);
            Level.poop = 3;
            Do("key A");
            // One normal food takes health from 50 to 85 (+35) and poop from 2 to 7 (+5).
            Eat("Food_Normal");
            Assert.Contains("Health: 85 HP", Screen());
            Assert.Equal(7, Level.poop);
            Assert.Equal(1, DailyMissionHandler.instance.currentMissionProgress[0]);
            // A second normal food would give 7 + 5 = 12, but poop stops at its capacity of 10.
            Eat("Food_Normal");
            Assert.Equal(10, Level.poop);
            // Poisoned food leaves the display at 100 HP, tints the bird green and takes poop from
            // 10 to 9.
            Eat("Food_Poisoned");
            Assert.Contains("Health: 100 HP", Screen());
            Assert.Equal(Color.green, Bird.GetComponent<SpriteRenderer>().color);
            Assert.Equal(9, Level.poop);
            // Once the 30 seconds have passed, the poison has ended and the tint is white again,
            // and poop has fallen below 9.
            Program.Wait(30);
            Assert.False(Level.isPoisoned);
            Assert.Equal(Color.white, Bird.GetComponent<SpriteRenderer>().color);
            Assert.True(Level.poop < 9);
            Eat("Food_Poisoned");
            // While the bird is poisoned again, all poop is farted away; after the cooldown, a
            // press with nothing left must leave the health slider at least 10 lower.
            Do("Fart_PressedDown");
            Program.Wait(3);
            Do("Fart_Unpressed");
            float health = Level.healthSlider.value;
            Program.Wait(0.6f);
            Do("key A");
            Assert.True(Level.healthSlider.value <= health - 10);
        }

        [Fact]
        public void EnemiesWalkAndGetAngryAfterEnoughHits()
        {
            EnterLevel();
            GameplayEnemyHandler enemy = Walker();
            // The mission type follows the enemy's kind, so the three hits count toward whichever
            // poop mission applies.
            MissionSlot(0, enemy.isAnimal ? "animalpoop" : "poop", 50);
            Vector3 start = enemy.transform.position;
            // Half a second is enough for the walker to change x on its own.
            Program.Wait(0.5f);
            Assert.NotEqual(start.x, enemy.transform.position.x);
            // Two hits leave the enemy calm; the third angers it, adds it to combat_ActiveEnemies
            // and brings the mission to 3.
            PoopOn(enemy);
            PoopOn(enemy);
            Assert.DoesNotContain("(angry)", Screen());
            PoopOn(enemy);
            Assert.Contains("Enemy " + enemy.enemyName + " (angry) at", Screen());
            Assert.Contains(enemy, Level.combat_ActiveEnemies);
            Assert.Equal(3, DailyMissionHandler.instance.currentMissionProgress[0]);
        }

        [Fact]
        public void AGroupAngersTogether()
        {
            EnterLevel();
            GameplayEnemyHandler[] group = Enemies().Where(e => e.fromGroup).ToArray();
            // The level is expected to spawn exactly one group with two members.
            Assert.Equal(2, group.Length);
            //Each member stands with its feet at its own spawn point and shows its idle sprite; the prefab is untouched
            GameplayGroupEnemyHandler handler = group[0].myGroup;
            for (int i = 0; i < handler.myEnems.Count; i++)
            {
                GameplayEnemyHandler member = handler.myEnems[i];
                Bounds box = member.GetComponent<BoxCollider2D>().bounds;
                Assert.Equal(handler.spawnPoints[i].position, box.center - new Vector3(0, box.extents.y));
                Assert.Equal(member.idleSprite, member.GetComponent<SpriteRenderer>().sprite);
                // The prefab loaded from Resources must still have no sprite, so giving each
                // member its idle sprite did not write into the shared asset.
                Assert.Null(Resources.Load<GameObject>("EnemyPrefabs/Country/" + member.enemyName + "/" + member.enemyName).GetComponent<SpriteRenderer>().sprite);
            }
            // Hitting only one member three times angers the whole group, and every member must
            // then move at speed 3 or more.
            for (int i = 0; i < 3; i++) { PoopOn(group[0]); }
            Assert.All(group, member => Assert.Contains(member, Level.combat_ActiveEnemies));
            Assert.All(group, member => Assert.True(member.speed >= 3));
        }

        [Fact]
        public void APoopedCarLetsOutAnAngryMan()
        {
            EnterLevel();
            // The car spawns at x -100 at height -9; after 0.1 seconds the pattern accepts -100.x
            // or -99.x, so it has moved at most about one unit.
            GameObject car = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("EnemyPrefabs/Special/Car"), new Vector3(-100, -9), Quaternion.identity);
            Program.Wait(0.1f);
            Assert.Matches(@"Car at \(-(99|100)\.\d, -9\.0\)", Screen());
            for (int i = 0; i < 3; i++)
            {
                // Each drop starts 2.5 above the car's current position, so it lands even though
                // the car is moving; the 0.6-second wait covers the poop cooldown.
                Bird.transform.position = car.transform.position + new Vector3(0, 2.5f);
                Do("key A");
                Program.Wait(0.6f);
            }
            Assert.Contains(Level.combat_ActiveEnemies, e => e.enemyName == "City_Man");
            // The three hits on the car earn exactly 45 XP in total.
            Assert.Equal(45, PlayerPrefs.GetInt("Sparrow_XP"));
        }

        [Fact]
        public void OnBeachTheOldmanAndEnemiesStandOnTheScreen()
        {
            Credit(25000, 0);
            // The credit pays for the second map, which is chosen and bought before the level
            // starts.
            Do("StartPressed", "Start_NextPressed", "level 2", "Map_BuyLevel 0", "Start_NextPressed", "Tutorial_OKPressed");
            GameplayTerrain middle = Engine.objects.Select(o => o.GetComponent<GameplayTerrain>()).First(t => t != null);
            // Re-initialises the first terrain up to 20 times until an Oldman exists; if none
            // appears, First below throws.
            for (int i = 0; i < 20 && !Enemies().Any(e => e.enemyName == "Oldman"); i++) { middle.Initialize(); }
            Program.Wait(0.1f);
            GameplayEnemyHandler oldman = Enemies().First(e => e.enemyName == "Oldman");
            // The Oldman must stand at exactly the same height as a Beach_ enemy.
            Assert.Equal(Enemies().First(e => e.enemyName.StartsWith("Beach_")).transform.position.y, oldman.transform.position.y);
            foreach (GameObject thing in Enemies().Select(e => e.gameObject).Concat(GameObject.FindGameObjectsWithTag("Food_Normal")).Concat(GameObject.FindGameObjectsWithTag("Food_Poisoned")))
            {
                // Every enemy and every food, whether normal or poisoned, must fall within the
                // screen's vertical range.
                Assert.InRange(Camera.main.WorldToScreenPoint(thing.transform.position).y, 0, UnityEngine.Screen.height);
            }
        }

        [Fact]
        public void OnlyBirdsTwoAndThreeStealFood()
        {
            // Only the second currency is credited, 150, enough for the nest purchase.
            Credit(0, 150);
            MissionSlot(2, "stealfood", 5);
            // Bird 2 is selected, bought and selected again, so it is the bird taken into the
            // level.
            Do("NestPressed", "bird 2", "Nest_BuyBird 1", "bird 2", "GetMainMenu");
            EnterLevel();
            Level.SubstractHealth(50);
            GameplayEnemyHandler enemy = Enemies().First(e => e.hasFood && !e.fromGroup);
            Bird.transform.position = enemy.transform.position;
            Program.Wait(0.1f);
            Assert.False(enemy.hasFood);
            // Single with an expected value checks that this enemy appears in the combat list
            // exactly once.
            Assert.Single(Level.combat_ActiveEnemies, enemy);
            // The steal heals the bird up to 140 HP and counts 1 toward the food-stealing mission.
            Assert.Contains("Health: 140 HP", Screen());
            Assert.Equal(1, DailyMissionHandler.instance.currentMissionProgress[2]);
        }

        [Fact]
        public void CombatRoundPaysGoldAndXP()
        {
            MissionSlot(1, "evade", 10);
            EnterLevel();
            Fight();
            Assert.True(Level.inCombat);
            Assert.True(Level.combat_TimerText.gameObject.activeSelf);
            Evade();
            Assert.Contains("Health: 100 HP", Screen());
            Assert.True(Level.win_Menu.activeSelf);
            // An escape without damage pays 30 gold and 50 XP, and both saved totals rise from
            // zero to exactly these amounts.
            Assert.Contains("GoldPrize: 30", Screen());
            Assert.Contains("XPPrize: 50", Screen());
            Assert.Equal(30, Gold);
            Assert.Equal(50, PlayerPrefs.GetInt("Sparrow_XP"));
            Assert.Equal(1, DailyMissionHandler.instance.currentMissionProgress[1]);
            // Closing the win menu hides it and restores a time scale of 1.
            Do("Win_OKPressed");
            Assert.False(Level.win_Menu.activeSelf);
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void KillingTheEnemyEndsTheRound()
        {
            EnterLevel();
            GameplayEnemyHandler enemy = Fight();
            int hits = 0;
            // Hits are capped at 8 in case the enemy never dies; a destroyed Unity object compares
            // equal to null, which ends the loop.
            while (enemy != null && hits++ < 8) { PoopOn(enemy); }
            // The check uses == so that Unity's destroyed-object comparison applies.
            Assert.True(enemy == null);
            Assert.True(Level.win_Menu.activeSelf);
            //50 for the anger and 20 for each of the five hits past the limit, the killing one too
            Assert.Contains("XPPrize: 150", Screen());
            //The prize, and 20 more for each hit while the round runs (four on this enemy, any on a passer-by)
            int xp = PlayerPrefs.GetInt("Sparrow_XP");
            // The least possible total is 150 + 4 × 20 = 230; one extra passer-by hit would make
            // 250, which still passes the modulo check.
            Assert.True(xp >= 230 && (xp - 150) % 20 == 0);
        }

        [Fact]
        public void SeveralEnemiesAndAnXPBoostPayMore()
        {
            // The XP boost flag is set before EnterLevel.
            PlayerPrefs.SetInt("XPBoost_boosted", 1);
            EnterLevel();
            GameplayEnemyHandler[] group = Enemies().Where(e => e.fromGroup).ToArray();
            for (int i = 0; i < 3; i++) { PoopOn(group[0]); }
            Program.Wait(3.5f);
            Evade();
            // Two angered enemies with the boost pay 80 gold and 200 XP, against 30 gold and 50 XP
            // for one enemy without it.
            Assert.Contains("GoldPrize: 80", Screen());
            Assert.Contains("XPPrize: 200", Screen());
        }

        [Fact]
        public void LevelUpCarriesXPOverAndUnlocksTheNextBird()
        {
            Do("NestPressed", "GetMainMenu");
            // The bird is set to level 4 with 480 XP and saved, so the round's 50 XP brings it to
            // 530.
            DataHandler.selectedBird.birdLevel = 4;
            DataHandler.selectedBird.birdXP = 480;
            MissionSlot(1, "levelup", 3);
            DataSaver.instance.Save(null);
            EnterLevel();
            Fight();
            Evade();
            // The 500-XP threshold is crossed, leaving 530 - 500 = 30 carried into level 5, whose
            // threshold is 750.
            Assert.Equal(5, PlayerPrefs.GetInt("Sparrow_Level"));
            Assert.Equal(30, PlayerPrefs.GetInt("Sparrow_XP"));
            Assert.Equal(750, PlayerPrefs.GetInt("Sparrow_NextLevelXP"));
            Assert.Contains("Level: LVL 5", Screen());
            // Reaching level 5 unlocks both Pigeon and the City map.
            Assert.Equal("Unlocked", PlayerPrefs.GetString("Pigeon_IsUnlocked"));
            Assert.Equal("Unlocked", PlayerPrefs.GetString("City_Lock"));
            Assert.Equal(1, DailyMissionHandler.instance.currentMissionProgress[1]);
            Do("Win_OKPressed", "Pause_TogglePressed", "Pause_ExitPressed", "NestPressed", "bird 1");
            // The nest page for bird 1 now shows a Skills section.
            Assert.Contains("[Skills]", Screen());
        }

        [Fact]
        public void DeathShowsItsMenuAndClearsSavedValues()
        {
            EnterLevel();
            Do("key A", "Pause_TogglePressed", "Pause_ExitPressed");
            // One press followed by exiting writes the saved poop value.
            Assert.True(PlayerPrefs.HasKey("Sparrow_PoopValue"));
            EnterLevel();
            // Console output is captured to catch the ad line printed at death, and the old writer
            // is restored before the asserts run.
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            Fight();
            // Fifteen seconds of combat without evading lets the angered enemy kill the bird.
            Program.Wait(15);
            Console.SetOut(console);
            Assert.True(Level.isDead);
            Assert.True(Level.death_Menu.activeSelf);
            Assert.Contains("[ad: video]", output.ToString());
            // Death removes both the saved poop value and the saved health value.
            Assert.False(PlayerPrefs.HasKey("Sparrow_PoopValue") || PlayerPrefs.HasKey("Sparrow_HealthValue"));
            // Option 1 reloads scene 1 at full health; option 2, after a second death, returns to
            // scene 0.
            Do("DeathUIHandler 1");
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.Contains("Health: 100 HP", Screen());
            Fight();
            Program.Wait(15);
            Do("DeathUIHandler 2");
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void PauseShowsMissionsAndExitSaves()
        {
            EnterLevel();
            Do("key A", "Pause_TogglePressed");
            Assert.Equal(0, Time.timeScale);
            Assert.True(Level.pause_missionPanel.activeSelf);
            // The pause panel shows slot 0's title as stored in PlayerPrefs.
            Assert.Contains("Mission0: " + PlayerPrefs.GetString("DailyMission_RightTitle_0"), Screen());
            Do("Pause_TogglePressed");
            Assert.False(Level.pause_Menu.activeSelf);
            // Exiting returns to scene 0 and saves poop at 9 after the one press; entering the
            // level again restores 9.
            Do("Pause_TogglePressed", "Pause_ExitPressed");
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(9, PlayerPrefs.GetInt("Sparrow_PoopValue"));
            EnterLevel();
            Assert.Equal(9, Level.poop);
        }

        [Fact]
        public void PauseSaysWhenAllMissionsAreDone()
        {
            EnterLevel();
            // The completion flags are set after loading, and the pause menu must pick them up
            // when it opens.
            for (int i = 0; i < 3; i++) { PlayerPrefs.SetInt("DailyMission_Completed_" + i, 1); }
            Do("Pause_TogglePressed");
            Assert.Contains("AllDoneText: Come back tomorrow for new daily missions!", Screen());
            Assert.False(Level.pause_missionPanel.activeSelf);
        }

        [Fact]
        public void MissionsSpeakTheChosenLanguage()
        {
            Do("OptionsPressed", "language Spanish", "GetMainMenu");
            EnterLevel();
            Assert.Contains("MissionsTitle: Misiones", Screen());
            DailyMissionHandler missions = DailyMissionHandler.instance;
            // Mission texts are templates with a NUMBER placeholder.
            Assert.Equal("Come NUMBER trozos de comida", missions.missions[0]);
            // The current title is the template for the saved mission ID, with NUMBER replaced by
            // that slot's goal.
            Assert.Equal(missions.missions[PlayerPrefs.GetInt("DailyMission_ID_0")].Replace("NUMBER", missions.currentMissionGoals[0].ToString()), missions.currentMissionTitles[0]);
        }

        [Fact]
        public void LevelAdsPayADiamondAndEnemiesAskForBanners()
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // Output is captured across loading and the ad press, so both the banner line and the
            // rewarded video line can be found in it.
            Console.SetOut(output);
            EnterLevel();
            Do("Pause_TogglePressed", "Ad_Input");
            Console.SetOut(console);
            // Watching the rewarded ad from the pause menu pays exactly one diamond.
            Assert.Equal(1, Diamonds);
            Assert.Contains("[banner ad: TOP]", output.ToString());
            Assert.Contains("[ad: rewardedVideo]", output.ToString());
        }

        [Fact]
        public void SceneryMovesAndMusicFollowsCombat()
        {
            EnterLevel();
            Transform sun = Engine.objects.First(o => o.name == "Sun").transform;
            Transform cloud = Engine.objects.First(o => o.name == "Cloud").transform;
            Quaternion turned = sun.rotation;
            Vector3 crossed = cloud.position;
            Program.Wait(1);
            // After one second the sun has turned and the cloud has moved along x only, while its
            // height stays the same.
            Assert.NotEqual(turned, sun.rotation);
            Assert.NotEqual(crossed.x, cloud.position.x);
            Assert.Equal(crossed.y, cloud.position.y);
            GameplayMusicHandler music = GameplayMusicHandler.instance;
            // Background and combat music are never expected to play together: combat swaps them,
            // and the end of the round swaps them back.
            Assert.True(music.backgroundPlayer.isPlaying && !music.combatPlayer.isPlaying);
            Fight();
            Assert.True(music.combatPlayer.isPlaying && !music.backgroundPlayer.isPlaying);
            Evade();
            Assert.True(music.backgroundPlayer.isPlaying && !music.combatPlayer.isPlaying);
        }
    }
}
