/*
 * Moves the player on a vertical track, runs three independent auto-fire weapons and applies the
 * effects of anything it touches and swallows. Update lifts the player while the mouse button is
 * held and lets it sink otherwise. Start* methods each replace one looping firing coroutine.
 * Contacts go through OnTriggerEnter2D, which either bounces a sturdy enemy away or routes the
 * object into Eat, directly or after the spin-in animation. Eat writes health, experience and gold
 * into the shared GameManager and DataManager and then refreshes their displays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Gold gathered in the current run, kept apart from the lifetime total in DataManager; it uses
    /// the same multiplied amount as that total.
    /// </summary>
    public double sumOfGoldThisRound;

    //controller
    public float knockbackPower = 30;
    /// <summary>
    /// Vertical speed in units per second, used both for rising and for sinking.
    /// </summary>
    public float upDownSpeed = 6.5f;
    public float maxY = 3;
    public float minY = -2.4f;

    //character
    private GameManager gameManager;
    public SpriteRenderer faceSR;
    public Sprite face_eat;
    public Sprite face_idle;
    /// <summary>
    /// Countdown for the eating face; resetting it while a motion is running keeps the eat face up
    /// for longer.
    /// </summary>
    float eatMotionTime;
    bool eattingState;

    //weapon
    public GameObject hedgehogProjectile;
    public GameObject scarabProjectile;
    public GameObject thirdEyeProjectile;
    public float hedgehogCoolTime = 3.5f;
    public float scarabCoolTime = 6.5f;
    Coroutine hedgehogCor;
    Coroutine scarabCor;
    Coroutine thirdEyeCor;

    void Awake()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }


    void Update()
    {
        // Nothing moves until a run has started, and nothing moves after it is over.
        if (!GameManager.gameStart || gameManager.gameOver)
            return;
        if (Input.GetMouseButton(0))
            transform.Translate(Vector3.up * upDownSpeed * Time.deltaTime);
        else
            transform.Translate(Vector3.down * upDownSpeed * Time.deltaTime);

        // Clamps height to the range from minY to maxY, -2.4 to 3 by default, so holding or
        // releasing the button cannot push the player out of bounds.
        transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, minY, maxY), transform.position.z);
    }

    /// <summary>
    /// Shows the eat face for about 0.3 s, in 0.1 s steps. A call made while eattingState is set
    /// only zeroes eatMotionTime, which stretches the running motion instead of starting a second
    /// one.
    /// </summary>
    IEnumerator EatingMotion()
    {
        eatMotionTime = 0;
        if (!eattingState)
        {
            eattingState = true;
            faceSR.sprite = face_eat;
            while (eatMotionTime < 0.3f)
            {
                eatMotionTime += 0.1f;
                yield return new WaitForSeconds(0.1f);
            }
            eattingState = false;
            faceSR.sprite = face_idle;
            eatMotionTime = 0;
        }

    }

    //Hedgehog Shoot mechanic
    public void StartShootHedgehogProjectile(int number)
    {
        // Stops the previous loop first, so a new call replaces the shot count instead of adding a
        // second parallel stream.
        if (hedgehogCor != null)
            StopCoroutine(hedgehogCor);
        hedgehogCor = StartCoroutine(ShootHedgehogProjectile(number));
    }

    /// <summary>
    /// Fires every hedgehogCoolTime seconds until game over, spawning all projectiles at once.
    /// During puff, boost or summon states the volley is skipped, but the cooldown still runs.
    /// </summary>
    IEnumerator ShootHedgehogProjectile(int number)
    {
        while (!gameManager.gameOver)
        {
            if (!gameManager.puffState && !gameManager.boostState && !gameManager.motherMaggotSummonState)
            {
                SoundManager.Instance.PlayerShootSound();

                for (int i = 0; i < number; i++)
                {
                    Instantiate(hedgehogProjectile, transform.position, Quaternion.identity);
                }
            }

            yield return new WaitForSeconds(hedgehogCoolTime);
        }
    }

    //Scarab Shoot mechanic
    public void StartShootScarabProjectile(int number)
    {
        if (scarabCor != null)
            StopCoroutine(scarabCor);
        scarabCor = StartCoroutine(ShootScarabProjectile(number));
    }

    /// <summary>
    /// Spaces the projectiles 0.5 s apart before the cooldown starts, so one cycle lasts number ×
    /// 0.5 + scarabCoolTime; for example, 3 shots take 1.5 + 6.5 = 8 s. The sound plays once per
    /// volley.
    /// </summary>
    IEnumerator ShootScarabProjectile(int number)
    {
        while (!gameManager.gameOver)
        {
            if (!gameManager.puffState && !gameManager.boostState && !gameManager.motherMaggotSummonState)
            {
                SoundManager.Instance.PlayerShootSound();
                for (int i = 0; i < number; i++)
                {
                    Instantiate(scarabProjectile, transform.position, Quaternion.identity);

                    yield return new WaitForSeconds(0.5f);
                }
            }

            yield return new WaitForSeconds(scarabCoolTime);
        }
    }


    //Third Eye Shoot mechanic
    public void StartShootThirdEyeProjectile(float coolTime)
    {
        if (thirdEyeCor != null)
            StopCoroutine(thirdEyeCor);
        thirdEyeCor = StartCoroutine(ShootThirdEyeProjectile(coolTime));
    }

    /// <summary>
    /// One projectile per coolTime seconds; the interval comes from the caller instead of a field.
    /// </summary>
    IEnumerator ShootThirdEyeProjectile(float coolTime)
    {
        while (!gameManager.gameOver)
        {
            if (!gameManager.puffState && !gameManager.boostState && !gameManager.motherMaggotSummonState)
            {
                SoundManager.Instance.PlayerShootSound();
                Instantiate(thirdEyeProjectile, transform.position, Quaternion.identity);
            }

            yield return new WaitForSeconds(coolTime);
        }
    }

    /// <summary>
    /// Stat gains are scaled by two factors. For example, recoverHealthAmount 10 with
    /// increaseAdditionalHp 0.2 and multipleIncreaseAdditionalHp 0.1 gives 10 × 1.2 × 1.1 = 13.2.
    /// Gold is dropGold × (1 + sumOfGetGoldAmount), so 10 gold at 0.5 adds 15 to both totals. The
    /// health clamp comes after the voodoo max-health increase, so the raised cap already applies
    /// to this meal.
    /// </summary>
    public void Eat(Edible edible)
    {
        // notEatable items still grant their stats; they only skip the eat face.
        if (!edible.notEatable)
        {
            StartCoroutine(EatingMotion());
        }
        //recover
        gameManager.currentHealth += edible.recoverHealthAmount * (1 + gameManager.increaseAdditionalHp) * (1 + gameManager.multipleIncreaseAdditionalHp);
        //experience
        gameManager.currentExp += edible.increaseExpAmount * (1 + gameManager.increaseAdditionalExp) * (1 + gameManager.multipleIncreaseAdditionalExp);

        DataManager.Instance.currentGold += edible.dropGold * (1 + gameManager.sumOfGetGoldAmount);
        sumOfGoldThisRound += edible.dropGold * (1 + gameManager.sumOfGetGoldAmount);

        if (gameManager.activateVoodoo && edible.recoverHealthAmount > 0)
        {
            gameManager.maxHealth += gameManager.consumableEternityIncreaseHp;
        }

        if (gameManager.currentHealth >= gameManager.maxHealth)
        {
            gameManager.currentHealth = gameManager.maxHealth;
        }
        gameManager.SetHealthText();
        gameManager.SetGoldText();
        gameManager.SetExp();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Edible"))
        {
            // An enemy with more than 1 hp resists being eaten unless boost or puff is active. It
            // is knocked back instead and may reflect damage onto the player.
            if (coll.GetComponent<Enemy>() != null && coll.GetComponent<Enemy>().hp > 1 && !gameManager.boostState && !gameManager.puffState)
            {
                Enemy enemy = coll.GetComponent<Enemy>();

                enemy.ExcuteDamagedAndKnockback(knockbackPower, transform, false);
                if (enemy.reflectionDamagable)
                {
                    gameManager.TakeDamage(enemy.reflectionDamage);
                }
            }
            else
            {
                Edible edible = coll.GetComponent<Edible>();
                // Enemies that are not eaten instantly get the spin-in animation. isEatten makes
                // sure only the first contact starts it, and the enemy's own coroutines are halted
                // so its behaviour cannot fight the animation.
                if (coll.GetComponent<Enemy>() != null && !coll.GetComponent<Enemy>().eattenInstantly)
                {
                    coll.GetComponent<Enemy>().shadow.SetActive(false);
                    if (!coll.GetComponent<Enemy>().isEatten)
                    {
                        StartCoroutine(EattenAnimation(coll.transform, edible));
                        coll.GetComponent<Enemy>().StopAllCoroutines();
                    }
                        
                    coll.GetComponent<Enemy>().isEatten = true;
                }
                else
                {
                    // Instant edibles are destroyed on contact and their stats applied
                    // immediately.
                    Destroy(coll.gameObject);
                    Eat(edible);
                }


                
            }


        }

        // These objects are deactivated rather than destroyed, and also play a coin or meat sound.
        if (coll.CompareTag("ObjectPoolEdible"))
        {
            Edible edible = coll.GetComponent<Edible>();
            Eat(edible);
            if (edible.coin)
            {
                SoundManager.Instance.PickGoldSound();
            }
            if (edible.meat)
            {
                SoundManager.Instance.EatMeatSound();
            }
            coll.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// With spinSpeed 4, progress reaches 1 after about 0.25 s. Over that time the enemy spins at
    /// 1800°/s (about 450° in total), shrinks by 4 scale units per second and slides from its start
    /// point toward the player's current position. Eat runs after the loop even if the enemy object
    /// was removed meanwhile, so the stats are always granted.
    /// </summary>
    IEnumerator EattenAnimation(Transform enemy, Edible edible)
    {
        // The bite sound plays only when moveSpeed equals the normal player speed.
        if(gameManager.moveSpeed == GameManager.playerMoveSpeed)
            SoundManager.Instance.EatMeatSound();

        float progress = 0;
        float spinSpeed = 4;
        Vector3 enemyPos = enemy.position;
        while (progress < 1)
        {
            if (enemy != null)
            {
                enemy.transform.Rotate(Vector3.forward * 1800 * Time.deltaTime);
                enemy.localScale = enemy.localScale - Vector3.one * Time.deltaTime * spinSpeed;
                enemy.position = Vector3.Lerp(enemyPos, this.transform.position, progress);
            }

            progress += Time.deltaTime * spinSpeed;
            yield return null;
        }
        Eat(edible);

        if (enemy != null)
            Destroy(enemy.gameObject);
    }
}
