/*
 * For roughly seven seconds, spawns pooled small or big meat at random paired start points and
 * slides each one toward its matching drop point. It sets the experience and health values on each
 * item's Edible component. A sound plays when each slide ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RainOfFlesh : MonoBehaviour
{
    public Transform[] startPos;
    public Transform[] dropPos;
    public float smallMeatExpAmount = 1;
    public float smallMeatHealthAmount = 5;
    public float bigMeatExpAmount = 1.5f;
    public float bigMeatHealthAmount = 7;
    public void RainOfFleshStart()
    {
        StartCoroutine(DropMeats());
    }

    IEnumerator DropMeats()
    {
        float t = 0f;
        while (t <= 7)
        {
            // One index selects both arrays, so dropPos must be at least as long as startPos and
            // ordered to match it.
            int dropNumber = Random.Range(0, startPos.Length);
            float waitTime = Random.Range(0.1f, 0.3f);
            GameObject item;
            // Gives an even chance of small or big meat.
            if (Random.Range(0f, 1f) > 0.5f)
            {
                item = ObjectPooler.current.GetPooledSmallMeat();
                item.GetComponent<Edible>().increaseExpAmount = smallMeatExpAmount;
                item.GetComponent<Edible>().recoverHealthAmount = smallMeatHealthAmount;
            }
            else
            {
                item = ObjectPooler.current.GetPooledBigMeat();
                item.GetComponent<Edible>().increaseExpAmount = bigMeatExpAmount;
                item.GetComponent<Edible>().recoverHealthAmount = bigMeatHealthAmount;
            }
            item.transform.position = startPos[dropNumber].position;
            item.transform.rotation = Quaternion.identity;
            item.SetActive(true);
            StartCoroutine(MoveDown(item, dropNumber));
            // Adds the random waits, averaging 0.2 s, so about 35 items fall in the seven seconds.
            t += waitTime;
            yield return new WaitForSeconds(waitTime);
        }
    }

    IEnumerator MoveDown(GameObject item, int dropNumber)
    {
        float t = 0f;
        while (t <= 1f)
        {
            if(item != null)
                item.transform.position = Vector3.Lerp(startPos[dropNumber].position, dropPos[dropNumber].position, t);
            else
                break;
            // At playerMoveSpeed 1, t gains 0.3 per second, so a slide lasts about 3.3 seconds.
            t += Time.deltaTime * GameManager.playerMoveSpeed * 0.3f;
            yield return null;
        }
        // Also plays when the loop exits because the item became null.
        SoundManager.Instance.FlipCardSound();
    }
}
