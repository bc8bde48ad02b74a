/*
 * A missile fired by Tank that flies left, damages the player on contact and then disappears; Tank
 * sets damage right after spawning it.
 */
using UnityEngine;

public class TankMissile : MonoBehaviour
{
    [HideInInspector]
    public float damage;

    public float moveSpeed = 20f;
    void Update()
    {
        // Adds the static player speed, so a moveSpeed of 20 with a player speed of 10 closes at
        // 30 units per second.
        transform.Translate(Vector3.left * 
                            (moveSpeed + GameManager.playerMoveSpeed) * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.CompareTag("Player"))
        {
            GameManager gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

            gameManager.TakeDamage(damage);

            // Damage always applies, but the explosion effect shows only when no puff, boost or
            // summon state is active.
            if(!gameManager.puffState && !gameManager.boostState
                                      && !gameManager.motherMaggotSummonState)
            {
                gameManager.ActiveExplosionEffect(transform.position, 1);
            }
            Destroy(gameObject);
             
        }

        if(coll.CompareTag("EndLine"))
        {
            Destroy(gameObject);
        }
    }
}
