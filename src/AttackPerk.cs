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
        
    }
    Categories.Rarity randomRarity() {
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
