/*
 * Tracks a tank's health and, once damage takes it to zero, spawns an explosion that is destroyed
 * after five seconds. A maxHealth of exactly 1 marks an enemy, which reports an enemy kill and
 * destroys itself. Any other tank reports the player killed.
 */
using System;
using UnityEngine;

public class TankHealth : MonoBehaviour
{
    public GameObject explosionPrefab;
    public float maxHealth = 1f;
    public float health = 1f;

    private void Start()
    {
        health = maxHealth;
    }

    public void Damage(float damage)
    {
        // Damage is skipped once health is at or below zero, so later hits do not call Die again.
        if (health > 0)
        {
            health -= damage;
            if (health <= 0)
            {
                Die();
            }
        }
    }

    public void Die()
    {
        health = 0;
        UnityEngine.Object explosion = Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        Debug.Log(explosion);
        Destroy(explosion, 5f);

        if (maxHealth == 1)
        {
            LevelManager.OnEnemyKilled();
            Destroy(gameObject);
        }
        else
        {
            LevelManager.OnPlayerKilled();
        }
    }
}
