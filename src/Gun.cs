/*
 * Sets a weapon's stats from its rarity and fires bullets with a cooldown, handing each new bullet
 * this weapon's damage and speed.
 */
using UnityEngine;

//this class allows us to define different weapons that the player/enemies can use
public class Gun : MonoBehaviour
{
    public Categories.WeaponType type;
    public Categories.Rarity rarity;
    public float swingSpeed;
    public int clipSize;
    public float damage;
    public GameObject model;
    public Transform sheath;

    public Transform bulletOrigin;
    public Bullets bullet;
    float nextShotTime;
    public float fireRate = 100.0f;
    public float bulletSpeed = 35.0f;

    public void setStats(Categories.Rarity rarity) {
        this.rarity = rarity;
        // Only Common, Uncommon and Rare reroll stats, and any other rarity keeps its inspector
        // values. Integer Random.Range excludes its maximum, so Common gives clipSize 10–20 and
        // damage 1.01–1.03, while Rare gives 30–60 and 1.06–1.09.
        switch (rarity) {
            default:
                break;
            case Categories.Rarity.Common:
                clipSize = Random.Range(10, 21);
                damage = 1.0f + (Random.Range(1, 4) / 100.0f);
                break;
            case Categories.Rarity.Uncommon:
                clipSize = Random.Range(20, 31);
                damage = 1.0f + (Random.Range(3, 7) / 100.0f);
                break;
            case Categories.Rarity.Rare:
                clipSize = Random.Range(30, 61);
                damage = 1.0f + (Random.Range(6, 10) / 100.0f);
                break;
        }
    }

    public void shoot() {
        if (Time.time > nextShotTime) {
            // fireRate is in hundredths of a second, so the default of 100 allows one shot per
            // second.
            nextShotTime = Time.time + (fireRate / 100.0f);

            Bullets newBullet = Instantiate (bullet, bulletOrigin.position, bulletOrigin.rotation);
            newBullet.damage = damage;
            newBullet.setSpeed(bulletSpeed);
        }
    }
}
