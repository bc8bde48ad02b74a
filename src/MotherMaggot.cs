/*
 * Acts as a sweeping trigger that clears or collects whatever it touches, handling each tag
 * separately. Edibles are passed to the player, boxes add to the game manager's count, and pooled
 * objects are deactivated rather than destroyed, so a pool that reuses inactive objects can hand
 * them out again.
 */
using UnityEngine;

public class MotherMaggot : MonoBehaviour {

    public Player player;
    public GameManager gameManager;
    
    void OnTriggerEnter2D(Collider2D coll)
    {
        // ProjectileDestroyer
        if(coll.CompareTag("EnemyProjectile"))
        {
            coll.gameObject.SetActive(false);
        }

        // EdibleCollider to try eat.
        if (coll.CompareTag("Edible"))
        {
            Edible edible = coll.GetComponent<Edible>();
            player.Eat(edible);
            Destroy(coll.gameObject);
        }

        // Destroy Box.
        if(coll.CompareTag("Box"))
        {
            gameManager.getBoxNumber += 1;
            Destroy(coll.gameObject);
        }

        // ObjectPool Edible.
        if (coll.CompareTag("ObjectPoolEdible"))
        {
            Edible edible = coll.GetComponent<Edible>();
            player.Eat(edible);
            coll.gameObject.SetActive(false);
        }

        // Destroy All hazard
        if (coll.CompareTag("Hazard"))
        {
            Destroy(coll.gameObject);
        }

        if(coll.CompareTag("AirSupport"))
        {
            Destroy(coll.gameObject);
        }

    }

    /// <summary>
    /// Tells the game manager the boost is over before hiding itself.
    /// </summary>
    public void DisableObject()
    {
        gameManager.MotherMaggotBoostEnd();
        gameObject.SetActive(false);
    }
}
