/*
 * Drives the main menu through typed commands, each naming a button handler or a key, then checks
 * the screen text, active menu objects, saved prefs and credits. Each test inherits from Play,
 * which boots the game on an empty prefs file of its own. So every test starts on the main menu
 * with no gold or diamonds and freshly rolled daily missions. Credit and MissionSlot prepare funds
 * and a mission slot before the commands run. Restart quits and boots again on the same prefs file
 * to check what was saved.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

namespace BirdGame.Tests
{
    public class MenuTests : Play
    {
        static MainMenuHandler Menu { get { return MainMenuHandler.instance; } }

        [Fact]
        public void MenusSwitchAndQuitSaves()
        {
            // ShopPressed true opens the shop from the nest and ShopPressed false opens it from
            // the main menu; Shop_Exit returns to whichever menu it came from.
            Do("NestPressed");
            Assert.True(Menu.nestMenu.activeSelf && !Menu.mainMenu.activeSelf);
            Do("ShopPressed true");
            Assert.True(Menu.shopMenu.activeSelf && !Menu.nestMenu.activeSelf);
            Do("Shop_Exit");
            Assert.True(Menu.nestMenu.activeSelf);
            Do("GetMainMenu", "MapPressed");
            Assert.True(Menu.mapMenu.activeSelf && !Menu.mainMenu.activeSelf);
            Do("GetMainMenu", "OptionsPressed");
            Assert.True(Menu.optionMenu.activeSelf && !Menu.mainMenu.activeSelf);
            Do("GetMainMenu", "ShopPressed false", "Shop_Exit");
            Assert.True(Menu.mainMenu.activeSelf && !Menu.shopMenu.activeSelf);
            // key S adds 500 gold, as ExtrasPayAndWipe shows, so QuitPressed has a balance to
            // write; the prefs file holds it as the key, a tab and the value.
            Do("key S", "QuitPressed");
            Assert.True(Engine.quit);
            Assert.Contains("Credits_0\t500", File.ReadAllText(prefs));
        }

        [Fact]
        public void GuidedStartReachesTheLevel()
        {
            // Each guided step shows its own Next button, index 0 in the nest and 1 on the map;
            // the second Start_NextPressed loads build index 1 with the first bird and map
            // selected.
            Do("StartPressed");
            Assert.True(Menu.nestMenu.activeSelf && Menu.start_NextButtons[0].activeSelf);
            Do("Start_NextPressed");
            Assert.True(Menu.mapMenu.activeSelf && Menu.start_NextButtons[1].activeSelf);
            Do("Start_NextPressed");
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal("Sparrow", DataHandler.selectedBird.birdName);
            Assert.Equal("Country", DataHandler.selectedLevel.levelName);
        }

        [Fact]
        public void NestShowsUnlockedAndLockedBirds()
        {
            Do("NestPressed");
            string screen = Screen();
            Assert.Contains("BirdTitle: Sparrow [1]", screen);
            Assert.Contains("XP: 0 XP / 500 XP", screen);
            Assert.Contains("Agility: Agility (0)", screen);
            Assert.Contains("AgilityCost: 100", screen);
            Assert.Contains("    Health: 100", screen);
            // Stepping to a locked bird shows a black icon and its gold and diamond prices instead
            // of the skills block.
            Do("Nest_ChangeBird true");
            screen = Screen();
            Assert.Contains("[BirdIcon Pigeon_0 (black)]", screen);
            Assert.Contains("GoldPrice: 5000", screen);
            Assert.Contains("DiamondPrice: 50", screen);
            Assert.DoesNotContain("[Skills]", screen);
            // Two steps back from Pigeon pass Sparrow and wrap to the last of the four birds; bird
            // 0 jumps straight to the first.
            Do("Nest_ChangeBird false", "Nest_ChangeBird false");
            Assert.Contains("BirdTitle: Pterodactyl [1]", Screen());
            Do("bird 0");
            Assert.Contains("BirdTitle: Sparrow [1]", Screen());
        }

        [Fact]
        public void NestTutorialShowsOnTheFirstVisit()
        {
            Do("NestPressed");
            Assert.True(Menu.tutorial_Nest.activeInHierarchy);
        }

        [Fact]
        public void BuyingABirdWithGoldOpensItsMap()
        {
            // The first Nest_BuyBird 0 runs with no gold, so the Pigeon stays null rather than
            // Locked; after crediting exactly 5000 it unlocks, leaves 0 and also unlocks the City
            // map.
            Do("NestPressed", "Nest_ChangeBird true", "Nest_BuyBird 0");
            Assert.Null(DataBirds.instance.birdList[1].isUnlocked);
            Credit(5000, 0);
            Do("Nest_BuyBird 0");
            Assert.Equal("Unlocked", DataBirds.instance.birdList[1].isUnlocked);
            Assert.Equal(0, Gold);
            Assert.Contains("BirdTitle: Pigeon [1]", Screen());
            Assert.Contains("    Gold: 0", Screen());
            Assert.Equal("Unlocked", PlayerPrefs.GetString("City_Lock"));
        }

        [Fact]
        public void BuyingABirdWithDiamondsOpensItsMap()
        {
            // One diamond short: 149 fails, and adding 1 makes the 150 that buying bird 2 with
            // diamonds takes, leaving 0 and opening the Beach map.
            Credit(0, 149);
            Do("NestPressed", "bird 2", "Nest_BuyBird 1");
            Assert.Null(DataBirds.instance.birdList[2].isUnlocked);
            Credit(0, 1);
            Do("Nest_BuyBird 1");
            Assert.Equal("Unlocked", DataBirds.instance.birdList[2].isUnlocked);
            Assert.Equal(0, Diamonds);
            Assert.Contains("BirdTitle: Seagull [1]", Screen());
            Assert.Contains("    Diamonds: 0", Screen());
            Assert.Equal("Unlocked", DataLevels.instance.levelList[2].isUnlocked);
            Assert.Equal("Unlocked", PlayerPrefs.GetString("Beach_Lock"));
        }

        [Fact]
        public void UpgradesCostMoreEachLevelUpToTen()
        {
            // Worked numbers: levels 1 to 9 cost 100 up to 500 in steps of 50, 2700 in all, and
            // level 10 costs 600, so 3300 of the 4000; the eleventh press pays 0 at the cap of 10.
            Credit(4000, 0);
            // Goal 50 keeps the slot open so progress can be read; only the ten paid upgrades
            // count, ending at 10.
            MissionSlot(1, "upgrade", 50);
            Do("NestPressed");
            int[] paid = new int[11];
            for (int i = 0; i < 11; i++)
            {
                int before = Gold;
                Do("Nest_UpgradeBird agility");
                paid[i] = before - Gold;
            }
            Assert.Equal(new[] { 100, 150, 200, 250, 300, 350, 400, 450, 500, 600, 0 }, paid);
            Assert.Equal(10, DataHandler.selectedBird.attributeLevels[0]);
            Assert.Contains("AgilityCost: Max!", Screen());
            Assert.False(Menu.nest_AttributesPlusButtons[0].activeSelf);
            Assert.Equal(10, DailyMissionHandler.instance.currentMissionProgress[1]);
        }

        [Fact]
        public void ShopListsAllItemsOrOneCategory()
        {
            Credit(400, 0);
            Do("ShopPressed false");
            // Switching category narrows shopItemList itself from 15 to the three hats, and buying
            // keeps that filtered list, now marking the top hat bought.
            Assert.Equal(15, DataShop.instance.shopItemList.Count);
            Assert.Contains("item 0: Sunglasses", Screen());
            Do("Shop_CategorySwitch Hats");
            Assert.Equal(new[] { "hat01", "hat08", "hat09" }, DataShop.instance.shopItemList.Select(i => i.itemID).ToArray());
            Do("item 0", "Shop_BuyPressed 1");
            Assert.Contains("item 0: Top hat (bought)", Screen());
            Assert.Equal(3, DataShop.instance.shopItemList.Count);
        }

        [Fact]
        public void ItemPromptShowsNameBoostAndPrices()
        {
            Do("ShopPressed false", "item 1");
            string screen = Screen();
            Assert.Contains("ItemTitle: Top hat\nArmor +15%", screen.Replace("\r", ""));
            Assert.Contains("GoldPrice: 400", screen);
            Assert.Contains("DiamondPrice: 4", screen);
            // An in-game item shows gold and diamond prices without the real currency block; item
            // 14 switches the prompt to the real currency menu.
            Assert.DoesNotContain("[RealCurrency]", screen);
            Do("item 14");
            Assert.Contains("DollarPrice: $ 1.99", Screen());
            Assert.True(Menu.shop_RealCurrencyMenu.activeSelf && !Menu.shop_InGameCurrencyMenu.activeSelf);
        }

        [Fact]
        public void BuyingAnAddOnNeedsTheFunds()
        {
            MissionSlot(2, "addons", 5);
            // With no funds the buy fails and the prompt stays open. Shop_BuyPressed 1 pays in
            // gold and 2 in diamonds: 4 diamonds less the sunglasses leave 1, so they cost 3.
            Do("ShopPressed false", "item 1", "Shop_BuyPressed 1");
            Assert.Equal(0, PlayerPrefs.GetInt("hat01_Unlocked"));
            Assert.True(Menu.shop_ItemPrompt.activeSelf);
            Credit(400, 4);
            Do("Shop_BuyPressed 1");
            Assert.Equal(1, PlayerPrefs.GetInt("hat01_Unlocked"));
            Assert.Equal(0, Gold);
            Assert.False(Menu.shop_ItemPrompt.activeSelf);
            Do("item 0", "Shop_BuyPressed 2");
            Assert.Equal(1, PlayerPrefs.GetInt("glasses01_Unlocked"));
            Assert.Equal(1, Diamonds);
            Assert.Equal(2, DailyMissionHandler.instance.currentMissionProgress[2]);
        }

        [Fact]
        public void StoreAnswersUnpaidUnlessATestPays()
        {
            // Shop_BuyPressed 3 goes through the store; until StandInStore.paysForTest is set the
            // purchase is not paid, so no gold arrives and the prompt stays.
            Do("ShopPressed false", "item 10", "Shop_BuyPressed 3");
            Assert.Equal(0, Gold);
            Assert.True(Menu.shop_ItemPrompt.activeSelf);
            StandInStore.paysForTest = true;
            Do("Shop_BuyPressed 3");
            Assert.Equal(1000, Gold);
            Assert.False(Menu.shop_ItemPrompt.activeSelf);
        }

        [Fact]
        public void StorePacksCreditTheirAmounts()
        {
            StandInStore.paysForTest = true;
            // Pack amounts traced: item 13 gives 500 gold and 10 diamonds, and items 12 and 11
            // together add 5000 gold and 10 diamonds.
            Do("ShopPressed false", "item 13", "Shop_BuyPressed 3");
            Assert.Equal(500, Gold);
            Assert.Equal(10, Diamonds);
            Do("item 12", "Shop_BuyPressed 3", "item 11", "Shop_BuyPressed 3");
            Assert.Equal(5500, Gold);
            Assert.Equal(20, Diamonds);
            Do("item 14", "Shop_BuyPressed 3");
            Assert.Equal(1, PlayerPrefs.GetInt("XPBoost_boosted"));
            string end = PlayerPrefs.GetString("XPBoost_endTime");
            // Buying the boost while it runs keeps its end time; the price line then shows hours
            // left, 23 or 24 depending on timing.
            Do("item 14", "Shop_BuyPressed 3");
            Assert.Equal(end, PlayerPrefs.GetString("XPBoost_endTime"));
            Assert.Matches("DollarPrice: Hours left: 2[34]", Screen());
        }

        [Fact]
        public void XPBoostEndsOnceASavePassesItsEnd()
        {
            StandInStore.paysForTest = true;
            Do("ShopPressed false", "item 14", "Shop_BuyPressed 3");
            Restart();
            Assert.Equal(1, PlayerPrefs.GetInt("XPBoost_boosted"));
            // Start two days ago and end one day ago, so the end has passed at the next boot,
            // which resets boosted and the end time.
            PlayerPrefs.SetString("XPBoost_startTime", DateTime.Now.AddDays(-2).ToString());
            PlayerPrefs.SetString("XPBoost_endTime", DateTime.Now.AddDays(-1).ToString());
            Restart();
            Assert.Equal(0, PlayerPrefs.GetInt("XPBoost_boosted"));
            Assert.Equal("NONE", PlayerPrefs.GetString("XPBoost_endTime"));
        }

        [Fact]
        public void RolledMissionsFitTheirSlots()
        {
            string[][] kinds = { new[] { "food", "poop", "animalpoop", "fly" }, new[] { "evade", "boost", "upgrade" }, new[] { "addons", "level_poop", "level_food" } };
            for (int i = 0; i < 3; i++)
            {
                string type = PlayerPrefs.GetString("DailyMission_Type_" + i);
                string title = PlayerPrefs.GetString("DailyMission_RightTitle_" + i);
                Assert.Contains(type, kinds[i]);
                // The title must carry the goal number, with no NUMBER or LEVEL placeholder left,
                // match the in-memory title and start at zero progress.
                Assert.Contains(PlayerPrefs.GetInt("DailyMission_Goal_" + i).ToString(), title);
                Assert.DoesNotContain("NUMBER", title);
                Assert.DoesNotContain("LEVEL", title);
                Assert.Equal(title, DailyMissionHandler.instance.currentMissionTitles[i]);
                Assert.Equal(0, PlayerPrefs.GetInt("DailyMission_Progress_" + i));
            }
        }

        [Fact]
        public void NestShopWearsAndTakesOffAddOns()
        {
            Credit(2000, 0);
            // From the nest shop, tapping a bought item wears it instead of buying, and tapping a
            // worn one again takes it off.
            Do("ShopPressed false", "item 0", "Shop_BuyPressed 1", "item 1", "Shop_BuyPressed 1", "Shop_Exit");
            Do("NestPressed", "ShopPressed true", "item 0", "item 1");
            Assert.Equal("glasses01", DataHandler.selectedBird.slots[0]);
            // Wearing the top hat saves its armor boost under the bird's Boost key for slot 1.
            Assert.Equal("armor_15", PlayerPrefs.GetString("Sparrow_Boost_1"));
            Assert.Contains("item 1: Top hat (bought) (worn)", Screen());
            Do("item 0");
            Assert.Equal("", DataHandler.selectedBird.slots[0]);
            Do("Shop_Exit");
            Assert.True(Menu.nestMenu.activeSelf);
            string screen = Screen();
            Assert.Contains("[Slot1 hat01]", screen);
            Assert.DoesNotContain("[Slot0", screen);
        }

        [Fact]
        public void AddOnsOfOneKindClash()
        {
            Credit(5000, 0);
            Do("ShopPressed false");
            // Buys the sunglasses, collar, chain, gas mask and mask with the 5000 credited.
            foreach (int item in new[] { 0, 5, 7, 8, 9 }) { Do("item " + item, "Shop_BuyPressed 1"); }
            Do("Shop_Exit", "NestPressed", "ShopPressed true");
            // slots is read once, so the checks below see only changes written into that same
            // array.
            string[] slots = DataHandler.selectedBird.slots;
            Do("item 0", "item 5");
            Assert.Equal(new[] { "glasses01", "collar01" }, new[] { slots[0], slots[3] });
            // Items clash by kind: the chain clears the collar's slot 3, the gas mask clears slot
            // 0, the mask clears slot 5, and the glasses clear slot 6, in prefs too.
            Do("item 7");
            Assert.Equal(new[] { "", "chain01" }, new[] { slots[3], slots[4] });
            Do("item 8");
            Assert.Equal(new[] { "", "gasmask01" }, new[] { slots[0], slots[5] });
            Do("item 9");
            Assert.Equal(new[] { "", "mask01" }, new[] { slots[5], slots[6] });
            Do("item 0");
            Assert.Equal(new[] { "glasses01", "" }, new[] { slots[0], slots[6] });
            Assert.Equal("", PlayerPrefs.GetString("Sparrow_Slot_6"));
        }

        [Fact]
        public void NestHealthCountsArmorLevelAndArmorBoosts()
        {
            Credit(5500, 0);
            // Spends 5400 of the 5500 gold on the top hat and the Pigeon, then wears the hat on
            // the Pigeon from the nest shop.
            Do("ShopPressed false", "item 1", "Shop_BuyPressed 1", "Shop_Exit", "NestPressed", "bird 1", "Nest_BuyBird 0", "ShopPressed true", "item 1", "Shop_Exit");
            //A percentage of the Pigeon's 120, as in the level
            Assert.Contains("    Health: 138", Screen());
            // The 100 gold left is enough for one armor level, raising the shown health from 138
            // to 149.
            Do("Nest_UpgradeBird armor");
            Assert.Contains("    Health: 149", Screen());
        }

        [Fact]
        public void TypedLinesReachOnlyShownButtons()
        {
            // None of these commands names a button shown on this screen, so none takes effect: no
            // credits, no XP boost, and the shop from the main menu stays open.
            Do("ShopPressed false", "Shop_ConsumableBought coin_5000", "Shop_ConsumableBought diamond_10", "StartXPBoost 1", "ProcessPurchase coin_1000", "AddXP 400", "ShopPressed true", "NestPressed");
            Assert.Equal(new[] { 0, 0 }, DataHandler.instance.credits);
            Assert.Equal(0, PlayerPrefs.GetInt("XPBoost_boosted"));
            Assert.True(Menu.shopMenu.activeSelf && !DataShop.instance.fromNest);
            //A script's exception is logged and the game goes on
            StringWriter log = new StringWriter();
            TextWriter error = Console.Error;
            // The error stream is redirected only around the failing commands and restored before
            // asserting.
            Console.SetError(log);
            Do("Shop_Exit", "key A", "ShopPressed false");
            Console.SetError(error);
            Assert.Contains("NullReferenceException", log.ToString());
            Do("QuitPressed");
            Assert.True(Engine.quit);
        }

        [Fact]
        public void MapShowsEntriesAndSellsLockedMaps()
        {
            Do("MapPressed");
            Assert.Contains("LevelName: Country", Screen());
            Assert.True(Menu.map_LevelPrefabs[0].activeSelf);
            Do("level 1");
            string screen = Screen();
            Assert.Contains("LevelName: City", screen);
            Assert.Contains("[LevelIcon City (grey)]", screen);
            Assert.Contains("GoldPrice: 10000", screen);
            // Map_BuyLevel 0 pays in gold: with no funds City stays Locked; with exactly 10000 it
            // unlocks, is selected, swaps the shown prefab and hides the buy panel.
            Do("Map_BuyLevel 0");
            Assert.Equal("Locked", DataLevels.instance.levelList[1].isUnlocked);
            Credit(10000, 0);
            Do("Map_BuyLevel 0");
            Assert.Equal("Unlocked", DataLevels.instance.levelList[1].isUnlocked);
            Assert.Equal(0, Gold);
            Assert.Equal("City", DataHandler.selectedLevel.levelName);
            Assert.True(Menu.map_LevelPrefabs[1].activeSelf && !Menu.map_LevelPrefabs[0].activeSelf);
            Assert.False(Menu.map_BuyPanel.activeSelf);
        }

        [Fact]
        public void OptionsChangeLanguageControlsAndAudio()
        {
            Do("OptionsPressed", "language Spanish");
            Assert.Equal("Empezar", TranslationHandler.instance.mainMenuTexts[0].text);
            Do("GetMainMenu", "ShopPressed false");
            Assert.Contains("item 0: Gafas de sol", Screen());
            Do("Shop_Exit", "OptionsPressed", "controls Left", "music off");
            Assert.Equal("Left", PlayerPrefs.GetString("Controller"));
            Assert.Equal(0, PlayerPrefs.GetInt("musicOn"));
            Assert.False(Menu.audio_MusicSource.isPlaying);
            Do("music on", "sound off");
            Assert.True(Menu.audio_MusicSource.isPlaying);
            Assert.Equal(0, PlayerPrefs.GetInt("soundsOn"));
            // After Restart the language and the sound toggle come back from prefs.
            Restart();
            Assert.Equal("Empezar", TranslationHandler.instance.mainMenuTexts[0].text);
            Assert.False(Menu.options_SoundsToggle.isOn);
        }

        [Fact]
        public void ExtrasPayAndWipe()
        {
            // Traced credits: the ad pays 1 diamond, six CheatPressed add 50000 gold and 50000
            // diamonds, and key S adds 500 gold.
            Do("Ad_Input");
            Assert.Equal(1, Diamonds);
            for (int i = 0; i < 6; i++) { Do("CheatPressed"); }
            Assert.Equal(50000, Gold);
            Assert.Equal(50001, Diamonds);
            Do("key S");
            Assert.Equal(50500, Gold);
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            Do("Social_Pressed https://example.org/birds");
            Console.SetOut(console);
            Assert.Contains("Opening https://example.org/birds", output.ToString());
            // On the main menu key A removes gameInstantiated from prefs.
            Do("key A");
            Assert.False(PlayerPrefs.HasKey("gameInstantiated"));
        }

        [Fact]
        public void CompletedMissionPaysOnceAndRenewsADayLater()
        {
            // Two upgrades meet goal 2 and pay 1 diamond; a third pays nothing more, since the
            // slot is marked completed and stays so across a restart.
            Credit(1000, 0);
            MissionSlot(1, "upgrade", 2);
            Do("NestPressed", "Nest_UpgradeBird agility", "Nest_UpgradeBird armor");
            Assert.Equal(1, Diamonds);
            Assert.Equal(1, PlayerPrefs.GetInt("DailyMission_Completed_1"));
            Do("Nest_UpgradeBird stomach");
            Assert.Equal(1, Diamonds);
            Restart();
            Assert.Equal(1, PlayerPrefs.GetInt("DailyMission_Completed_1"));
            // Start a day and a minute ago, end a minute ago, so the mission has expired at the
            // next boot and slot 1 rolls afresh from its own types.
            DateTime yesterday = DateTime.Now.AddDays(-1).AddMinutes(-1);
            PlayerPrefs.SetString("DailyMission_StartDate_1", yesterday.ToString());
            PlayerPrefs.SetString("DailyMission_EndDate_1", yesterday.AddDays(1).ToString());
            Restart();
            Assert.Equal(0, PlayerPrefs.GetInt("DailyMission_Completed_1"));
            Assert.Equal(0, DailyMissionHandler.instance.currentMissionProgress[1]);
            Assert.Contains(PlayerPrefs.GetString("DailyMission_Type_1"), new[] { "evade", "boost", "upgrade" });
        }

        [Fact]
        public void SavedProgressComesBackOnTheNextStart()
        {
            // Worked numbers: 5000 gold buys the Pigeon, leaving 0, and Map_BuyLevel 1 buys Beach
            // with 250 of the 300 diamonds, leaving 50.
            Credit(5000, 300);
            string[] missions = Enumerable.Range(0, 3).Select(i => PlayerPrefs.GetString("DailyMission_RightTitle_" + i)).ToArray();
            Do("NestPressed", "bird 1", "Nest_BuyBird 0", "GetMainMenu", "MapPressed", "level 2", "Map_BuyLevel 1");
            Restart();
            Assert.Equal(new[] { 0, 50 }, DataHandler.instance.credits);
            Assert.Equal("Unlocked", DataBirds.instance.birdList[1].isUnlocked);
            Assert.Equal(new[] { "Unlocked", "Unlocked", "Unlocked" }, DataLevels.instance.levelList.ConvertAll(l => l.isUnlocked).ToArray());
            // The restart keeps the saved mission titles rather than rolling new ones.
            Assert.Equal(missions, DailyMissionHandler.instance.currentMissionTitles);
        }
    }
}
