/*
 * Obstacle that scrolls left faster than the player and may bounce between the GameManager's minY
 * and maxY. Awake caches the GameManager before Start reads it. Start fixes the sort order, scales
 * damage by distance and gate level, and randomizes speed once. Touching the player applies the
 * damage and destroys the hazard, and reaching the end line destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hazard : MonoBehaviour
{
    [HideInInspector]
    public int[] originalSortLayer;
    [HideInInspector]
    public SpriteRenderer[] spriteRenderers;

    private GameManager gameManager;

    public float leftMoveSpeed = 2f;
    public float damage = 5f;
    public bool upDownMovement;
    public float upDownSpeed = 5f;
    private void Awake()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void Start()
    {
        InitSortLayerOrder();
        SetAbilityByDistance();
        // Randomizes speed to within 20% of the inspector value, so 2 becomes a value from 1.6 to
        // 2.4.
        leftMoveSpeed = Random.Range(leftMoveSpeed * 0.8f, leftMoveSpeed * 1.2f);

        if (upDownMovement)
        {
            StartCoroutine(MoveUpDown());
        }
    }
    public void InitSortLayerOrder()
    {
        spriteRenderers = GetComponentsInChildren<SpriteRenderer>();

        originalSortLayer = new int[spriteRenderers.Length];
        for (int i = 0; i < spriteRenderers.Length; i++)
        {
            originalSortLayer[i] = spriteRenderers[i].sortingOrder;
            spriteRenderers[i].sortingOrder = (int)(transform.position.y * Edible.sortLayerRatio) + originalSortLayer[i];
        }
    }
    public void ChangeSortLayerOrder()
    {
        for (int i = 0; i < spriteRenderers.Length; i++)
        {
            spriteRenderers[i].sortingOrder = (int)(transform.position.y * Edible.sortLayerRatio) + originalSortLayer[i];
        }
    }
    void SetAbilityByDistance()
    {
        // Example with base 5, distance 100, rate 0.01 and gate level 2: 5 × (1 + 1) + 2 × 100 ×
        // 0.01 × 0.3 = 10.6.
        damage = damage * (1 + gameManager.distance * gameManager.enemyDamageRate) + DataManager.Instance.gateLevel * gameManager.distance * gameManager.enemyDamageRate * 0.3f;
    }
    void Update()
    {
        // Its own speed adds to the player's scroll speed, unlike Edible, where moveSpeed is
        // subtracted.
        transform.Translate(Vector2.left * (GameManager.playerMoveSpeed + leftMoveSpeed) * Time.deltaTime);
    }
    IEnumerator MoveUpDown()
    {
        bool dir;
        if (0.5f > Random.Range(0f, 1f))
        {
            dir = true;
        }
        else
        {
            dir = false;
        }

        while (true)
        {
            if (dir)
            {
                // Each inner loop steps once per frame until the hazard passes the bound. If the
                // hazard already starts beyond that bound, the loop exits at once and only the
                // direction flips.
                while (gameManager.maxY > transform.position.y)
                {
                    transform.Translate(Vector3.up * Time.deltaTime * upDownSpeed);
                    yield return null;
                }
            }
            else
            {
                while (gameManager.minY < transform.position.y)
                {
                    transform.Translate(Vector3.down * Time.deltaTime * upDownSpeed);
                    yield return null;
                }
            }
            // Sorting order is recomputed only at each turn, not during the vertical travel.
            ChangeSortLayerOrder();
            dir = !dir;
        }



    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("EndLine"))
        {
            Destroy(this.gameObject);
        }
        if (coll.CompareTag("Player"))
        {

            GameManager gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
            gameManager.TakeDamage(damage);
            Destroy(this.gameObject);

        }
    }
}
