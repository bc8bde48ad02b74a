/*
 * Every coolTime seconds, stretches this sprite toward the first Enemy found. When its tip gets
 * within 0.3 units, the enemy is caught and dragged back to tonguePoint while it spins. The Start
 * and ChaseEnemy coroutines share spriteLength and the backward flag. The pull-back loop runs
 * until that enemy is destroyed, then any remaining length shrinks to zero and rotation resets
 * before the next wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tongue : MonoBehaviour
{
    float spriteLength;
    bool backward;

    public Transform tonguePoint;
    public float increaseLengthSpeed = 5;
    public float coolTime = 6f;

    void Start()
    {
        // Read while the x scale is still its original value, so spriteLength times localScale.x
        // later gives the tongue's current world length.
        spriteLength = (GetComponent<SpriteRenderer>().bounds.size.x);
        transform.localScale = new Vector3(0, 1, 1);
        StartCoroutine(ChaseEnemy());
    }

    IEnumerator ChaseEnemy()
    {
        Enemy enemy;
        bool isRotating;
        while (true)
        {
            yield return new WaitForSeconds(coolTime);

            enemy = FindObjectOfType<Enemy>();
            isRotating = false;
            while (enemy != null)
            {
                if (!backward)
                {
                    Vector3 dir = enemy.transform.position - transform.position;
                    float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                    transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
                    transform.localScale += Vector3.right * increaseLengthSpeed * Time.deltaTime;
                }
                else
                {
                    // Ensures the spin coroutine and shadow hiding happen once per catch, not
                    // every frame of the pull-back.
                    if (!isRotating)
                    {
                        StartCoroutine(RotationAnimation(enemy.transform));
                        enemy.shadow.SetActive(false);
                        isRotating = true;
                    }
                    transform.localScale -= Vector3.right * increaseLengthSpeed * Time.deltaTime;
                    enemy.transform.position = tonguePoint.position;
                }

                float distance = Vector3.Distance(enemy.transform.position, transform.position);

                // Compares the gap to the enemy with the tongue's length: with spriteLength 2 and
                // scale 1.6 the length is 3.2, so a distance of 3.4 leaves 0.2 and triggers the
                // catch.
                if (distance - (spriteLength * transform.localScale.x) < 0.3f && !backward)
                {
                    SoundManager.Instance.TongueSound();
                    enemy.moveSpeed = GameManager.playerMoveSpeed;
                    enemy.hp = 1;
                    enemy.eattenInstantly = true;
                    // Halts the enemy's own coroutines so they no longer act on it while it is
                    // being pulled in.
                    enemy.StopAllCoroutines();
                    backward = true;
                }
                yield return null;
            }
            // Retracts whatever length is left once the caught enemy no longer exists.
            while (transform.localScale.x > 0)
            {
                transform.localScale -= Vector3.right * increaseLengthSpeed * Time.deltaTime;
                yield return null;
            }

            backward = false;
            transform.rotation = Quaternion.Euler(Vector3.zero);
            transform.localScale = new Vector3(0, 1, 1);
        }
    }

    /// <summary>
    /// Spins the target about 900 degrees per second for one second, stopping early if it is
    /// destroyed.
    /// </summary>
    IEnumerator RotationAnimation(Transform enemy)
    {
        float t = 0f;
        while (t < 1f)
        {
            if (enemy != null)
                enemy.Rotate(Vector3.forward * 900f * Time.deltaTime);
            else
                break;
            t += Time.deltaTime;
            yield return null;
        }
    }
}
