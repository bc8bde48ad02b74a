/*
 * Drives an enemy-side creature through two coroutine loops that re-launch themselves. One makes
 * short random hops inside a bounding box and then rests. The other periodically swaps to a firing
 * sprite, spawns a parasite and plays a sound. Sprite draw order comes from vertical position, so
 * lower objects can sort relative to others that use Edible.sortLayerRatio. InitSortLayerOrder
 * must run before ChangeSortLayerOrder, because it fills the arrays the latter reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Infestor : MonoBehaviour
{
    public SpriteRenderer infestorSpriteR;
    public Sprite[] infestorSprite;

    public GameObject parasite;

    /// <summary>
    /// Each child renderer's authored sortingOrder, kept so the y-based offset is added to it
    /// rather than replacing it.
    /// </summary>
    [HideInInspector]
    public int[] originalSortLayer;

    [HideInInspector]
    public SpriteRenderer[] spriteRenderers;

    #region Movement Limit Position
    public float maxX;
    public float minX;
    public float maxY;
    public float minY;
    #endregion

    public float coolTime = 10f;

    public float moveSpeed = 2f;
    public float restTime = 3f;

    void Start()
    {
        InitSortLayerOrder();
        StartCoroutine(Movement());
        StartCoroutine(ShootParasite());
    }

    /// <summary>
    /// Caches every child SpriteRenderer and its starting order, then applies the y offset. For
    /// example, with a ratio r, y = 1.5 and original 3, the order is (int)(1.5 * r) + 3; the cast
    /// truncates toward zero.
    /// </summary>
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

    /// <summary>
    /// Recomputes from the stored originals, so repeated calls do not pile up offsets; it is called
    /// only once each hop ends.
    /// </summary>
    public void ChangeSortLayerOrder()
    {
        for (int i = 0; i < spriteRenderers.Length; i++)
        {
            spriteRenderers[i].sortingOrder = (int)(transform.position.y * Edible.sortLayerRatio) + originalSortLayer[i];
        }
    }

    /// <summary>
    /// Needs at least two sprites: index 1 is shown while firing and index 0 again after 0.3 s, and
    /// the cycle repeats every coolTime.
    /// </summary>
    IEnumerator ShootParasite()
    {
        yield return new WaitForSeconds(coolTime);
        infestorSpriteR.sprite = infestorSprite[1];

        Instantiate(parasite, transform.position, Quaternion.identity);
        SoundManager.Instance.PlayerShootSound();

        yield return new WaitForSeconds(0.3f);
        infestorSpriteR.sprite = infestorSprite[0];
        StartCoroutine(ShootParasite());
    }

    IEnumerator Movement()
    {

        float t = 0;
        float x;
        float addX;
        float addY;
        float lastSpeed;
        float randomRun;
        float changeX;

        // Select X Way
        x = 1;
        // Because the same sign multiplies both axes, each hop goes either up-right or down-left.
        if (Random.Range(0f, 1f) > 0.5f)
        {
            x = -1;
        }
        else
        {
            x = 1;
        }

        // Initalize Value and Random Range
        addY = moveSpeed * Random.Range(0.7f, 1.3f) * x;
        addX = moveSpeed * Random.Range(0.7f, 1.3f) * x;
        randomRun = Random.Range(restTime * 0.5f, restTime * 1.5f);
        lastSpeed = Random.Range(1.5f, 2.5f);

        // The speed factor -t² + t·lastSpeed is zero at the start and at t = lastSpeed, and peaks
        // at lastSpeed²/4 halfway through, so a hop eases in and out; with lastSpeed 2 the peak is
        // 1 at t = 1.
        while (t < lastSpeed)
        {
            // using the curve -t * t + t * lastSpeed.
            changeX = -t * t + t * lastSpeed;
            transform.Translate(addX * Time.deltaTime * changeX, addY * Time.deltaTime * changeX, 0);
            t += Time.deltaTime;

            // Keep inside the movement limit.
            if (transform.position.x > maxX || transform.position.x < minX || transform.position.y > maxY || transform.position.y < minY)
            {
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), Mathf.Clamp(transform.position.y, minY, maxY), transform.position.z);
            }

            yield return null;
        }

        ChangeSortLayerOrder();

        // Rests a random 0.5–1.5 times restTime before starting a new hop with fresh random
        // values.
        yield return new WaitForSeconds(randomRun);
        StartCoroutine(Movement());

    }
}
