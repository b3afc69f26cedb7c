/*
 * Runs a sequence of enemy waves. Start opens the first wave, Update spawns that wave's enemies
 * one at a time at random positions, and each enemy's OnDeath event counts down until the next
 * wave begins. After the last wave, the Win Screen scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyController : MonoBehaviour
{
    [SerializeField] private Transform enemySpawner;
    public Enemy nme;

    public Transform room;
    private Wave currentWave;
    public int currentWaveNumber;
    /// <summary>
    /// Enemies of the current wave that are not yet dead; reaching zero starts the next wave.
    /// </summary>
    private int stillAlive;
    /// <summary>
    /// Enemies of the current wave still waiting to spawn.
    /// </summary>
    public int enemiesRemaining;
    private float nextSpawnTime;

    public Wave[] waves;

    public ItemPickupController rewards;

    private void Start() {
        NextWave();
    }
    private void Update() {
        if (currentWaveNumber > waves.Length) {
            rewards = GetComponent<ItemPickupController>();
            return;
        }

        if (enemiesRemaining > 0 && Time.time > nextSpawnTime) {
            enemiesRemaining--;
            // Each spawn pushes the next one back by currentWave.timer seconds, so timer 2 with
            // enemyCount 3 spawns three enemies about 2 seconds apart.
            nextSpawnTime = Time.time + currentWave.timer;

            SpawnEnemy();
        }
    }
    void NextWave() {
        currentWaveNumber++;
        // currentWaveNumber counts from 1. With three waves, the fourth call skips loading a wave
        // and reaches the Win Screen, and an empty array does so straight from Start.
        if (currentWaveNumber - 1 < waves.Length) {
            currentWave = waves[currentWaveNumber - 1];

            enemiesRemaining = currentWave.enemyCount;
            stillAlive = enemiesRemaining;
        }
        if (currentWaveNumber > waves.Length) {
            SceneManager.LoadScene("Win Screen");
        }
    }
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

        // Picks x between -30 and 30 and z between -40 and 40, at a fixed height of 4.8.
        Vector3 spawnPos = new Vector3(Random.Range(clampMinX, clampMaxX), ySpawn, Random.Range(clampMinZ, clampMaxZ));

        return spawnPos;
    }

    void SpawnEnemy() {
        Enemy spawn = Instantiate(nme, randomPosition(), Quaternion.identity, enemySpawner);
        spawn.OnDeath += enemyDeath;
    }
    void enemyDeath() {
        stillAlive--;
        if (stillAlive == 0) {
            NextWave();
        }
    }

    [System.Serializable]
    public class Wave {
        public int enemyCount;
        public float timer;
    }
}
