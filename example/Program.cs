/*
 * Builds each scene's objects in code and plays the game with simulated clicks and keys. Main
 * seeds Random, loads "Start Screen" and runs up to 10000 frames through PlayerLoop.Frame.
 * Whenever the active scene's name changes, it calls the matching Scenes builder and, on a menu,
 * presses a button or sends OnMouseDown to the Credits object, which moves the game to the next
 * scene. While Hub World stays active, play steers the player every frame. HubWorld keeps every
 * template under one inactive Prefabs object and hands the same three weapon templates to both the
 * player's and the enemy's weaponsController.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

// Plays the part of Unity's scenes: builds each scene the game loads, with empty placeholder objects for the art.
public static class Scenes
{
    public static (startScreen menu, Credits credits) StartScreen() {
        startScreen menu = new GameObject("Canvas").AddComponent<startScreen>();
        menu.instructions = new GameObject("Instructions");
        // Starts inactive; ActivateInstructionsButton and DeactiveInstructionsButton switch it on
        // and off.
        menu.instructions.SetActive(false);
        // The Credits object is built along with the menu, so Main can pick the credits path on
        // the first scene.
        return (menu, EndScreen());
    }
    // "Win Screen" and "Game Over Screen"
    public static Credits EndScreen() {
        GameObject credits = new GameObject("Credits");
        // In Unity, OnMouseDown reaches only objects that have a collider, so the sphere is what
        // makes the credits clickable.
        credits.AddComponent<SphereCollider>();
        return credits.AddComponent<Credits>();
    }
    public static (Player player, EnemyController waves, ItemPickupController rewards) HubWorld() {
        GameObject floor = new GameObject("Floor") { tag = "Floor" };
        floor.transform.localScale = new Vector3(60f, 1f, 80f);
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        // The weapons are built before the living bodies because living wires them into each
        // weaponsController.
        Sword sword = prefab<Sword>("Sword", prefabs);
        sword.type = Categories.WeaponType.Light;
        // Sword and hammer get an Animator because a melee click sets its swingSpeed and Attack
        // parameters; the gun gets none.
        sword.gameObject.AddComponent<Animator>();
        WarHammer hammer = prefab<WarHammer>("WarHammer", prefabs);
        hammer.type = Categories.WeaponType.Heavy;
        hammer.gameObject.AddComponent<Animator>();
        Gun gun = prefab<Gun>("Gun", prefabs);
        gun.type = Categories.WeaponType.Ranged;
        gun.bulletOrigin = child("BulletOrigin", gun.gameObject);
        gun.bullet = prefab<Bullets>("Bullet", prefabs);
        // ~0 sets every bit. As a layer mask it lets bullets hit objects on any layer, while ~(1
        // << 3) would let them pass through layer 3.
        gun.bullet.projectile = ~0;

        // The player has no Prefabs parent, so it is live at the scene root, 4.8 above the origin,
        // with 100 health.
        Player player = living<Player>("Player", 100f, new Vector3(0f, 4.8f, 0f), null, sword, hammer, gun);
        player.gameObject.AddComponent<FirstPersonController>();
        // The enemy is a template under Prefabs with 3 starting health; EnemyController copies it
        // through nme.
        Enemy enemy = living<Enemy>("Enemy", 3f, new Vector3(), prefabs, sword, hammer, gun);
        enemy.gameObject.AddComponent<Rigidbody>();

        GameObject room = new GameObject("Room");
        EnemyController waves = room.AddComponent<EnemyController>();
        waves.nme = enemy;
        // Three waves of 1, 2 and 3 enemies; the last has a timer of 0.5 against 1 for the others.
        waves.waves = new[] { wave(1, 1f), wave(2, 1f), wave(3, 0.5f) };
        // enemySpawner is a non-public instance field, so only reflection can set it. If the field
        // is renamed, GetField returns null and SetValue throws a NullReferenceException.
        typeof(EnemyController).GetField("enemySpawner", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(waves, child("EnemySpawner", room));

        ItemPickupController rewards = room.AddComponent<ItemPickupController>();
        rewards.rewardSpawner = child("RewardSpawner", room);
        rewards.health = prefab<HealthPickup>("HealthPickup", prefabs);
        rewards.money = prefab<MoneyPickup>("MoneyPickup", prefabs);
        rewards.perk = prefab<PerkPickup>("PerkPickup", prefabs);
        // The perk spawner is a child of the perk template itself, so every copy of the template
        // brings its own spawner.
        rewards.perk.perkSpawner = child("PerkSpawner", rewards.perk.gameObject);
        rewards.perk.health = prefab<HealthPerk>("HealthPerk", prefabs);
        rewards.perk.armor = prefab<ArmorPerk>("ArmorPerk", prefabs);
        rewards.perk.attackPerk = prefab<AttackPerk>("AttackPerk", prefabs);
        return (player, waves, rewards);
    }
    // A prefab is kept out of the scene under the inactive Prefabs object; its copies are in the scene.
    static T prefab<T>(string name, GameObject prefabs) where T : Component {
        GameObject made = new GameObject(name);
        made.transform.parent = prefabs.transform;
        return made.AddComponent<T>();
    }
    static Transform child(string name, GameObject parent) {
        Transform made = new GameObject(name).transform;
        // The position is set before parenting, and Unity keeps the world position when the parent
        // changes. Vector3.forward is world +z, not the parent's facing: the player's Sheath lands
        // at (0, 4.8, 0.5).
        made.position = parent.transform.position + Vector3.forward * 0.5f;
        made.parent = parent.transform;
        return made;
    }
    static T living<T>(string tag, float health, Vector3 position, GameObject prefabs, Sword sword, WarHammer hammer, Gun gun) where T : isLiving {
        // The tag doubles as the object's name, so "Player" and "Enemy" are both what
        // FindWithTag-style lookups and the hierarchy show.
        GameObject body = new GameObject(tag) { tag = tag };
        body.transform.position = position;
        // Only the enemy passes Prefabs; a null leaves the body at the scene root.
        if (prefabs != null) {
            body.transform.parent = prefabs.transform;
        }
        T living = body.AddComponent<T>();
        living.startingHealth = health;
        body.AddComponent<SphereCollider>();
        body.AddComponent<WeaponStats>();
        weaponsController control = body.AddComponent<weaponsController>();
        control.sheath = child("Sheath", body);
        control.sword = sword;
        control.hammer = hammer;
        control.gun = gun;
        return living;
    }
    static EnemyController.Wave wave(int enemyCount, float timer) {
        return new EnemyController.Wave { enemyCount = enemyCount, timer = timer };
    }
}

// Starts the game as Unity would and plays it with mouse and keyboard: dotnet run --project example -- [play|credits|quit] [seed]
public static class Program
{
    public static void Main(string[] args) {
        // Any word other than "credits" or "quit" falls through to the play button.
        string press = args.Length > 0 ? args[0] : "play";
        // int.Parse throws a FormatException on a seed that isn't a number; with no seed,
        // TickCount makes each run draw differently.
        Random.InitState(args.Length > 1 ? int.Parse(args[1]) : System.Environment.TickCount);
        SceneManager.LoadScene("Start Screen");
        // An empty name never matches a real scene, so the first frame always runs a builder.
        string scene = "";
        Player player = null;
        weaponsController weapon = null;
        int hubFrames = 0;
        // The loop stops after 10000 frames, once QuitButton ends play, or once the Credits scene
        // is reached.
        for (int frame = 0; frame < 10000 && Application.isPlaying && scene != "Credits"; frame++) {
            // The frame runs before the name check, so a LoadScene from the previous frame has
            // already taken effect.
            PlayerLoop.Frame();
            if (SceneManager.GetActiveScene().name != scene) {
                scene = SceneManager.GetActiveScene().name;
                Debug.Log("Scene: " + scene);
                if (scene == "Start Screen") {
                    var (menu, credits) = Scenes.StartScreen();
                    menu.ActivateInstructionsButton();
                    // Both instruction buttons run once, which leaves the instructions hidden
                    // again.
                    menu.DeactiveInstructionsButton();
                    if (press == "credits") {
                        // SendMessage calls OnMouseDown directly, standing in for a mouse click.
                        credits.gameObject.SendMessage("OnMouseDown");
                    }
                    else if (press == "quit") {
                        menu.QuitButton();
                    }
                    else {
                        menu.PlayButton();
                    }
                }
                if (scene == "Hub World") {
                    player = Scenes.HubWorld().player;
                    // fetched while the player lives: the summary reads it after the hub is destroyed
                    weapon = player.GetComponent<weaponsController>();
                }
                // Both end screens click their credits at once, which loads Credits and ends the
                // loop.
                if (scene == "Win Screen" || scene == "Game Over Screen") {
                    Scenes.EndScreen().gameObject.SendMessage("OnMouseDown");
                }
            }
            else if (scene == "Hub World" && player != null) {
                // hubFrames counts only the frames after the one that built the hub, so the E
                // press in play comes on the 25th of those.
                play(player, weapon, ++hubFrames);
            }
        }
        // "is not null" tests the reference only, whereas Unity's overloaded != treats destroyed
        // objects as null. The summary therefore still prints after the hub is gone, as long as
        // Hub World was reached.
        if (player is not null) {
            Debug.Log($"Weapon: {weapon.type} {weapon.rarity} damage {weapon.damage}; health {player.health} of {player.maxHealth}; money {player.money}");
        }
    }
    // Turns toward the nearest enemy, walks on and clicks; takes the reward with E a little after the start.
    static void play(Player player, weaponsController weapon, int hubFrames) {
        if (hubFrames == 25) {
            Input.PressKey(KeyCode.E);
        }
        Vector3 at = player.transform.position;
        // FirstOrDefault gives null when no enemy is alive, and the player then neither turns nor
        // clicks.
        Enemy nearest = Object.FindObjectsOfType<Enemy>().OrderBy(enemy => Vector3.Distance(enemy.transform.position, at)).FirstOrDefault();
        if (nearest != null) {
            Quaternion look = Quaternion.identity;
            look.SetLookRotation(nearest.transform.position - at);
            player.transform.rotation = look;
            // with a gun it backs off, so that its bullets start outside the enemy
            bool backOff = weapon.type == Categories.WeaponType.Ranged && Vector3.Distance(nearest.transform.position, at) < 4f;
            // Translate moves in the player's own space, so after the turn forward means toward
            // the enemy. At 3 units a second, a gun holder 2 units away moves back by 3 ×
            // deltaTime instead.
            player.transform.Translate(Vector3.forward * (backOff ? -3f : 3f) * Time.deltaTime);
            // The button is pressed every frame; the weapon decides whether a press attacks.
            Input.PressMouseButton(0);
        }
    }
}
