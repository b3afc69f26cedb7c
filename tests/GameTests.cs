/*
 * Tests the game's scripts by building scenes with Scenes, advancing them with PlayerLoop.Frame
 * and feeding input through Input. The constructor resets the engine's shared state before each
 * test. Outcomes that depend on random rolls are reached by searching seeds. seedWhere replays
 * seeds 0, 1, 2… until a predicate on the draws holds, then reseeds so the game's next draws
 * repeat the same values. hubWhere rebuilds the Hub World for each seed until a check on the built
 * hub holds. hubFrom swaps the waves for one empty wave and runs a single frame, so the weapon and
 * reward rolls have happened when a test starts reading them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;
using Hub = (Player player, EnemyController waves, ItemPickupController rewards);
using static Categories.Rarity;
using static Categories.WeaponType;

// The stand-in engine is static, as Unity's API is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays src/ as the game joins it: scenes from the example's builders, frames from the stand-in's player loop.
public class GameTests
{
    public GameTests() {
        // The engine keeps scenes, objects and input in static state; without this, objects from
        // an earlier test would still be found.
        PlayerLoop.Reset();
    }
    static string scene => SceneManager.GetActiveScene().name;
    static weaponsController controlOf(Hub hub) => hub.player.GetComponent<weaponsController>();

    static void frames(int count) {
        for (int i = 0; i < count; i++) {
            PlayerLoop.Frame();
        }
    }
    // The first seed whose random draws pass the check; the random state starts from it again.
    static int seedWhere(System.Func<bool> draws) {
        int seed = 0;
        // The body is empty because the condition does the work: each failed check moves on to the
        // next seed.
        for (Random.InitState(seed); !draws(); Random.InitState(++seed)) {
        }
        Random.InitState(seed);
        return seed;
    }
    // The Hub World after its first frame, with no enemies coming.
    static Hub hubFrom(int seed) {
        PlayerLoop.Reset();
        Random.InitState(seed);
        Hub hub = Scenes.HubWorld();
        // A default Wave has an enemyCount of 0.
        hub.waves.waves = new[] { new EnemyController.Wave() };
        frames(1);
        return hub;
    }
    static Hub hubWhere(System.Func<Hub, bool> check) {
        // There is no upper bound: a check that no seed satisfies hangs the test. Each try resets
        // the engine, so only the returned hub is left.
        for (int seed = 0; ; seed++) {
            Hub found = hubFrom(seed);
            if (check(found)) {
                return found;
            }
        }
    }
    // Something tagged "Enemy" that takes damage and does nothing else.
    static isLiving target(Vector3 position, int layer = 0) {
        GameObject target = new GameObject("Target") { tag = "Enemy", layer = layer };
        target.transform.position = position;
        target.AddComponent<SphereCollider>();
        isLiving living = target.AddComponent<isLiving>();
        // Health is read from startingHealth in the first frame, which is why tests run a frame
        // before hitting a target.
        living.startingHealth = 100f;
        return living;
    }

    [Fact]
    public void StartScreenButtonsPlayQuitAndShowInstructions() {
        startScreen menu = Scenes.StartScreen().menu;
        menu.ActivateInstructionsButton();
        Assert.True(menu.instructions.activeSelf);
        menu.DeactiveInstructionsButton();
        Assert.False(menu.instructions.activeSelf);

        menu.PlayButton();
        // The load shows up only after a frame has run.
        frames(1);
        Assert.Equal("Hub World", scene);
        menu.QuitButton();
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void ClickingCreditsLoadsCredits() {
        Scenes.StartScreen().credits.gameObject.SendMessage("OnMouseDown");
        frames(1);
        Assert.Equal("Credits", scene);
    }

    [Fact]
    public void StartEquipsTheRolledWeaponUnderTheSheath() {
        foreach (Categories.WeaponType type in new[] { Light, Heavy, Ranged }) {
            // an Uncommon roll: a weapon that reports its prefab's rarity says Common
            Hub hub = hubFrom(seedWhere(() => Random.Range(0, 100) == 20 && Random.Range(0, 3) == (int)type));
            weaponsController control = controlOf(hub);
            WeaponStats stats = hub.player.GetComponent<WeaponStats>();
            // dynamic lets the same member reads serve the sword, the hammer and the gun.
            dynamic weapon = type == Light ? control.sword : type == Heavy ? control.hammer : control.gun;

            // After Start, the controller's field for the rolled type refers to a weapon parented
            // under the sheath.
            Assert.Equal(control.sheath, weapon.transform.parent);
            Assert.Equal((type, Uncommon), (weapon.type, weapon.rarity));
            // The controller and WeaponStats must both copy the equipped weapon's stats exactly.
            Assert.Equal((type, Uncommon, weapon.damage, weapon.swingSpeed, weapon.clipSize), (control.type, control.rarity, control.damage, control.swingSpeed, control.clipSize));
            Assert.Equal((type, Uncommon, weapon.damage, weapon.swingSpeed, weapon.clipSize), (stats.type, stats.rarity, stats.damage, stats.swingSpeed, stats.clipSize));
        }
    }

    [Fact]
    public void RarityRollBoundsAreFiveAndFortyFive() {
        // Rolls on each side of both bounds: 5 is Rare and 6 is Uncommon, 45 is Uncommon and 46 is
        // Common.
        foreach (var (roll, rarity) in new[] { (5, Rare), (6, Uncommon), (45, Uncommon), (46, Common) }) {
            // Only the first draw is fixed; the type draw goes wherever the seed takes it.
            Assert.Equal(rarity, hubFrom(seedWhere(() => Random.Range(0, 100) == roll)).player.GetComponent<WeaponStats>().rarity);
        }
    }

    // swing speeds scaled by their divisors (sword 100, hammer 150), gun damage by 100
    [Theory]
    [InlineData(Common, 8, 12, 110, 120, 10, 16, 160, 170, 10, 20, 101, 103)]
    [InlineData(Uncommon, 13, 17, 120, 130, 17, 22, 170, 180, 20, 30, 103, 106)]
    [InlineData(Rare, 18, 24, 130, 160, 23, 30, 180, 210, 30, 60, 106, 109)]
    public void SetStatsRollsWithinTheRarityRanges(Categories.Rarity rarity, int swordLow, int swordHigh, int swingLow, int swingHigh,
            int hammerLow, int hammerHigh, int hammerSwingLow, int hammerSwingHigh, int clipLow, int clipHigh, int gunLow, int gunHigh) {
        GameObject weapons = new GameObject("Weapons");
        Sword sword = weapons.AddComponent<Sword>();
        WarHammer hammer = weapons.AddComponent<WarHammer>();
        Gun gun = weapons.AddComponent<Gun>();
        // A hundred rolls per rarity samples the ranges; it does not prove them for every draw.
        for (int roll = 0; roll < 100; roll++) {
            sword.setStats(rarity);
            hammer.setStats(rarity);
            gun.setStats(rarity);
            Assert.Equal((rarity, rarity, rarity), (sword.rarity, hammer.rarity, gun.rarity));
            Assert.InRange(sword.damage, swordLow, swordHigh);
            // A Common sword with swingSpeed 1.15 gives Round(115) - 100 = 15, inside 10..20.
            // Rounding absorbs float error such as 1.1499999.
            Assert.InRange(System.MathF.Round(sword.swingSpeed * 100f) - 100f, swingLow - 100, swingHigh - 100);
            Assert.InRange(hammer.damage, hammerLow, hammerHigh);
            // The hammer's Common band, 160..170 after scaling, is about 1.067..1.133 as a speed.
            Assert.InRange(System.MathF.Round(hammer.swingSpeed * 150f), hammerSwingLow, hammerSwingHigh);
            Assert.InRange(gun.clipSize, clipLow, clipHigh);
            Assert.InRange(System.MathF.Round(gun.damage * 100f), gunLow, gunHigh);
        }
    }

    [Fact]
    public void ClickFiresOneBulletPerFireRateWithTheGunsDamageAndSpeed() {
        Gun gun = controlOf(hubWhere(hub => controlOf(hub).type == Ranged)).gun;
        Input.PressMouseButton(0);
        frames(1);
        // One click makes exactly one bullet.
        Bullets bullet = Assert.Single(Object.FindObjectsOfType<Bullets>());
        Vector3 start = bullet.transform.position;

        // A second click on the very next frame is still within the fire rate, so no new bullet
        // appears.
        Input.PressMouseButton(0);
        frames(1);
        Assert.Single(Object.FindObjectsOfType<Bullets>());
        Assert.Equal(gun.damage, bullet.damage);
        // In one frame the bullet covers bulletSpeed × deltaTime; the values are compared to 3
        // decimal places.
        Assert.Equal(gun.bulletSpeed * Time.deltaTime, Vector3.Distance(start, bullet.transform.position), 3);
    }

    [Fact]
    public void ClickSwingsTheSwordOrHammerAndContactHitsTheEnemy() {
        foreach (Categories.WeaponType type in new[] { Light, Heavy }) {
            Hub hub = hubWhere(found => controlOf(found).type == type);
            weaponsController control = controlOf(hub);
            // The cast to Component gives both branches of the conditional one type.
            Animator swing = (type == Light ? (Component)control.sword : control.hammer).GetComponent<Animator>();
            Input.PressMouseButton(0);
            frames(1);
            Assert.Equal(control.swingSpeed, swing.GetFloat("swingSpeed"));
            Assert.True(swing.GetBool("Attack"));

            // The template's startingHealth is set before copying, so the copy starts at 100
            // rather than 3.
            hub.waves.nme.startingHealth = 100f;
            // At 0.8 apart, the two sphere colliders of radius 0.5 overlap.
            Enemy enemy = Object.Instantiate(hub.waves.nme, hub.player.transform.position + Vector3.forward * 0.8f, Quaternion.identity);
            frames(1);
            Assert.Equal(100f - control.damage, enemy.health);
        }
    }

    [Fact]
    public void BulletsHitWhatTheirMaskTakesAndVanishAfterTheirTimer() {
        Hub hub = hubWhere(found => controlOf(found).type == Ranged);
        Gun gun = controlOf(hub).gun;
        // The target sits 10 ahead of the player on layer 3.
        isLiving enemy = target(hub.player.transform.position + Vector3.forward * 10f, 3);
        // This mask clears bit 3 only, so the bullet passes through the target.
        gun.bullet.projectile = ~(1 << 3);
        Input.PressMouseButton(0);
        // Sixty frames are enough for that bullet to pass the target and run out.
        frames(60);
        Assert.Equal(100f, enemy.health);

        gun.bullet.projectile = ~0;
        Input.PressMouseButton(0);
        frames(30);
        // With every bit set again, the bullet lands within 30 frames and takes off exactly the
        // gun's damage.
        Assert.Equal(100f - gun.damage, enemy.health);
        frames(50);
        // Fifty frames later, every bullet has vanished by its timer.
        Assert.Empty(Object.FindObjectsOfType<Bullets>());
    }

    [Fact]
    public void DeathComesOnceAtZeroHealthAndDestroysTheObject() {
        isLiving living = target(new Vector3());
        frames(1);
        int deaths = 0;
        living.OnDeath += () => deaths++;
        // The hits go through the damageable interface, which isLiving implements.
        damageable body = living;
        // From 100, a 60 hit leaves 40; the 40 bullet reaches 0 and causes the one death. The two
        // later hits must not raise OnDeath again.
        body.TakeHit(60f, null);
        Assert.Equal(40f, living.health);
        body.TakeBullet(40f, new RaycastHit());
        body.TakeBullet(10f, new RaycastHit());
        body.TakeHit(10f, null);
        Assert.Equal(1, deaths);
        // Unity's Destroy takes effect at the end of the frame, so the object stays until the next
        // frame runs.
        Assert.False(living == null);
        frames(1);
        Assert.True(living == null);
    }

    [Fact]
    public void EnemyClosesOnThePlayerAndShootsIt() {
        Hub hub = hubFrom(0);
        // The enemy starts 20 ahead of the player.
        Enemy enemy = Object.Instantiate(hub.waves.nme, hub.player.transform.position + Vector3.forward * 20f, Quaternion.identity);
        // its weapon roll in its first frame: a gun
        seedWhere(() => Random.Range(0, 100) >= 0 && Random.Range(0, 3) == (int)Ranged);
        frames(75);
        Assert.InRange(Vector3.Distance(enemy.transform.position, hub.player.transform.position), 0f, 6f);
        Assert.True(hub.player.health < 100f);
    }

    [Fact]
    public void EveryWaveSpawnsAndTheLastOnesDeathWins() {
        // This is a full HubWorld rather than hubFrom, so the test's two one-enemy waves take
        // effect; their timers are 0.
        Hub hub = Scenes.HubWorld();
        hub.waves.waves = new[] { new EnemyController.Wave { enemyCount = 1 }, new EnemyController.Wave { enemyCount = 1 } };
        int spawned = 0;
        // Every enemy found takes 1000 damage and is gone by the next frame, so each spawn is
        // counted once.
        for (int frame = 0; frame < 100 && scene != "Win Screen"; frame++) {
            frames(1);
            foreach (Enemy enemy in Object.FindObjectsOfType<Enemy>()) {
                spawned++;
                enemy.TakeHit(1000f, null);
            }
        }
        Assert.Equal(2, spawned);
        Assert.Equal("Win Screen", scene);
    }

    [Fact]
    public void SheathHidesWhileWallRunningAndAKillingBulletEndsTheGame() {
        Hub hub = hubFrom(0);
        FirstPersonController user = hub.player.GetComponent<FirstPersonController>();
        GameObject sheath = controlOf(hub).sheath.gameObject;
        // Turning wall running on hides the sheath; turning it off shows it again.
        user.rightWall = user.wallRunning = true;
        frames(1);
        Assert.False(sheath.activeSelf);
        user.wallRunning = false;
        frames(1);
        Assert.True(sheath.activeSelf);

        // a bullet coming back at the player, whose Update runs after Player's
        hub.player.health = 1f;
        Quaternion back = Quaternion.identity;
        // atan2(0, -1) / 2 = π/2, so the rotation is (0, 1, 0, 0), a half turn about y that sends
        // the bullet along -z, back at the player.
        back.SetLookRotation(new Vector3(0f, 0f, -1f));
        // With 1 health left, a 5-damage bullet kills the player.
        Object.Instantiate(controlOf(hub).gun.bullet, hub.player.transform.position + Vector3.forward * 2f, back).damage = 5f;
        frames(15);
        Assert.Equal("Game Over Screen", scene);
    }

    [Fact]
    public void ETakesTheRewardOnceByItsRarity() {
        // The cases cover health at full, health at 99, and money.
        foreach (var (item, startHealth) in new[] { (Categories.Items.Health, 100f), (Categories.Items.Health, 99f), (Categories.Items.Money, 100f) }) {
            Hub hub = hubWhere(found => found.rewards.item == item);
            hub.player.health = startHealth;
            // Amounts are indexed by the rarity's enum value: 25, 50 or 75, as the next test
            // checks.
            int amount = new[] { 25, 50, 75 }[(int)hub.rewards.rarity];
            // The second press must do nothing, because a pickup is taken only once.
            for (int press = 0; press < 2; press++) {
                Input.PressKey(KeyCode.E);
                frames(1);
            }
            // at full health the pickup raises the max, as written; below it, it heals up to the max
            Assert.Equal(item == Categories.Items.Health && startHealth == 100f ? 100f + amount : 100f, hub.player.maxHealth);
            // At 99 health, 99 + 25 is capped at the maximum of 100.
            Assert.Equal(100f, hub.player.health);
            Assert.Equal(item == Categories.Items.Money ? amount : 0, hub.player.money);
            // FindObjectsOfType skips inactive objects, so the templates under Prefabs do not
            // count; only the taken copies must be gone.
            Assert.Empty(Object.FindObjectsOfType<HealthPickup>().Concat<Component>(Object.FindObjectsOfType<MoneyPickup>()));
        }
    }

    [Fact]
    public void PickupAmountsGrowWithRarity() {
        GameObject pickups = new GameObject("Pickups");
        HealthPickup health = pickups.AddComponent<HealthPickup>();
        MoneyPickup money = pickups.AddComponent<MoneyPickup>();
        Categories.Rarity[] rarities = { Common, Uncommon, Rare };
        Assert.Equal(new[] { 25f, 50f, 75f }, rarities.Select(health.getHealth));
        Assert.Equal(new[] { 25, 50, 75 }, rarities.Select(money.checkBank));
    }

    [Fact]
    public void ETakesTheRolledPerkOnceAndItActsOnThePlayer() {
        foreach (Categories.Perks perk in new[] { Categories.Perks.HealthPerk, Categories.Perks.ArmorPerk, Categories.Perks.AttackPerk }) {
            Hub hub = hubWhere(found => found.rewards.item == Categories.Items.Perk && found.rewards.perk.perkType == perk);
            // The damage is read before the perk is taken, so the attack multiplier can be checked
            // against it.
            float damage = controlOf(hub).damage;
            for (int press = 0; press < 2; press++) {
                Input.PressKey(KeyCode.E);
                frames(1);
            }
            Assert.True(hub.rewards.perk == null);
            // The perk is found by its class name, which must match the enum's name; exactly one
            // must exist.
            dynamic taken = Assert.Single(Object.FindObjectsOfType<MonoBehaviour>(), found => found.GetType().Name == perk.ToString());
            int rarity = (int)taken.rarity;
            if (perk == Categories.Perks.HealthPerk) {
                // A HealthPerk raises maxHealth by 10, 25 or 50 depending on rarity.
                Assert.Equal(100f + new[] { 10f, 25f, 50f }[rarity], hub.player.maxHealth);
            }
            if (perk == Categories.Perks.ArmorPerk) {
                hub.player.TakeHit(10f, null);
                // Armor cuts damage by 10, 20 or 30 %: at Uncommon, a 10 hit takes 8, leaving 92.
                Assert.Equal(100f - 10f * (1f - new[] { 0.1f, 0.2f, 0.3f }[rarity]), hub.player.health);
            }
            if (perk == Categories.Perks.AttackPerk) {
                // An AttackPerk multiplies the controller's damage by 1.1, 1.25 or 1.5.
                Assert.Equal(damage * new[] { 1.1f, 1.25f, 1.5f }[rarity], controlOf(hub).damage);
            }
        }
    }
}
