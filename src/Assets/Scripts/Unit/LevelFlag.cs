/*
 * Scrolls the flag left at the player's speed, plays the barricade-pass sound on touching the
 * player, and destroys it at the end line.
 */
using UnityEngine;

public class LevelFlag : MonoBehaviour {
    void Update() {
        transform.Translate(Vector2.left * GameManager.playerMoveSpeed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D coll) {
        if (coll.CompareTag("Player")) {
            SoundManager.Instance.BarricadePassSound();
        }
        if (coll.CompareTag("EndLine")) {
            Destroy(gameObject);
        }
    }
}
