/*
 * Fires a reusable projectile that can aim itself at the Player's position when enabled, then
 * flies along its local right axis while drifting left at the world scroll speed. It disables
 * itself after ten seconds, on hitting the Player (dealing damage) or on touching the EndLine.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    Vector3 targetPos;

    [HideInInspector]
    public float damage;

    public bool explosionProjectile;

    public bool guided = true;
    public float moveSpeed = 10;

    private void OnEnable()
    {
        // OnDisable cancels this timer, so a projectile disabled early and re-enabled gets a fresh
        // ten seconds.
        Invoke("DeactiveGameObject", 10);

        if (guided)
        {
            if (GameObject.Find("Player") == null)
                return;
            targetPos = GameObject.Find("Player").transform.position;
            Vector3 dirVector = targetPos - transform.position;
            // Atan2 gives the direction's angle; a target straight above yields 90°, turning local
            // right toward the Player.
            float radZ = Mathf.Atan2(dirVector.y, dirVector.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(radZ, Vector3.forward);
        }
    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    void Update()
    {
        transform.Translate(Vector3.right * moveSpeed * Time.deltaTime, Space.Self);
        // Moves in world space, so the leftward scroll ignores the projectile's rotation.
        transform.Translate(Vector2.left * GameManager.playerMoveSpeed * Time.deltaTime, Space.World);
    }


    void DeactiveGameObject()
    {
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Player"))
        {
            GameManager gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
            gameManager.TakeDamage(damage);
            gameObject.SetActive(false);

            if (explosionProjectile)
            {
                gameManager.ActiveExplosionEffect(GameObject.Find("Player").transform.position, 2);
            }
        }

        if (coll.CompareTag("EndLine"))
        {
            gameObject.SetActive(false);
        }

    }

}
