/*
 * Holds the stats for a weapon and sets its type to Light in Start. setStats rolls swing speed and
 * damage from ranges that depend on rarity.
 */
using UnityEngine;

//this class allows us to define different weapons that the player/enemies can use

public class Sword : MonoBehaviour
{
    public Categories.WeaponType type;
    public Categories.Rarity rarity;
    public float swingSpeed;
    public int clipSize;
    public float damage;
    public GameObject model;
    public Transform sheath;

    public void Start() {
        type = Categories.WeaponType.Light;
    }
    public void setStats(Categories.Rarity rarity) {
        this.rarity = rarity;
        switch (rarity) { 
            default:
                break;
            case Categories.Rarity.Common:
                // Integer Random.Range excludes the upper bound. Common gives swingSpeed 1.10 to
                // 1.20 and damage 8 to 12, Uncommon 1.20 to 1.30 and 13 to 17, and Rare 1.30 to
                // 1.60 and 18 to 24.
                swingSpeed = 1.0f + (Random.Range(10, 21) / 100.0f);
                damage = Random.Range(8, 13);
                break;
            case Categories.Rarity.Uncommon:
                swingSpeed = 1.0f + (Random.Range(20, 31) / 100.0f);
                damage = Random.Range(13, 18);
                break;
            case Categories.Rarity.Rare:
                swingSpeed = 1.0f + (Random.Range(30, 61) / 100.0f);
                damage = Random.Range(18, 25);
                break;
        }
    }
}
