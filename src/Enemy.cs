/*
 * Drives one enemy from spawn to death: it scales its damage by the game manager's distance and
 * gate level, turns armor pieces into extra hit points and then either holds position or runs
 * away. Start must call SetAbility before SetDirection, because SetDirection reads the weapon flag
 * and hit points that SetAbility sets. Armed enemies start one shooting coroutine per shoot point.
 * Each hit goes through ExcuteDamagedAndKnockback, which strips armor and knocks the enemy back
 * until hp reaches 1; the next hit turns it into pooled meat and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : Edible
{
    [Header("STATE")]
    public float damage = 10f;
    public int projectileNum;
    public float projectileShootDelay = 3f;
    public float reflectionDamage = 10f;
    public int meatNumber = 2;
    /// <summary>
    /// Set by SetAbility from the weapon array, not from the Inspector.
    /// </summary>
    private bool equippedWeapon;
    public bool reflectionDamagable;
    public bool smallMeat;
    public bool isGiant;
    public bool isRider;
    /// <summary>
    /// Hits the enemy can take before turning into meat; SetAbility adds one per armor entry.
    /// </summary>
    public int hp = 1;

    public float leftSpeed;

    public GameObject[] armor;
    public GameObject[] weapon;
    public Transform[] shootPos;
    /// <summary>
    /// Base run speed; Start replaces the Awake value with a randomized one.
    /// </summary>
    private float originalSpeed;

    public SpriteRenderer bodySpriteRenderer;
    public Sprite body_idle;
    public Sprite body_runaway;
    public Sprite body_damaged;
    private Animator animator;
    private GameManager gameManager;


    public GameObject body;
    private SpriteRenderer bodySpriteR;
    public GameObject shadow;

    public Sprite[] meatSprites;
    /// <summary>
    /// True while knockback runs, so the shooting loops wait frame by frame instead of firing.
    /// </summary>
    private bool cantShoot;
    [HideInInspector]
    public bool isEatten;
    /// <summary>
    /// Blocks overlapping knockbacks unless the caller allows continuous attacks.
    /// </summary>
    private bool isAttacked;

    [HideInInspector]
    public bool eattenInstantly;
    protected override void Awake()
    {
        base.Awake();

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        animator = GetComponentInChildren<Animator>();

        if (isRider)
        {
            shadow.transform.localPosition = new Vector3(-0.12f, -0.84f, 0);
        }
        // Overwritten in Start, after base.Start has run.
        originalSpeed = moveSpeed;
        bodySpriteR = body.GetComponent<SpriteRenderer>();
    }

    protected override void Start()
    {
        base.Start();

        // Randomizes speed to between 80% and 120% of moveSpeed, so enemies in a group run at
        // different speeds.
        originalSpeed = Random.Range(moveSpeed * 0.8f, moveSpeed * 1.2f);
        SetAbilityByDistance();
        SetAbility();
        SetDirection();

        if (equippedWeapon)
        {
            for (int i = 0; i < shootPos.Length; i++)
            {
                StartCoroutine(Shoot(i));
            }
        }

        // The enemy is destroyed after 15 seconds even if it is never eaten.
        Destroy(this.gameObject, 15f);
    }
    void SetAbilityByDistance()
    {
        // Example: damage 10, distance 100, rate 0.01, gate level 2 gives 10 × (1 + 1) + 2 × 100 ×
        // 0.01 × 0.3 = 20.6.
        damage = damage * (1 + gameManager.distance * gameManager.enemyDamageRate) + DataManager.Instance.gateLevel * gameManager.distance * gameManager.enemyDamageRate * 0.3f;
        if (reflectionDamagable)
        {
            reflectionDamage = reflectionDamage * (1 + gameManager.distance * gameManager.enemyDamageRate) + DataManager.Instance.gateLevel * gameManager.distance * gameManager.enemyDamageRate * 0.3f;
        }
    }
    public void ChangeMeat()
    {
        // If meatNumber is 0, no meat spawns, but the enemy is still destroyed.
        GameObject[] meats = new GameObject[meatNumber];
        if (smallMeat)
        {
            for (int i = 0; i < meats.Length; i++)
            {
                meats[i] = ObjectPooler.current.GetPooledSmallMeat();
                meats[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < meats.Length; i++)
            {
                meats[i] = ObjectPooler.current.GetPooledBigMeat();
                meats[i].SetActive(true);
            }
        }
        for (int i = 0; i < meats.Length; i++)
        {
            // Each piece carries 67% of the enemy's exp and healing, so two pieces together give
            // about 1.34 times the original.
            meats[i].GetComponent<Edible>().increaseExpAmount = increaseExpAmount * 0.67f;
            meats[i].GetComponent<Edible>().recoverHealthAmount = recoverHealthAmount * 0.67f;
            meats[i].transform.position = transform.position;
            meats[i].transform.rotation = Quaternion.identity;
            meats[i].SetActive(true);
            meats[i].GetComponent<Meat>().StartCorSpiltMeat();
        }


        Destroy(this.gameObject);
    }

    void SetAbility()
    {
        if (weapon.Length <= 0)
        {
            equippedWeapon = false;
        }
        else
        {
            equippedWeapon = true;
        }

        // Each armor entry adds one hit: hp 1 with two armor pieces becomes 3.
        for (int i = 0; i < armor.Length; i++)
        {
            hp++;
        }
    }

    void SetDirection()
    {
        // Armed, armored or giant enemies stand and fight. Only riders with armor left move, at a
        // negated speed drawn from 80–120% of leftSpeed. All other enemies here get speed 0.
        if (equippedWeapon || hp > 1 || isGiant)
        {
            animator.speed = 1;
            bodySpriteRenderer.sprite = body_idle;
            if (isRider)
            {
                if (hp > 1)
                {
                    moveSpeed = -Random.Range(leftSpeed * 0.8f, leftSpeed * 1.2f);
                }
                else
                {
                    moveSpeed = 0;
                }
            }
            else
            {
                moveSpeed = 0;
            }

        }
        else
        {
            bodySpriteRenderer.sprite = body_runaway;
            moveSpeed = originalSpeed;
            animator.enabled = true;
            animator.SetTrigger("Runaway");
            animator.speed = Mathf.Abs(moveSpeed);
            StartCoroutine(MoveUpDown());
        }

    }
    IEnumerator MoveUpDown()
    {
        // Vertical drift speed in units per second.
        float upDir = Random.Range(0.15f, 0.25f);
        Vector3 dir;
        if (Random.Range(0f, 1f) > 0.5f)
        {
            dir = Vector3.up;
        }
        else
        {
            dir = Vector3.down;
        }
        float moveTime = 0;
        // The upper bound is drawn again on every check, so each drift lasts roughly 1.2 to 1.6
        // seconds.
        while (moveTime < Random.Range(1.2f, 1.6f))
        {
            transform.Translate(dir * upDir * Time.deltaTime);
            // Keeps the enemy inside the manager's vertical play band.
            if (transform.position.y > gameManager.maxY || transform.position.y < gameManager.minY)
            {
                transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, gameManager.minY, gameManager.maxY), transform.position.z);
            }
            moveTime += Time.deltaTime;
            yield return null;
        }
        ChangeSortLayerOrder();
        yield return new WaitForSeconds(Random.Range(0.6f, 1f));
        // Starts a fresh copy of itself after the pause, so the drift repeats until the object is
        // destroyed.
        StartCoroutine(MoveUpDown());
    }
    public void ExcuteDamagedAndKnockback(float knockbackAmount, Transform attackingTransform, bool canContinousAttack)
    {
        // The effect and sound play on every call, even when the coroutine then returns early
        // because a knockback is already running.
        gameManager.ActiveBleedEffect(transform.position);
        SoundManager.Instance.EnemyAttackedSound();
        StartCoroutine(DamagedAndKnockback(knockbackAmount, attackingTransform, canContinousAttack));
    }
    IEnumerator DamagedAndKnockback(float knockbackAmount, Transform attackingTransform, bool canContinousAttack)
    {
        if (isAttacked && !canContinousAttack) yield break;
        isAttacked = true;

        if (hp > 1)
        {
            StartCoroutine(DamagedColorAnimation());
            cantShoot = true;
            // Removes only the first armor piece that is still active, one per hit.
            for (int i = 0; i < armor.Length; i++)
            {
                if (armor[i].activeSelf == true)
                {
                    armor[i].SetActive(false);
                    break;
                }
            }
            hp--;
            // A rider that drops to 1 hp gets the same shadow offset as before and switches to the
            // idle animation.
            if (isRider && hp <= 1)
            {
                shadow.transform.localPosition = new Vector3(-0.03f, -0.51f, 0);
                animator.SetTrigger("Idle");
            }
            bodySpriteRenderer.sprite = body_damaged;
            // Knockback starts at knockbackAmount and loses twice that amount per second, so after
            // the 0.5-second loop it is close to zero.
            moveSpeed = knockbackAmount;
            animator.speed = 0;

            float distance = (transform.position - attackingTransform.transform.position).y; // y의 반대 방향으로 튕겨 나감
            float time = 0;
            // Vertical push speed equals the y gap to the attacker. With a gap of 0.4 the enemy
            // moves about 0.2 units over the half second, away from the attacker's side.
            while (time <= 0.5f)
            {
                transform.Translate(Vector3.up * distance * Time.deltaTime);
                if (transform.position.y > gameManager.maxY || transform.position.y < gameManager.minY)
                {
                    transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, gameManager.minY, gameManager.maxY), transform.position.z);
                }

                moveSpeed -= knockbackAmount * Time.deltaTime * 2;
                time += Time.deltaTime;
                yield return null;
            }


            ChangeSortLayerOrder();
            animator.speed = Mathf.Abs(moveSpeed);
            // Re-checks hit points, so an enemy that just lost its last armor may start fleeing.
            SetDirection();
            cantShoot = false;
        }
        else
        {
            // Destroys this object, so nothing after the knockback branch matters for it beyond
            // the flag reset.
            ChangeMeat();
        }
        // Cleared only after the whole knockback or meat change, so hits during the push are
        // ignored unless continuous attacks are allowed.
        isAttacked = false;
    }
    IEnumerator DamagedColorAnimation()
    {
        float percent = 0;
        while (percent <= 1)
        {
            bodySpriteR.color = Color.Lerp(Color.red, Color.white, percent);
            // The red flash fades to white in about 0.2 seconds.
            percent += Time.deltaTime * 5;
            yield return null;
        }
        bodySpriteR.color = Color.white;
    }
    IEnumerator Shoot(int shootPosNum)
    {
        // With the default delay of 3, the first shot comes 0.9 to 1.5 seconds after spawn.
        yield return new WaitForSeconds(Random.Range(projectileShootDelay * 0.3f, projectileShootDelay * 0.5f));
        // Values other than 0, 1 and 2 end the coroutine without shooting.
        switch (projectileNum)
        {
            case 0://일반
                while (!gameManager.gameOver)
                {
                    if (cantShoot)
                    {
                        yield return null;
                        continue;
                    }
                    // If the pool returns null the shot is skipped, but the sound still plays.
                    GameObject projectile = ObjectPooler.current.GetPooledProjectile0();
                    if (projectile != null)
                    {
                        projectile.GetComponent<Projectile>().guided = true;
                        projectile.transform.position = shootPos[shootPosNum].transform.position;
                        projectile.transform.rotation = Quaternion.identity;
                        projectile.GetComponent<Projectile>().damage = damage;
                        projectile.SetActive(true);
                    }
                    SoundManager.Instance.PistolSound();
                    yield return new WaitForSeconds(Random.Range(projectileShootDelay * 0.6f, projectileShootDelay * 1.4f));
                }
                break;
            case 1://유도
                while (!gameManager.gameOver)
                {
                    if (cantShoot)
                    {
                        yield return null;
                        continue;
                    }
                    // Same as case 0, except for the projectile pool and the launcher sound.
                    GameObject projectile = ObjectPooler.current.GetPooledProjectile1();
                    if (projectile != null)
                    {
                        projectile.GetComponent<Projectile>().guided = true;
                        projectile.transform.position = shootPos[shootPosNum].transform.position;
                        projectile.transform.rotation = Quaternion.identity;
                        projectile.GetComponent<Projectile>().damage = damage;
                        projectile.SetActive(true);
                    }
                    SoundManager.Instance.LauncherSound();
                    yield return new WaitForSeconds(Random.Range(projectileShootDelay * 0.6f, projectileShootDelay * 1.4f));
                }
                break;
            case 2://분산형
                while (!gameManager.gameOver)
                {
                    if (cantShoot)
                    {
                        yield return null;
                        continue;
                    }
                    // Fires three unguided shots at 160, 180 and 200 degrees, a fan centred on the
                    // 180-degree direction.
                    for (int i = 0; i < 3; i++)
                    {
                        GameObject projectile = ObjectPooler.current.GetPooledProjectile0();
                        if (projectile != null)
                        {
                            projectile.GetComponent<Projectile>().guided = false;
                            projectile.transform.position = shootPos[shootPosNum].transform.position;
                            projectile.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 160 + 20 * i));
                            projectile.GetComponent<Projectile>().damage = damage;
                            projectile.SetActive(true);
                        }
                    }
                    SoundManager.Instance.PistolSound();
                    // The spread pattern uses the fixed delay, while the other two patterns
                    // randomize it between 60% and 140%.
                    yield return new WaitForSeconds(projectileShootDelay);
                }
                break;
        }
    }
}
