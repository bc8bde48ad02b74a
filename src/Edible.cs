/*
 * Moves a pickup left relative to the player's speed each frame, gives its child sprites a sorting
 * order derived from height, and removes or deactivates it at the end line. Subclasses overriding
 * Start must call the base Start so the sort order arrays are filled.
 */
using UnityEngine;

public class Edible : MonoBehaviour
{
    /// <summary>
    /// Converts world y into sorting order: at y = 1.5, a sprite with order 2 gets -1500 + 2 =
    /// -1498, so lower objects draw in front of higher ones.
    /// </summary>
    public static float sortLayerRatio = -1000;

    [HideInInspector]
    public int[] originalSortLayer;
    [HideInInspector]
    public SpriteRenderer[] spriteRenderers;

    public bool notEatable;
    public bool isObjectPool;

    public bool coin;
    public bool meat;
    public float moveSpeed = 2f;
    public float recoverHealthAmount = 5f;
    public float increaseExpAmount = 1;
    public double dropGold = 1;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
        InitSortLayerOrder();
    }
    public void InitSortLayerOrder()
    {
        spriteRenderers = GetComponentsInChildren<SpriteRenderer>();

        originalSortLayer = new int[spriteRenderers.Length];
        for (int i = 0; i < spriteRenderers.Length; i++)
        {
            originalSortLayer[i] = spriteRenderers[i].sortingOrder;
            spriteRenderers[i].sortingOrder = (int)(transform.position.y * sortLayerRatio) + originalSortLayer[i];
        }
    }
    public void ChangeSortLayerOrder()
    {
        for (int i = 0; i < spriteRenderers.Length; i++)
        {
            spriteRenderers[i].sortingOrder = (int)(transform.position.y * sortLayerRatio) + originalSortLayer[i];
        }
    }
    void Update()
    {
        // Net leftward speed is the player's speed minus moveSpeed. Equal speeds hold the object
        // still, and a negative moveSpeed moves it faster than the scroll.
        transform.Translate(Vector2.left * (GameManager.playerMoveSpeed - moveSpeed) * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("EndLine"))
        {
            if (!isObjectPool)
            {
                Destroy(this.gameObject);
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
    }

}
