/*
 * Holds the stats for a weapon whose type is left as set on the component. setStats rolls swing
 * speed and damage from ranges that depend on rarity.
 */
using UnityEngine;

//this class allows us to define different weapons that the player/enemies can use

public class WarHammer : MonoBehaviour
{
    public Categories.WeaponType type;
    public Categories.Rarity rarity;
    public float swingSpeed;
    public int clipSize;
    public float damage;
    public GameObject model;
    public Transform sheath;

    public void Start() {
    }
    public void setStats(Categories.Rarity rarity) {
        this.rarity = rarity;
        switch (rarity) {
            default:
                break;
            case Categories.Rarity.Common:
                // Dividing by 150 narrows the swing bonus: a roll of 15 gives 1.1, and Common
                // spans 1.067 to 1.133. Upper bounds are exclusive, so Common damage is 10 to 16,
                // Uncommon 17 to 22 and Rare 23 to 30.
                swingSpeed = 1.0f + (Random.Range(10, 21) / 150.0f);
                damage = Random.Range(10, 17);
                break;
            case Categories.Rarity.Uncommon:
                swingSpeed = 1.0f + (Random.Range(20, 31) / 150.0f);
                damage = Random.Range(17, 23);
                break;
            case Categories.Rarity.Rare:
                swingSpeed = 1.0f + (Random.Range(30, 61) / 150.0f);
                damage = Random.Range(23, 31);
                break;
        }
    }
}
