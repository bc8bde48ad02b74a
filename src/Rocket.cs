/*
 * Rocket pickup that scrolls in like an Edible, stops and shakes once it reaches waitXPos, then
 * dashes left. It damages the player on contact, with damage scaled the same way as Hazard's.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Rocket : Edible
{
    private GameManager gameManager;

    public float waitXPos = 5f;
    public float waitTime = 2f;
    public float explosionDamage = 30f;
    public float shakeSpeed = 30f;
    public float shakeAmount = 0.1f;
    public float dashSpeed = 10;

    protected override void Awake()
    {
        base.Awake();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

    }
    protected override void Start()
    {
        base.Start();
        SetAbilityByDistance();
        StartCoroutine(WaitAndDash());
    }

    IEnumerator WaitAndDash()
    {
        float time = 0;
        while (transform.position.x > waitXPos)
        {
            yield return null;
        }
        while (waitTime > time)
        {
            // Skipped while the game is paused, so both the shake and the timer hold still.
            if (Time.timeScale != 0)
            {
                // Matching the player's speed makes Edible's net leftward speed zero, so only the
                // sine shake moves it.
                moveSpeed = GameManager.playerMoveSpeed;
                transform.Translate(Vector3.right * Mathf.Sin(Time.time * shakeSpeed) * shakeAmount);
                time += Time.deltaTime;
            }
            yield return null;
        }
        if (!gameManager.boostState)
        {
            SoundManager.Instance.RocketStartSound();
        }
        // A negative moveSpeed makes Edible.Update move the rocket left at player speed plus
        // dashSpeed, for example 2 + 10 = 12 units per second.
        moveSpeed = -dashSpeed;
    }
    void SetAbilityByDistance()
    {
        explosionDamage = explosionDamage * (1 + gameManager.distance * gameManager.enemyDamageRate) + DataManager.Instance.gateLevel * gameManager.distance * gameManager.enemyDamageRate * 0.3f;
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Player"))
        {
            // The explosion effect shows only outside the puff, boost and summon states, while
            // damage is passed to TakeDamage in every state.
            if (!gameManager.puffState&&!gameManager.boostState && !gameManager.motherMaggotSummonState) 
            {
                gameManager.ActiveExplosionEffect(this.gameObject.transform.position, 1);
            }
                     
            gameManager.TakeDamage(explosionDamage);
        }
    }

}
