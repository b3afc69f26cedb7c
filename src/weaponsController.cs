/*
 * Gives its holder one random weapon and drives attacks with it. Start rolls a rarity and a weapon
 * type, stores both on the WeaponStats component on the same object, then instantiates the
 * matching sword, hammer or gun prefab under sheath. The weapon's setStats rolls its numbers from
 * that rarity, and the equip method copies them into both this component and stats. Attack then
 * fires the gun or triggers the sword or hammer Animator, and melee damage is applied on
 * collision.
 */
using UnityEngine;

public class weaponsController : MonoBehaviour
{
    public Categories.Rarity rarity;
    public Categories.WeaponType type;
    public float damage;
    public int clipSize;
    public float swingSpeed;

    public Gun gun;
    public WarHammer hammer;
    public Sword sword;

    public Player player;
    public Enemy enemy;
    public WeaponStats stats;

    private Animator swordSwing;
    private Animator hammerSwing;

    public Transform sheath;
    public GameObject model;

    public bool hitPlayer = false;
    public bool hitEnemy = false;

    private void Start() {
        rarity = randomRarity();
        type = randomWeaponType();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        stats = GetComponent<WeaponStats>();
        // setWeapon switches on stats.type, so these two writes must come before it.
        stats.rarity = rarity;
        stats.type = type;
        stats = setWeapon();
        
        // These are read after setWeapon so that the equipped melee weapon's Animator comes from
        // its spawned instance rather than from the prefab.
        swordSwing = sword.GetComponent<Animator>();
        hammerSwing = hammer.GetComponent<Animator>();
    }
    public void Attack() {
        if (type == Categories.WeaponType.Ranged) {
            gun.GetComponent<Gun>().shoot();
        }
        if (type == Categories.WeaponType.Light) {
            swordSwing.SetFloat("swingSpeed", swingSpeed);
            swordSwing.SetTrigger("Attack");
        }
        if (type == Categories.WeaponType.Heavy) {
            hammerSwing.SetFloat("swingSpeed", swingSpeed);
            hammerSwing.SetTrigger("Attack");
        }
    }
    private void OnCollisionEnter(Collision collision) {
        // Only melee weapons deal contact damage here, since the gun hands its damage to each
        // bullet. A hit needs a damageable component and a Player or Enemy tag, and a Player hit
        // goes through the cached player rather than target.
        if (type == Categories.WeaponType.Light || type == Categories.WeaponType.Heavy) {
            damageable target = collision.gameObject.GetComponent<damageable>();
            if (collision.gameObject.tag == "Player" && target != null) {
                hitPlayer = true;
                player.TakeHit(damage, collision);
            }
            if (collision.gameObject.tag == "Enemy" && target != null) {
                hitEnemy = true;
                target.TakeHit(damage, collision);
            }
        }
    }
    WeaponStats setWeapon() {
        switch (stats.type) {
            case Categories.WeaponType.Light:
                equipSword(sword);
                break;
            case Categories.WeaponType.Heavy:
                equipHammer(hammer);
                break;
            case Categories.WeaponType.Ranged:
                equipGun(gun);
                break;
        }
        return stats;
    }
    void equipSword(Sword newSword) {
        sword = Instantiate(newSword, sheath.position, sheath.rotation);
        // Spawning at the sheath's pose and then parenting to it keeps the weapon following the
        // sheath.
        sword.transform.parent = sheath;

        // setStats rolls the numbers from the rarity chosen in Start. Each chained assignment then
        // copies one result into both this component and stats, including the prefab's own type.
        sword.GetComponent<Sword>().setStats(rarity);
        rarity = stats.rarity = sword.rarity;
        type = stats.type = sword.type;
        swingSpeed = stats.swingSpeed = sword.swingSpeed;
        clipSize = stats.clipSize = sword.clipSize;
        damage = stats.damage = sword.damage;
        model = stats.model = sword.model;
    }
    void equipGun(Gun newGun) {
        gun = Instantiate(newGun, sheath.position, sheath.rotation);
        gun.transform.parent = sheath;

        gun.GetComponent<Gun>().setStats(rarity);
        rarity = stats.rarity = gun.rarity;
        type = stats.type = gun.type;
        swingSpeed = stats.swingSpeed = gun.swingSpeed;
        clipSize = stats.clipSize = gun.clipSize;
        damage = stats.damage = gun.damage;
        model = stats.model = gun.model;
    }
    void equipHammer(WarHammer newHammer) {
        hammer = Instantiate(newHammer, sheath.position, sheath.rotation);
        hammer.transform.parent = sheath;

        hammer.GetComponent<WarHammer>().setStats(rarity);
        rarity = stats.rarity = hammer.rarity;
        type = stats.type = hammer.type;
        swingSpeed = stats.swingSpeed = hammer.swingSpeed;
        clipSize = stats.clipSize = hammer.clipSize;
        damage = stats.damage = hammer.damage;
        model = stats.model = hammer.model;
    }
    Categories.Rarity randomRarity() {
        // Values run from 0 to 99: 0–5 gives Rare, 6–45 gives Uncommon and 46–99 gives Common.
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
    Categories.WeaponType randomWeaponType() {
        // Values 0, 1 and 2 map to Light, Heavy and Ranged with equal odds.
        int RNG = Random.Range(0, 3);

        switch (RNG) {
            case 0:
                type = Categories.WeaponType.Light;
                break;
            case 1:
                type = Categories.WeaponType.Heavy;
                break;
            case 2:
                type = Categories.WeaponType.Ranged;
                break;
        }

        return type;
    }
}
