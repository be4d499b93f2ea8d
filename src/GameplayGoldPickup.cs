/*
 * Stores a gold value that Initialize assigns to the pickup.
 */
using UnityEngine;

public class GameplayGoldPickup : MonoBehaviour
{
    public int worth;

    public void Initialize(int myWorth)
    {
        worth = myWorth;
    }
}
