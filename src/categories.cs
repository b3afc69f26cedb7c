/*
 * Shared enums for item kinds, perk kinds, rarity tiers and weapon types, used across the game
 * scripts.
 */
namespace Categories
{
    public enum Items {
        Health,
        Money,
        Perk
    }

    public enum Perks {
        HealthPerk,
        ArmorPerk,
        AttackPerk
    }

    public enum Rarity {
        Common,
        Uncommon,
        Rare
    }

    public enum WeaponType { 
        Light, 
        Heavy,
        Ranged
    }
}
