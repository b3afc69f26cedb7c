/*
 * Rolls a rarity at start and multiplies the tagged Player's weaponsController damage by a bonus
 * for that rarity. When the weapon type is Ranged, it also scales the gun's damage.
 */
using UnityEngine;

public class AttackPerk : MonoBehaviour
{
    public Categories.Rarity rarity;

    private void Start() {
        rarity = randomRarity();
        attackEffect();
        print("Attack Perk");
    }
    private void Update() {

    }
    private void attackEffect() {
        weaponsController control = GameObject.FindGameObjectWithTag("Player").GetComponent<weaponsController>();
        float bonus = 1f;
        switch (rarity) {
            case Categories.Rarity.Common:
                bonus = 1.1f;
                break;
            case Categories.Rarity.Uncommon:
                bonus = 1.25f;
                break;
            case Categories.Rarity.Rare:
                bonus = 1.5f;
                break;
        }
        // Multipliers compound across perks: two Common perks turn 10 damage into 10 × 1.1 × 1.1 =
        // 12.1.
        control.damage *= bonus;
        if (control.type == Categories.WeaponType.Ranged) {
            control.gun.damage *= bonus;
        }
    }
    Categories.Rarity randomRarity() {
        // RNG is 0 to 99, so this uses the same split as the other perks: 6% Rare, 40% Uncommon,
        // 54% Common.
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
