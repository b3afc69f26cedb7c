/*
 * Maps a rarity to a money amount of 25, 50 or 75, storing it in amount before returning it. Start
 * only logs a message.
 */
using UnityEngine;

public class MoneyPickup : MonoBehaviour
{
    public int amount;

    private void Start() {
        print("Money Pickup");
    }
    private void Update() {

    }
    public int checkBank(Categories.Rarity rarity) {
        switch (rarity) {
            case Categories.Rarity.Common:
                amount = 25;
                break;
            case Categories.Rarity.Uncommon:
                amount = 50;
                break;
            case Categories.Rarity.Rare:
                amount = 75;
                break;
        }
        return amount;
    }
}
