/*
 * Picks a random sprite each time the object is enabled, and on StartCorSpiltMeat runs a coroutine
 * that flings it diagonally, up-right or down-left with equal chance, at a randomized easing speed
 * for 0.3 to 0.5 seconds while holding y between minY and maxY. When the motion ends, the Edible
 * component cached in Awake changes its sort layer order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Meat : MonoBehaviour {
    public SpriteRenderer spriteR;

    public Sprite[] meatImage;

    Edible edible;

    public float splitSpeed = 10;
    public float maxY = 1f;
    public float minY = -2.8f;

    void Awake() {
        edible = GetComponent<Edible>();
    }

    void OnEnable() {
        spriteR.sprite = meatImage[Random.Range(0, meatImage.Length)];
    }

    public void StartCorSpiltMeat() {
        StartCoroutine(SplitMeat());
    }

    IEnumerator SplitMeat() {
        float time = 0;
        float split = 1;
        if (Random.Range(0f, 1f) > 0.5f) {
            split = -1;
        } else {
            split = 1;
        }
        float vX = splitSpeed * Random.Range(0.7f, 1.3f) * split;
        float vY = splitSpeed * Random.Range(0.7f, 1.3f) * split;
        float changeSplitTime = Random.Range(0.3f, 0.5f);

        while (time < changeSplitTime) {
            // Speed factor falls from 4T² at the start to zero at T; with T = 0.4 it starts at
            // 0.64.
            float s = -(time * time - changeSplitTime * changeSplitTime) * 4f;

            transform.Translate(vX * Time.deltaTime * s, vY * Time.deltaTime * s, 0);
            time += Time.deltaTime;
            if (transform.position.y > maxY || transform.position.y < minY) {
                transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, minY, maxY), transform.position.z);
            }
            yield return null;
        }
        edible.ChangeSortLayerOrder();
    }
}
