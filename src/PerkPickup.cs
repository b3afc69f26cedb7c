using UnityEngine;

public class PerkPickup : MonoBehaviour
{
    public Categories.Perks perkType;

    public HealthPerk health;
    public ArmorPerk armor;
    public AttackPerk attackPerk;

    public Transform perkSpawner;
    private void Start() {
        perkType = randomPerk();
        createPerk(perkType);
        print("Perk Reward");
    }
    private void Update() {

    }
    void createPerk(Categories.Perks reward) {
        switch (reward) {
            default:
                break;
            case Categories.Perks.HealthPerk:
                HealthReward();
                break;
            case Categories.Perks.ArmorPerk:
                ArmorReward();
                break;
            case Categories.Perks.AttackPerk:
                AttackReward();
                break;
        }
    }
    void HealthReward() {
        if (Input.GetKeyDown(KeyCode.E)) {
            
        }
    }
    void ArmorReward() {
        if (Input.GetKeyDown(KeyCode.E)) {
            
        }
    }
    void AttackReward() {
        if (Input.GetKeyDown(KeyCode.E)) {
            
        }
    }
    Categories.Perks randomPerk() {
        int RNG = Random.Range(0, 3);
        switch (RNG) {
            case 0:
                perkType = Categories.Perks.HealthPerk;
                break;
            case 1:
                perkType = Categories.Perks.ArmorPerk;
                break;
            case 2:
                perkType = Categories.Perks.AttackPerk;
                break;
        }
        return perkType;
    }
}
