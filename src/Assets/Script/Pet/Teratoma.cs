/*
 * Deactivates any enemy projectile that enters this trigger.
 */
using UnityEngine;

public class Teratoma : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("EnemyProjectile"))
        {
            coll.gameObject.SetActive(false);
        }
    }

}
