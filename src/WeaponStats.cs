using UnityEngine;

//this class is used to check weapon stats across files/weapons
//allows me to simply equip the weapons without having to use level scaling throughout
//each file

public class WeaponStats : MonoBehaviour
{
    public Categories.Rarity rarity;
    public Categories.WeaponType type;
    public float damage;
    public int clipSize;
    public float swingSpeed;
    public GameObject model;

    public WeaponStats(Categories.Rarity rarity, Categories.WeaponType type, float damage, int clipSize, float swingSpeed, GameObject model) {
        this.rarity = rarity;
        this.type = type;
        this.damage = damage;
        this.clipSize = clipSize;
        this.swingSpeed = swingSpeed;
        this.model = model;
    }
}
