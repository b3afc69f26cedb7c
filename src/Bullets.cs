/*
 * Moves a projectile forward each frame. Before each move it casts a ray the length of that step,
 * so a hit between frames is not skipped. The object destroys itself after timer seconds.
 */
using UnityEngine;

public class Bullets : MonoBehaviour
{
    public LayerMask projectile;
    float speed = 10;
    public float timer = 1.5f;

    public float damage;

    void Start()
    {
        // The timer value is read once here, so changing it after Start does not move the
        // destruction time.
        Destroy(gameObject, timer);
    }
    void Update()
    {
        float moveDistance = speed * Time.deltaTime;
        getHit(moveDistance);
        transform.Translate(Vector3.forward * moveDistance);
    }

    public void setSpeed(float newSpeed) {
        speed = newSpeed;
    }
    void getHit(float distance) {
        Ray ray = new Ray(transform.position, transform.forward);
        // Only colliders on the projectile mask count, triggers included. A Player hit goes to the
        // tagged Player component, and an Enemy hit goes to the damageable found on the collider.
        if (Physics.Raycast(ray, out RaycastHit hit, distance, projectile, QueryTriggerInteraction.Collide)) {
            damageable target = hit.collider.GetComponent<damageable>();
            if (hit.collider.gameObject.tag == "Player" && target != null) {
                GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().TakeBullet(damage, hit);
            }
            if (hit.collider.gameObject.tag == "Enemy" && target != null) {
                target.TakeBullet(damage, hit);
            }
        }
    }
}
