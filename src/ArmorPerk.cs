/*
 * Rolls a rarity when the perk object starts and then sets the tagged Player's armor to a fixed
 * fraction for that rarity. Start rolls before applying, so armorEffect sees the new rarity.
 */
using UnityEngine;

public class ArmorPerk : MonoBehaviour
{
    public Categories.Rarity rarity;

    private void Start() {
        rarity = randomRarity();
        armorEffect();
        print("Armor Perk");
    }
    private void Update() {

    }
    /// <summary>
    /// Armor is assigned, not added, so a newer armor perk replaces an older one. isLiving scales
    /// damage by 1 minus armor, so 0.3 armor turns a 10 hit into 7.
    /// </summary>
    private void armorEffect() {
        Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        switch (rarity) {
            case Categories.Rarity.Common:
                player.armor = 0.1f;
                break;
            case Categories.Rarity.Uncommon:
                player.armor = 0.2f;
                break;
            case Categories.Rarity.Rare:
                player.armor = 0.3f;
                break;
        }
    }
    Categories.Rarity randomRarity() {
        // Integer Random.Range excludes 100, so RNG is 0 to 99: 0 to 5 gives Rare (6%), 6 to 45
        // Uncommon (40%), 46 to 99 Common (54%).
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
