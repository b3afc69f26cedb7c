/*
 * Contract for objects that take bullet and collision damage. isLiving implements both methods.
 */
using UnityEngine;

public interface damageable
{
    void TakeBullet(float damage, RaycastHit hit);
    void TakeHit(float damage, Collision collision);
}
