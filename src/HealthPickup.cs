/*
 * Maps a rarity to a heal amount of 25, 50 or 75, storing it in healthAmount before returning it.
 * Start only logs a message.
 */
using UnityEngine;

public class HealthPickup : MonoBehaviour
{
    public float healthAmount;

    private void Start() {
        print("Health Pickup");
    }
    private void Update() {

    }
    public float getHealth(Categories.Rarity rarity) {
        switch (rarity) {
            case Categories.Rarity.Common:
                healthAmount = 25f;
                break;
            case Categories.Rarity.Uncommon:
                healthAmount = 50f;
                break;
            case Categories.Rarity.Rare:
                healthAmount = 75f;
                break;
        }
        return healthAmount;
    }
}
