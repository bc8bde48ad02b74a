/*
 * An enemy tank that scales its shot and contact damage to the run's distance and gate level, then
 * fires a TankMissile from shootPos on a fixed interval until the game ends. Touching the player
 * deals explosionDamage through the shared GameManager, and reaching the end line removes the
 * tank.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Tank : Edible
{
    public Transform shootPos;
    GameManager gameManager;
    public GameObject missile;

    [Header("STATE")]
    public float damage = 10f;
    public float projectileShootDelay = 3.0f;
    public float explosionDamage = 50f;

    protected override void Awake() 
    {
        base.Awake();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    protected override void Start()
    {
        base.Start();

        // Spreads speed by up to 20% either way, so a base of 5 gives a value between 4 and 6.
        moveSpeed = Random.Range(moveSpeed * 0.8f, moveSpeed * 1.2f);
        SetAbilityByDistance();
        // Started after the scaling so that even the first missile carries the scaled damage.
        StartCoroutine(Shoot());
    }

    void SetAbilityByDistance()
    {
        // Grows linearly with distance times enemyDamageRate, plus a gate-level bonus. For
        // example, damage 10, distance 100, rate 0.01 and gateLevel 2 give 10*2 + 2*1*0.3 = 20.6.
        damage = damage * (1 + gameManager.distance * gameManager.enemyDamageRate) +
                 DataManager.Instance.gateLevel * gameManager.distance * gameManager.enemyDamageRate * 0.3f;

        explosionDamage = explosionDamage * (1 + gameManager.distance * gameManager.enemyDamageRate)
                          + DataManager.Instance.gateLevel * gameManager.distance * gameManager.enemyDamageRate * 0.3f;
    }

    IEnumerator Shoot()
    {
        while(!gameManager.gameOver)
        {
            GameObject missileIns = Instantiate(missile, shootPos.transform.position, Quaternion.identity);
            missileIns.GetComponent<TankMissile>().damage = damage;
            yield return new WaitForSeconds(projectileShootDelay);
        }
    }


    private void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.CompareTag("Player"))
        {
            gameManager.ActiveExplosionEffect(gameObject.transform.position, 0);
            gameManager.TakeDamage(explosionDamage);
        }

        if(coll.CompareTag("EndLine"))
        {
            Destroy(gameObject);
        }
    }

}
