/*
 * Rolls a rarity at start and raises the tagged Player's maxHealth by 10, 25 or 50. Current health
 * is left unchanged.
 */
using UnityEngine;

public class HealthPerk : MonoBehaviour
{
    public Categories.Rarity rarity;

    private void Start() {
        rarity = randomRarity();
        healthEffect();
        print("Health Perk");
    }
    private void Update() {

    }
    private void healthEffect() {
        Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        // Additions stack across perks: a Common perk and then a Rare perk raise 100 max health to
        // 160.
        switch (rarity) {
            case Categories.Rarity.Common:
                player.maxHealth += 10f;
                break;
            case Categories.Rarity.Uncommon:
                player.maxHealth += 25f;
                break;
            case Categories.Rarity.Rare:
                player.maxHealth += 50f;
                break;
        }
    }
    Categories.Rarity randomRarity() {
        // RNG is 0 to 99: 0 to 5 gives Rare, 6 to 45 Uncommon, and 46 to 99 Common.
        int RNG = Random.Range(0, 100);

        if (RNG <= 5) {
            rarity = Categories.Rarity.Rare;
        }
        if (RNG > 5 && RNG <= 45) {
            rarity = Categories.Rarity.Uncommon;
        }
        if (RNG > 45) {
            rarity = Categories.Rarity.Common;
        }

        return rarity;
    }
}
