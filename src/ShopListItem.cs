/*
 * Drives one entry in the shop list. It shows an icon loaded by item ID. When clicked, it either
 * reports an unbought item to the main menu or, for a bought item opened from the nest, puts it on
 * or takes it off the selected bird. Every slot change is written twice: once to
 * DataHandler.selectedBird.slots and once to PlayerPrefs under birdName_Slot_n and
 * birdName_Boost_n, so the two copies stay in step. After each change the shop list is rebuilt
 * through DataShop.instance.Initialize("All", fromNest).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopListItem : MonoBehaviour
{
    //------------------------
    // MAIN

    public string itemID;
    public string itemName;
    public string itemType;
    public string itemBoost;

    public int itemPrice_Gold;
    public int itemPrice_Diamonds;
    public int itemPrice_Dollars;

    /// <summary>
    /// When true, a click takes the equip and unequip path instead of the purchase path.
    /// </summary>
    public bool itemBought = false;

    public Image itemIcon;

    //------------------------
    // LOGIC

    /// <summary>
    /// Initializes the Shop List Item
    /// </summary>
    public void Initialize()
    {
        // The sprite is found by item ID under the Shop folder in Resources, so an ID of hat_red
        // needs the asset Shop/hat_red. An ID with no matching sprite leaves the icon with no
        // sprite.
        Sprite iconImage = Resources.Load<Sprite>("Shop/" + itemID);
        itemIcon.sprite = iconImage;
    }

    /// <summary>
    /// Function called when the item got clicked in any way
    /// </summary>
    public void ShopItemClicked()
    {
        // Button sound fx
        MainMenuHandler.instance.Audio_ButtonClicked();
        
        // If the item has already been bought //
        if (itemBought)
        {
            // Tells the menu that a bought item was pressed //
            MainMenuHandler.instance.Shop_ItemPressed(itemID, true);

            // If it opened from the Nest //
            if (DataShop.instance.fromNest)
            {
                // Go through each bird slot and... //
                for (int i = 0; i < DataHandler.selectedBird.slots.Length; i++)
                {
                    // If it's already wearing the same item, take it off! //
                    if (itemID == DataHandler.selectedBird.slots[i])
                    {
                        // The item is already worn in slot i, so this click takes it off. The slot
                        // is emptied in memory and its saved ID and boost are cleared, and the
                        // return below leaves before any equip code runs.
                        DataHandler.selectedBird.slots[i] = string.Empty;

                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_" + i, string.Empty);
                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_" + i, string.Empty);

                        Debug.Log("Slot: " + i);

                        // White marks the item as not worn. Green, set at the end of the equip
                        // path, marks it as worn.
                        itemIcon.color = Color.white;

                        DataShop.instance.Initialize("All", DataShop.instance.fromNest);
                        return;
                    }
                }
                
                // Reached only when the item is in no slot. Each category below owns a fixed slot:
                // glasses 0, hat 1, shoes 2, collar or papillon 3, chain 4, gasmask 5, other masks
                // 6. Categories that cannot be worn together empty each other's slots first.
                Debug.Log("Slot: " + DataHandler.selectedBird.slots[5]);

                // Because we are exclusive with the cosmetics (like you can only have 1 hat at a time) we do conditionals instead of 1 for and add code

                // If its glasses //
                if (itemID.Contains("glasses"))
                {
                    // Take off anything in same category //
                    if (!string.IsNullOrEmpty(DataHandler.selectedBird.slots[5]))
                    {
                        // Glasses clash with both mask kinds, so slots 5 and 6 are emptied before
                        // slot 0 is filled.
                        DataHandler.selectedBird.slots[5] = string.Empty;

                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_" + 5, string.Empty);
                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_" + 5, string.Empty);
                    }

                    // If the other glasses are equipped, take them off too! //
                    if (!string.IsNullOrEmpty(DataHandler.selectedBird.slots[6]))
                    {
                        DataHandler.selectedBird.slots[6] = string.Empty;

                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_" + 6, string.Empty);
                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_" + 6, string.Empty);
                    }

                    // Store the chosen one //
                    DataHandler.selectedBird.slots[0] = itemID;

                    PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_0", itemID);
                    PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_0", itemBoost);
                }
                
                if (itemID.Contains("hat"))
                {
                    // Hats and shoes have no conflicting category, so they simply overwrite
                    // whatever was in their slot.
                    DataHandler.selectedBird.slots[1] = itemID;

                    PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_1", itemID);
                    PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_1", itemBoost);
                }
                
                if (itemID.Contains("shoes"))
                {
                    DataHandler.selectedBird.slots[2] = itemID;

                    PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_2", itemID);
                    PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_2", itemBoost);
                }

                if (itemID.Contains("collar") || itemID.Contains("papillon"))
                {
                    // Collars and papillons share slot 3 and exclude the chain in slot 4. The
                    // chain branch below does the reverse, so at most one neck item is worn.
                    if (!string.IsNullOrEmpty(DataHandler.selectedBird.slots[4]))
                    {
                        DataHandler.selectedBird.slots[4] = string.Empty;

                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_" + 4, string.Empty);
                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_" + 4, string.Empty);
                    }

                    DataHandler.selectedBird.slots[3] = itemID;

                    PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_3", itemID);
                    PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_3", itemBoost);
                }

                if (itemID.Contains("chain"))
                {
                    if (!string.IsNullOrEmpty(DataHandler.selectedBird.slots[3]))
                    {
                        DataHandler.selectedBird.slots[3] = string.Empty;

                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_" + 3, string.Empty);
                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_" + 3, string.Empty);
                    }

                    DataHandler.selectedBird.slots[4] = itemID;

                    PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_4", itemID);
                    PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_4", itemBoost);
                }

                // A gasmask takes slot 5 and clears the glasses in slot 0 and the other mask in
                // slot 6.
                if (itemID.Contains("gasmask"))
                {
                    // Take off anything in conflict //
                    if (!string.IsNullOrEmpty(DataHandler.selectedBird.slots[0]))
                    {
                        DataHandler.selectedBird.slots[0] = string.Empty;

                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_" + 0, string.Empty);
                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_" + 0, string.Empty);
                    }

                    if (!string.IsNullOrEmpty(DataHandler.selectedBird.slots[6]))
                    {
                        DataHandler.selectedBird.slots[6] = string.Empty;

                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_" + 6, string.Empty);
                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_" + 6, string.Empty);
                    }

                    DataHandler.selectedBird.slots[5] = itemID;

                    PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_5", itemID);
                    PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_5", itemBoost);
                }

                // A gasmask ID also contains mask, so IDs containing gas are excluded here.
                // Without that, a gasmask would be written into both slot 5 and slot 6, and slot 5
                // would then be cleared again.
                if (itemID.Contains("mask") && !itemID.Contains("gas"))
                {
                    // Take off anything in conflict //
                    if (!string.IsNullOrEmpty(DataHandler.selectedBird.slots[0]))
                    {
                        DataHandler.selectedBird.slots[0] = string.Empty;

                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_" + 0, string.Empty);
                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_" + 0, string.Empty);
                    }

                    if (!string.IsNullOrEmpty(DataHandler.selectedBird.slots[5]))
                    {
                        DataHandler.selectedBird.slots[5] = string.Empty;

                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_" + 5, string.Empty);
                        PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_" + 5, string.Empty);
                    }

                    DataHandler.selectedBird.slots[6] = itemID;

                    PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Slot_6", itemID);
                    PlayerPrefs.SetString(DataHandler.selectedBird.birdName + "_Boost_6", itemBoost);
                }

                // Reached on every equip attempt, including an ID that matches none of the
                // categories above. In that case no slot changes, but the icon still turns green.
                itemIcon.color = Color.green;

                DataShop.instance.Initialize("All", DataShop.instance.fromNest);
            }
        }
        // If it hasn't been bought //
        else
        {
            Debug.Log("CLICKED");
            // The false flag tells MainMenuHandler the item is not owned, the opposite of the call
            // at the top of the bought path. No slot or PlayerPrefs work happens here.
            MainMenuHandler.instance.Shop_ItemPressed(itemID, false);
        }
    }
}
