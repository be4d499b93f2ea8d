/*
 * Builds the shop's item list from parallel arrays set in the inspector, which line up by index
 * with a per-language translation file that holds one item name per line. Initialize refreshes the
 * gold and diamond labels, loads that file, removes the entries already shown and creates one
 * ShopListItem for each index whose type matches the category (or whose category is "All") and
 * whose name line has no "NONE". Each entry gets its ID, name, type, boost, three prices and a
 * bought flag read from PlayerPrefs. When the shop was opened from the nest, items equipped in the
 * selected bird's slots get a green icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DataShop : MonoBehaviour
{
    public static DataShop instance;

    /// <summary>
    /// itemIDs, itemTypes, itemBoosts and the three price arrays are read at the same index as the
    /// translation lines, so each needs at least as many entries as the file has lines.
    /// </summary>
    public string[] itemIDs;
    public string[] itemTypes;
    public string[] itemBoosts;

    public int[] itemPrices_Gold;
    public int[] itemPrices_Diamonds;
    public int[] itemPrices_Dollars;

    public string currCategory;
    public bool fromNest;

    public List<ShopListItem> shopItemList = new List<ShopListItem>();

    void Awake()
    {
        instance = this;
    }

    public void Initialize(string category, bool _fromNest)
    {
        fromNest = _fromNest;

        MainMenuHandler.instance.shop_GoldText.text = DataHandler.instance.credits[0].ToString();
        MainMenuHandler.instance.shop_DiamondsText.text = DataHandler.instance.credits[1].ToString();

        currCategory = category;

        // Loads the resource at "Translations/<Language>_Shop", where Language is the saved
        // PlayerPrefs string.
        TextAsset langFile = Resources.Load("Translations/" + PlayerPrefs.GetString("Language") + "_Shop") as TextAsset;

        string[] langLine = langFile.text.Split('\n');

        if (MainMenuHandler.instance.shop_ItemListTransform.childCount != 0)
        {
            // Destroy takes effect at the end of the frame, so childCount stays the same during
            // this loop and every old entry is removed.
            for (int i = 0; i < MainMenuHandler.instance.shop_ItemListTransform.childCount; i++)
            {
                Destroy(MainMenuHandler.instance.shop_ItemListTransform.GetChild(i).gameObject);
            }
        }

        shopItemList.Clear();

        // The translation file's line count sets how many indexes are visited, not the length of
        // the arrays.
        for (int i = 0; i < langLine.Length; i++)
        {
            if (category == itemTypes[i] || category == "All")
            {
                if(!langLine[i].Contains("NONE"))
                {
                    GameObject shopListobj = Instantiate(MainMenuHandler.instance.shop_ItemListPrefab);
                    // Setting transform.parent keeps the world scale, so the local scale is reset
                    // to 1 to match the list's own scale.
                    shopListobj.transform.parent = MainMenuHandler.instance.shop_ItemListTransform;
                    shopListobj.transform.localScale = new Vector3(1, 1, 1);
                    ShopListItem shopListItem = shopListobj.GetComponent<ShopListItem>();

                    shopListItem.itemID = itemIDs[i];
                    Debug.Log(itemIDs[i]);
                    shopListItem.itemName = langLine[i];
                    shopListItem.itemType = itemTypes[i];
                    shopListItem.itemBoost = itemBoosts[i];

                    shopListItem.itemPrice_Gold = itemPrices_Gold[i];
                    shopListItem.itemPrice_Diamonds = itemPrices_Diamonds[i];
                    shopListItem.itemPrice_Dollars = itemPrices_Dollars[i];

                    // A missing "_Unlocked" key reads as 0, so items never unlocked show as not
                    // bought.
                    if (PlayerPrefs.GetInt(itemIDs[i] + "_Unlocked") != 0)
                    {
                        shopListItem.itemBought = true;
                    }
                    else
                    {
                        shopListItem.itemBought = false;
                    }

                    // The entry is added to shopItemList before its own Initialize runs, so the
                    // nest pass below can find it.
                    shopItemList.Add(shopListItem);

                    shopListItem.Initialize();
                }
            }
        }

        if(fromNest == true)
        {
            // Each non-empty slot is matched by ID against every listed entry; a slot whose item
            // is filtered out of this category colours nothing.
            for(int i = 0; i < DataHandler.selectedBird.slots.Length; i++)
            {
                if(DataHandler.selectedBird.slots[i] != string.Empty)
                {
                    for(int j = 0; j < shopItemList.Count; j++)
                    {
                        if(shopItemList[j].itemID == DataHandler.selectedBird.slots[i])
                        {
                            shopItemList[j].itemIcon.color = Color.green;
                        }
                    }
                }
            }
        }
    }
}
