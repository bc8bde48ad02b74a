/*
 * Moves toward an Enemy found in the scene, deals 5 damage with knockback on contact and then
 * destroys itself; when no enemy exists, it searches again every 0.2 seconds.
 */
using System.Collections;
using UnityEngine;

public class Scarab : MonoBehaviour
{
    public float moveSpeed = 5f;

    void Start()
    {
        StartCoroutine(ChaseEnemy());
    }

    IEnumerator ChaseEnemy()
    {
        Enemy enemy;
        while (true)
        {
            enemy = FindObjectOfType<Enemy>();
            // Unity's null check treats destroyed objects as null, so this loop ends once the
            // target is destroyed.
            while (enemy != null)
            {
                Vector3 dir = enemy.transform.position - transform.position;
                // Atan2 gives the heading in degrees so local right faces the enemy; for example,
                // dir (0,1) gives 90.
                float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

                transform.Translate(Vector3.right * moveSpeed * Time.deltaTime, Space.Self);
                if (Vector3.Distance(enemy.transform.position, transform.position) < 0.15f)
                {
                    enemy.ExcuteDamagedAndKnockback(5, transform, true);
                    Destroy(gameObject);
                }
                yield return null;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
}
