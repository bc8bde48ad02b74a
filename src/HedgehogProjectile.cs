/*
 * Spins itself to a random angle within ±rotateAmount degrees, flies along its local right axis at
 * moveSpeed, and is destroyed after 20 seconds, on touching an Enemy (after calling
 * ExcuteDamagedAndKnockback with 20 and its transform), or on touching an "EndLine" collider.
 */
using UnityEngine;

public class HedgehogProjectile : MonoBehaviour {

    public float moveSpeed = 20f;
    public float rotateAmount = 65f;

    void Start () {
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(-rotateAmount, rotateAmount));
        Destroy(gameObject, 20f);
    }

	void Update () {
        transform.Translate(Vector3.right * moveSpeed * Time.deltaTime, Space.Self);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.GetComponent<Enemy>() != null)
        {
            coll.GetComponent<Enemy>().ExcuteDamagedAndKnockback(20, transform, true);
            Destroy(gameObject);
        }

        if(coll.CompareTag("EndLine"))
        {
            Destroy(gameObject);
        }
    }
}
