/*
 * Flies along its local right each frame, dealing 20 damage with knockback to an Enemy it touches,
 * and is destroyed then or at an EndLine.
 */
using UnityEngine;

public class ThirdEye : MonoBehaviour
{
    public float moveSpeed = 15f;

    void Update()
    {
        transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.GetComponent<Enemy>() != null)
        {
            coll.GetComponent<Enemy>().ExcuteDamagedAndKnockback(20f, transform, true);
            Destroy(gameObject);
        }
        if (coll.CompareTag("EndLine")) Destroy(gameObject);
    }
}
