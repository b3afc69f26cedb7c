/*
 * Base class for living objects. Health starts at startingHealth, each hit is reduced by armor,
 * and the first drop to zero raises OnDeath and destroys the object.
 */
using UnityEngine;

public class isLiving : MonoBehaviour, damageable
{
    public float startingHealth;
    public float health;
    public float armor;
    protected bool dead;

    public event System.Action OnDeath;
    protected virtual void Start() {
        health = startingHealth;
    }
    void Update()
    {
        
    }
    public void TakeBullet(float damage, RaycastHit hit) {
        // Armor is a fraction of damage removed, so 0.2 armor turns 10 damage into 8.
        health -= damage * (1f - armor);

        print("Gun: " + damage);

        // The dead flag stops Die from running again on later hits.
        if (health <= 0 && !dead) {
            Die();
        }
    }
    public void TakeHit(float damage, Collision collision) {
        health -= damage * (1f - armor);

        if (health <= 0 && !dead) {
            Die();
        }
    }
    protected void Die() {
        dead = true;
        if (OnDeath != null) {
            OnDeath();
        }
        Destroy(gameObject);
    }
}
