/*
 * Drives a support unit that moves left across the screen, drops three or four enemies from
 * spawnPos in a short stagger, and removes itself when it reaches the EndLine trigger. While a
 * puff, boost or mother-maggot state is active, it plays no sound and skips spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AirSupport : MonoBehaviour
{
    public GameObject[] spawnEnemy;
    public Transform spawnPos;
    public float leftMoveSpeed = 2.0f;
    private GameManager gameManager;

    private void Awake()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private void Start()
    {
        if(gameManager.puffState == false && gameManager.boostState == false && gameManager.motherMaggotSummonState == false)
        {
            SoundManager.Instance.AirSupportSound();
        }
        StartCoroutine(SpawnEnemy());
    }

    private void Update()
    {
        // Moves left faster than the scroll: with playerMoveSpeed 5 and leftMoveSpeed 2, it covers
        // 7 units per second.
        transform.Translate(Vector2.left * (GameManager.playerMoveSpeed + leftMoveSpeed) * Time.deltaTime);
    }

    IEnumerator SpawnEnemy()
    {
        // Random.Range(3, 5) with integers returns 3 or 4 and is drawn again at every check of the
        // condition. A pass taken while a blocking state is active spawns nothing and does not
        // wait.
        for (int i = 0; i < Random.Range(3, 5); i++)
        {
            GameObject go;
            if (gameManager.puffState == false && gameManager.boostState == false && gameManager.motherMaggotSummonState == false)
            {
                go = Instantiate(spawnEnemy[Random.Range(0, spawnEnemy.Length)], spawnPos.position, Quaternion.identity);
                StartCoroutine(MoveDownEnemy(go.transform));
                yield return new WaitForSeconds(0.3f);
            }
        }
    }

    IEnumerator MoveDownEnemy(Transform enemyTransform)
    {
        // The collider stays off while the enemy falls and is turned back on below, so the enemy
        // cannot be hit or collide during the drop.
        enemyTransform.GetComponent<Collider2D>().enabled = false;
        // At 8 units per second, the fall lasts 0.15 to 0.45 seconds, so the enemy drops about 1.2
        // to 3.6 units unless it reaches gameManager.minY first.
        float tempTimer = Random.Range(0.15f, 0.45f);
        float timer = 0.0f;

        while (timer < tempTimer)
        {
            if (gameManager.minY >= enemyTransform.position.y)
            {
                break;
            }
            enemyTransform.Translate(Vector3.down * 8.0f * Time.deltaTime);
            timer += Time.deltaTime;
            yield return null;
        }
        enemyTransform.GetComponent<Enemy>().ChangeSortLayerOrder();
        enemyTransform.GetComponent<Collider2D>().enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("EndLine"))
        {
            Destroy(this.gameObject);
        }
    }
}
