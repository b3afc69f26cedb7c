/*
 * Spawns one randomly chosen reward pickup when it starts and lets the player collect it with the
 * E key. Start finds the tagged Player, rolls an item type, instantiates the matching prefab under
 * rewardSpawner and then rolls a rarity. The rarity only matters later, when Update asks the
 * pickup how much health or money it grants.
 */
using UnityEngine;

public class ItemPickupController : MonoBehaviour
{
    public Categories.Rarity rarity;
    public Categories.Items item;

    public HealthPickup health;
    public MoneyPickup money;
    public PerkPickup perk;

    public Player player;
    public Transform rewardSpawner;
    private void Start() {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        item = randomItem();
        createItem(item);
        rarity = randomRarity();
    }
    private void Update() {
        if (Input.GetKeyDown(KeyCode.E) && item == Categories.Items.Health && health != null) {
            // Below maximum, the heal is capped at maxHealth; only at full health does the pickup
            // raise maxHealth instead.
            if (player.health < player.maxHealth) {
                player.health = Mathf.Min(player.health + health.getHealth(rarity), player.maxHealth);
            }
            else if (player.health == player.maxHealth) {
                player.maxHealth += health.getHealth(rarity);
            }
            // Unity treats a destroyed object as null, so the health != null check stops a second
            // E press from applying the pickup again.
            Destroy(health.gameObject);
        }
        if (Input.GetKeyDown(KeyCode.E) && item == Categories.Items.Money && money != null) {
            player.money += money.checkBank(rarity);
            Destroy(money.gameObject);
        }
    }
    /// <summary>
    /// Each case replaces the prefab field with the spawned instance, so health, money or perk then
    /// refers to the object in the scene.
    /// </summary>
    void createItem(Categories.Items reward) {
        switch (reward) {
            default:
                break;
            case Categories.Items.Health:
                HealthReward(health);
                break;
            case Categories.Items.Money:
                MoneyReward(money);
                break;
            case Categories.Items.Perk:
                PerkReward(perk);
                break;
        }
    }
    void HealthReward(HealthPickup newHealth) {
        health = Instantiate(newHealth, randomPosition(), Quaternion.identity, rewardSpawner);
    }
    void MoneyReward(MoneyPickup newMoney) {
        money = Instantiate(newMoney, randomPosition(), Quaternion.identity, rewardSpawner);
    }
    void PerkReward(PerkPickup newPerk) {
        perk = Instantiate(newPerk, randomPosition(), Quaternion.identity, rewardSpawner);
    }
    Categories.Rarity randomRarity() {
        // Values run from 0 to 99: 0–5 gives Rare (6%), 6–45 gives Uncommon (40%) and 46–99 gives
        // Common (54%).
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
    Categories.Items randomItem() {
        // The range excludes 3, so each of the three items is equally likely.
        int RNG = Random.Range(0, 3);
        switch (RNG) {
            case 0:
                item = Categories.Items.Health;
                break;
            case 1:
                item = Categories.Items.Money;
                break;
            case 2:
                item = Categories.Items.Perk;
                break;
        }
        return item;
    }
    /// <summary>
    /// Returns a random point between -30 and 30 on x and between -40 and 40 on z, at a fixed
    /// height of 4.8.
    /// </summary>
    Vector3 randomPosition() {
        float xSpawn = GameObject.FindGameObjectWithTag("Floor").GetComponent<Transform>().localScale.x;
        float ySpawn = 4.8f;
        float zSpawn = GameObject.FindGameObjectWithTag("Floor").GetComponent<Transform>().localScale.z;

        float clampMinX = -30.0f;
        float clampMaxX = 30.0f;

        float clampMinZ = -40.0f;
        float clampMaxZ = 40.0f;

        xSpawn = Mathf.Clamp(xSpawn, clampMinX, clampMaxX);
        zSpawn = Mathf.Clamp(zSpawn, clampMinZ, clampMaxZ);

        Vector3 spawnPos = new Vector3(Random.Range(clampMinX, clampMaxX), ySpawn, Random.Range(clampMinZ, clampMaxZ));

        return spawnPos;
    }
}
