/*
 * Homes in on an Enemy: it turns to face the target each frame and moves forward along its local
 * right axis. Within 0.15 units it plays a sound, calls ChangeMeat on the enemy and destroys
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Parasite : MonoBehaviour {

    public float moveSpeed = 5f;

    void Start()
    {
        StartCoroutine(ChaseEnemy());
    }

    IEnumerator ChaseEnemy()
    {
        Enemy target;

        while (true)
        {
            // Picks whichever Enemy FindObjectOfType returns, not the nearest. When none exists,
            // or the target is destroyed, it retries every 0.2 seconds.
            target = FindObjectOfType<Enemy>();
            while (target != null)
            {
                Vector3 direction = target.transform.position - transform.position;
                float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                transform.Translate(Vector3.right * moveSpeed * Time.deltaTime, Space.Self);

                if(Vector3.Distance(target.transform.position, transform.position) < 0.15f)
                {
                    SoundManager.Instance.EnemyAttackedSound();
                    target.ChangeMeat();
                    Destroy(gameObject);
                }

                yield return null;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

}
