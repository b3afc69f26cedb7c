/*
 * Handles the player's left-click attacks through weaponsController and hides the weapon sheath
 * while wall running on a right wall. It loads the Game Over Screen scene when health reaches
 * zero. base.Start sets health before maxHealth copies startingHealth.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

public class Player : isLiving
{
    public WeaponStats weapon;
    private weaponsController control;
    private FirstPersonController user;

    public int money;
    public float maxHealth;
    public bool hasWeapon;

    protected override void Start() {
        base.Start();
        control = GetComponent<weaponsController>();
        user = GetComponent<FirstPersonController>();
        maxHealth = startingHealth;
        OnDeath += () => SceneManager.LoadScene("Game Over Screen");
    }
    private void Update() {
        weaponInput();
        // The sheath is shown again in every frame that is not right-wall running.
        if (user.rightWall && user.wallRunning) {
            control.sheath.gameObject.SetActive(false);
        }
        else {
            control.sheath.gameObject.SetActive(true);
        }
        // This check catches health at or below zero each frame, alongside the OnDeath handler
        // that loads the same scene.
        if (health <= 0f) {
            SceneManager.LoadScene("Game Over Screen");
        }
    }

    void weaponInput() {
        if (Input.GetMouseButtonDown(0)) {
            control.Attack();
        }
    }
}
