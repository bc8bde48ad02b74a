/*
 * Damages and knocks back each Enemy entering this trigger by knockbackAmount, skipping enemies
 * whose eattenInstantly flag is set.
 */
using UnityEngine;

public class Unicorn : MonoBehaviour
{
    public float knockbackAmount = 20f;
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.GetComponent<Enemy>() != null)
        {
            if(!coll.GetComponent<Enemy>().eattenInstantly)
                coll.GetComponent<Enemy>().ExcuteDamagedAndKnockback(knockbackAmount, transform, true);
        }
    }
}
