/*
 * Picks one of three perk types at start. Each frame it waits for the E key, and on that press it
 * spawns the matching perk prefab at perkSpawner and destroys itself. The spawned perk's own Start
 * applies the effect, so this object only chooses and places it.
 */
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
        print("Perk Reward");
    }
    private void Update() {
        // The key is polled every frame, and nothing in this class checks the player's distance
        // before granting the reward.
        createPerk(perkType);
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
            // The object is destroyed in the same frame it spawns the perk, so one press yields
            // one perk.
            Instantiate(health, perkSpawner.position, perkSpawner.rotation);
            Destroy(gameObject);
        }
    }
    void ArmorReward() {
        if (Input.GetKeyDown(KeyCode.E)) {
            Instantiate(armor, perkSpawner.position, perkSpawner.rotation);
            Destroy(gameObject);
        }
    }
    void AttackReward() {
        if (Input.GetKeyDown(KeyCode.E)) {
            Instantiate(attackPerk, perkSpawner.position, perkSpawner.rotation);
            Destroy(gameObject);
        }
    }
    Categories.Perks randomPerk() {
        // Integer Random.Range excludes 3, giving 0, 1 or 2 with equal odds, one value per perk
        // type.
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
