/*
 * Runs one play session of an endless runner and its menus. Awake caches references and runs three
 * shop calls; Start fills the HUD and may show the title, review and unlock panels. The start
 * button spends consumables, and once ActivateStartTrigger runs, coroutines drain health, raise
 * the drain rate with distance, add distance and charge puffs, with an optional start boost.
 * Boost, puff and MotherMaggot states share playerMoveSpeed and invincibleState, and level-ups
 * during them are queued in tempChoiceCardNumber. At zero health a revive is spent if any is left;
 * otherwise ShowResult saves records and gold, and RestartGame saves and reloads scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using GooglePlayGames;


/// <summary>
/// playerMoveSpeed, gameStart, unlockPanelOpen and notFirstGameConnect are static, so they keep
/// their values across the scene reload in RestartGame; Awake resets the first two for that reason.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The code below reads these as fractional bonuses: for example decreaseHpDownSpeed 0.2 scales
    /// the health drain by 0.8, and increasePuffScale 0.5 sets the puff to 1.5 times its scale.
    /// </summary>
    [Header("UpgradableAbility")]
    public float maxHealth;
    /// <summary>
    /// Used as (1 - value) in HealthDown, so 0 means no reduction and 1 stops the drain entirely.
    /// </summary>
    public float decreaseHpDownSpeed;
    /// <summary>
    /// Subtracted from raw damage in TakeDamage before the multipliers are applied.
    /// </summary>
    public float defensePoint;
    public float increaseAdditionalHp;
    public float increaseAdditionalExp;
    /// <summary>
    /// Added to the start boost target only when DataManager.Instance.upgradeLevel[5] is above 0.
    /// </summary>
    public float startFurtherDistance;
    /// <summary>
    /// Folded into sumOfGetGoldAmount by ApplyConsumableItem, with or without the gold consumable.
    /// </summary>
    public float increaseGetGoldAmount;
    public float increasePuffScale;
    /// <summary>
    /// Fractional extension of puffTime: with puffTime 5 and value 0.2 a puff lasts 6 seconds.
    /// </summary>
    public float increasePuffTime;

    /// <summary>
    /// Consumable bonuses, applied only in runs where ApplyConsumableItem spends the matching item.
    /// </summary>
    public float consumableStartFurtherDistance;
    public float consumableIncreaseGetGoldAmount;
    public float consumableEternityIncreaseHp;
    public int consumableMaxPuffIncrease;
    /// <summary>
    /// Fraction of maxHealth restored on revive: 0.5 with maxHealth 300 gives back 150.
    /// </summary>
    public float consumableBonusLifeRecoverAmout;

    [Header("CardAbility")]
    public float multipleDefencePoint;
    public float multipleDecreaseHpDownSpeed;
    public float multipleIncreaseAdditionalHp;
    public float multipleIncreaseAdditionalExp;
    public float multipleIncreaseGoldDropRate;
    /// <summary>
    /// Fraction of the post-defense damage removed, applied as (1 - value) in TakeDamage.
    /// </summary>
    public float syringeDefencePoint;

    Vector3 originalPos;
    /// <summary>
    /// Indexed by gate level: a flag spawns 15 before each entry during play, and SetResultText
    /// advances the saved gate level past every entry that was reached.
    /// </summary>
    public float[] nextGateDistance;
    /// <summary>
    /// Distance grows by exactly this many units per second, and the boost, puff, MotherMaggot and
    /// death code all overwrite it.
    /// </summary>
    public static float playerMoveSpeed;
    public static bool gameStart;
    public float distance;
    /// <summary>
    /// While true, HealthDown skips its drain and TakeDamage ignores hits; boosts, puffs,
    /// MotherMaggot and revive set it.
    /// </summary>
    public bool invincibleState;
    public bool puffState;
    public bool boostState;
    public bool motherMaggotSummonState;
    /// <summary>
    /// Experience level, starting at 0, which drives CalculateNeedExp.
    /// </summary>
    int level;
    [HideInInspector]
    public float currentExp;
    /// <summary>
    /// Recomputed every 0.1 seconds by HealthDownAmountIncrease from the current distance.
    /// </summary>
    float currentHealthDecreaseAmount;
    /// <summary>
    /// Reset to 0 in Start and read by ShowResult to decide whether boxes are offered.
    /// </summary>
    public int getBoxNumber;
    public bool gameOver;
    public GameObject rankButton;
    public Image healthBar;
    public Text healthText;
    public Image expBar;
    public Text goldText;
    public Text distanceText;
    public Animator gameStartAnim;
    public EasyTween shopTween;
    Spawner spawner;
    CardManager cardManager;
    public GameObject player;
    public GameObject resultPanel;
    public GameObject puff;
    public GameObject boosterEffect;
    public Image puffGuageImage;
    public Text puffNumberText;
    public ShopManager shopManager;
    public GameObject[] consumableItemImage;
    /// <summary>
    /// Slots 0 to 4 line up with ApplyConsumableItem: start distance, gold, voodoo, extra puff,
    /// extra life.
    /// </summary>
    public bool[] consumableItemActivate;
    public GameObject settingPanel;
    public GameObject giveUpButtonGB;
    public Image bgmImage;
    public Image sfxImage;
    public Sprite[] musicOnOFFSprite; // 0 --->>> x버튼 , 1 ---->>> 체크버튼
    public GameObject quitPanel;
    public GameObject[] explosionEffect;
    public BoxcardManager boxcardManager;
    public GameObject foundBoxPanel;
    public Text result_currentDistance;
    public Text result_bestRecordText;
    public Text result_nextLevelDistance;
    public Text result_equippedmentUnlockText;
    public Text result_GoldText;
    public ParticleSystem reviveEffect;
    public Animator hatAnimator;
    public GameObject shadowSprite;
    public GameObject bodySprite;
    private SpriteRenderer bodySpriteR;
    public GameObject deadSprite;
    public GameObject levelFlag;
    /// <summary>
    /// Working copy of the saved gate level, used only to place flags during play, so the saved
    /// value changes only in SetResultText.
    /// </summary>
    int tempGateLevel;
    public ParticleSystem bleedEffect;
    public GameObject playerSkills;
    /// <summary>
    /// Level-ups earned while a boost, puff or MotherMaggot state is active;
    /// CheckRemainTempChoiceCardNumber shows one each time such a state ends.
    /// </summary>
    public int tempChoiceCardNumber;

    /// <summary>
    /// The title panel therefore appears only on the first Start after the app launches, not after
    /// each restart.
    /// </summary>
    static bool notFirstGameConnect; // 静态默认是false

    public GameObject gameTitlePanel;
    public Text gameTitleText;
    /// <summary>
    /// True from the start click until ActivateStartTrigger, blocking Escape, the settings button
    /// and a second start click during the intro.
    /// </summary>
    bool cantOpenSetting;
    public GameObject reviewPanel;
    public Text reviewExplanationText;
    public Text yesReviewText;
    public Text noReviewText;
    public GameObject unlockPanel;
    public Text unlockText;
    /// <summary>
    /// Set by SetResultText when the gate level rises; read for confetti in ShowResult and, after
    /// the reload, by OpenUnlockPanel, which clears it.
    /// </summary>
    public static bool unlockPanelOpen;
    public GameObject adsErrorPanel;
    public Text adsErrorText;
    public GameObject confettiParticle;
    public GameObject playerSkillSet;
    public GameObject consumableItemTextSet;
    public Text[] consumableItemText;
    public GameObject x2goldButton;
    public GameObject x2goldLine;

    /// <summary>
    /// Read only by RestartGame here, to skip the full-screen ad and hold playNumber back.
    /// </summary>
    public bool alreadyShowAds;
    /// <summary>
    /// Once the saved gate level reaches this, the result panel shows an all-unlocked message
    /// instead of the next gate distance.
    /// </summary>
    public int gateMaxLevel = 5;
    
    
    [HeaderAttribute("EnemyAbilityChangeByDistance")]
    public float enemyDamageRate = 0.005f;
    public float enemyShootDelayRate = 0.001f;
    public float maxY = 1f;
    public float minY = -2.8f;
    
    
    public float shakeDuration = 0.2f;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1f;
    /// <summary>
    /// Guard so overlapping hits don't start a second shake that would record a displaced position
    /// as the original.
    /// </summary>
    bool isShaking;
    bool isColorChanged;
    public float moveSpeed = 8;
    public float puffTime = 5f;
    
    [HideInInspector]
    public int currentPuffNumber;
    [HideInInspector]
    public float currentPuffChargeTime;
    /// <summary>
    /// Experience needed for the first level; CalculateNeedExp scales it up.
    /// </summary>
    public float initExp = 10f;
    public float maxSpeed = 15f;
    public float basicHealthDecreaseAmount = 1f;
    public int maxPuffNumber = 1;
    public float puffChargeTime = 20f;
    public float basicMaxHealth = 300f;
    public float basicDefensePoint = 10f;
    public float boosterSpeed = 50f;
    /// <summary>
    /// Per-distance growth of the health drain; see HealthDownAmountIncrease.
    /// </summary>
    public float healthDecreaseAmountIncreaseSpeed = 0.005f;
    /// <summary>
    /// Start boost target distance, built from the consumable in ApplyConsumableItem and the
    /// upgrade in CheckStartBoostOn.
    /// </summary>
    float sumOfStartBoostDistance;

    [HideInInspector]
    public float sumOfGetGoldAmount;
    [HideInInspector]
    public bool activateVoodoo;
    /// <summary>
    /// Extra lives; each one spent in HealthDown runs Revive instead of GameOver.
    /// </summary>
    public int reviveNumber;
    [HideInInspector]
    public float currentHealth;



    #region UnityBasicFunc

    /// <summary>
    /// Caches the body renderer for the damage flash, resets the statics a reload would carry over,
    /// and finds Spawner and CardManager by object name, so those scene objects must carry exactly
    /// those names.
    /// </summary>
    private void Awake()
    {
        bodySpriteR = bodySprite.GetComponent<SpriteRenderer>();

        gameStart = false;
        playerMoveSpeed = moveSpeed;
        spawner = GameObject.Find("Spawner").GetComponent<Spawner>();
        cardManager = GameObject.Find("CardManager").GetComponent<CardManager>();

        // These three shop calls run in this order in Awake, ahead of Start, which copies
        // maxHealth into currentHealth.
        shopManager.SetHatPossess();
        shopManager.IncreaseUpgradeAbilityByHatSetBonus();
        shopManager.UpgradeAbilityApply();
    }
    #endregion

    private void Start()
    {
        if (notFirstGameConnect == false)
        {
            gameTitlePanel.SetActive(true); // 第一次启动 设置该启动图片
            notFirstGameConnect = true; // 赋值为true 以后启动就不会进来了
        }
        // Start runs after every Awake, so currentHealth takes maxHealth as Awake's shop calls
        // left it.
        tempGateLevel = DataManager.Instance.gateLevel;
        getBoxNumber = 0;
        currentHealth = maxHealth;
        OpenReviewPanel();
        OpenUnlockPanel();
        SetHealthText();
        SetGoldText();
        SetDistanceText();
        SetExp();
        SetConsumableItemText();
    }


    #region Update_Titile, quit, ESC에 대한 코드

    private void Update()
    {
       
        
        // Escape is ignored while a card choice is open, before the first tutorial is done, or
        // during the start intro.
        if (cardManager.cardPanel.activeSelf || DataManager.Instance.tutorial[0] == false || cantOpenSetting == true)
            return;

        // Before a run Escape opens the quit panel; during a run it pauses and opens settings, but
        // only when neither settings nor the result panel is open.
        if (Input.GetKeyDown("escape") && gameStart == false)
        {
            SoundManager.Instance.ClickSound();
            quitPanel.SetActive(true); // 안드로이드에서 x 표시시키기
        }
        if (Input.GetKeyDown("escape") && gameStart == true && settingPanel.activeSelf == false && resultPanel.activeSelf == false)
        {
            SaveAndLoad.Instance.TimeScaleStopController();
            SoundManager.Instance.ClickSound();
            settingPanel.SetActive(true);
            giveUpButtonGB.SetActive(true);
        }
    }

    public void CloseTitlePanel()
    {
        SoundManager.Instance.ClickSound();

        gameTitleText.enabled = false;
        StartCoroutine(CloseTitileCor()); // 순차적인 효과
    }

    /// <summary>
    /// Fades the title from white to clear; timer rises twice as fast as real seconds, so the fade
    /// takes about half a second before the panel is hidden.
    /// </summary>
    IEnumerator CloseTitileCor()
    {
        Image titlePanel = gameTitlePanel.GetComponent<Image>();
        float timer = 0;

        while (timer < 1f)
        {
            titlePanel.color = Color.Lerp(Color.white, Color.clear, timer);
            timer += Time.deltaTime * 2f;
            yield return null;
        }
        gameTitlePanel.SetActive(false);
    }

    public void YesQuitGame() // 게임 종료시키기
    {
        SaveAndLoad.Instance.ExitGame();
    }

    /// <summary>
    /// Time is restored only if a run has started, matching the pause that a running game would
    /// have applied.
    /// </summary>
    public void CloseQuitPanel()
    {
        if (gameStart == true)
            SaveAndLoad.Instance.TimeScaleRestoreController();
        SoundManager.Instance.ClickSound();

        quitPanel.SetActive(false);
    }


    #endregion

    #region 파티클에 대한 코드들

    /// <summary>
    /// explosionNum indexes explosionEffect; each instance is destroyed 2 seconds after it spawns.
    /// </summary>
    public void ActiveExplosionEffect(Vector3 spawnPos, int explosionNum)
    {

        SoundManager.Instance.ExplosionSound();
        GameObject go = Instantiate(explosionEffect[explosionNum], spawnPos,Quaternion.identity);
        Destroy(go,2f);
    }

    public void ActiveBleedEffect(Vector3 spawnPos)
    {
        UnityEngine.UI.MyAdsManager.Instance.LogError("测试   流血特效 ");
    }

    #endregion

    /// <summary>
    /// Setting cantOpenSetting also makes a second click return early until ActivateStartTrigger
    /// clears the flag. Consumables are spent here, before ActivateStartTrigger reads
    /// sumOfStartBoostDistance.
    /// </summary>
    public void ClickGameStartButton()
    {
        if (cantOpenSetting == true)
            return;
        rankButton.SetActive(false);
        consumableItemTextSet.SetActive(false);
        SoundManager.Instance.StartSound();
        SoundManager.Instance.FadeOutAndPlayMusic(false);
        cantOpenSetting = true;

        shopTween.OpenCloseObjectAnimation();
        ApplyConsumableItem();
    }

    public void GameStartAnimationActivate()
    {
        gameStartAnim.SetTrigger("GameStart");

    }

    /// <summary>
    /// Starts the per-run coroutines and spawning; CheckStartBoostOn must follow
    /// ApplyConsumableItem so the consumable's distance is already in the sum.
    /// </summary>
    public void ActivateStartTrigger()
    {

        cantOpenSetting = false;
        gameStart = true;

        StartCoroutine(HealthDownAmountIncrease());
        StartCoroutine(HealthDown());
        StartCoroutine(IncreaseDistance());
        StartCoroutine(ChargingPuff());
        spawner.StartSpawnObject();

        CheckStartBoostOn();
        ApplyHatCardAbility();
        StartCoroutine(TriggerAnimationConsumableItemInStart());
    }

    /// <summary>
    /// Pauses while the start-distance item animates; the realtime wait lets it finish during the
    /// pause. Slot 0's image is hidden after the wait whether or not the item was used.
    /// </summary>
    private IEnumerator TriggerAnimationConsumableItemInStart()
    {
        if (consumableItemActivate[0] == true)
            SaveAndLoad.Instance.TimeScaleStopController();

        if (consumableItemActivate[0] == true)
        {
            SoundManager.Instance.ItemUseSound();
            consumableItemImage[0].GetComponent<Animator>().SetTrigger("use");
        }
        yield return new WaitForSecondsRealtime(1f);
        consumableItemImage[0].SetActive(false);

        if (consumableItemActivate[0] == true)
            SaveAndLoad.Instance.TimeScaleRestoreController();
    }


    /// <summary>
    /// The 0.1 threshold skips the boost when nothing was added; for example upgrade 200 plus
    /// consumable 300 boosts until distance 500.
    /// </summary>
    private void CheckStartBoostOn()
    {
        if (DataManager.Instance.upgradeLevel[5] >0)
        {
            sumOfStartBoostDistance += startFurtherDistance;
        }

        if (sumOfStartBoostDistance > 0.1f)
        {
            StartCoroutine(StartBoostState(sumOfStartBoostDistance));
        }
    }
    /// <summary>
    /// Speed is destDistance * 0.3 clamped to [boosterSpeed, 100]: a target of 500 gives 150,
    /// clamped to 100; a target of 100 gives 30, raised to 50 when boosterSpeed is 50. The loop
    /// then polls every 0.05 seconds until IncreaseDistance reaches the target.
    /// </summary>
    private IEnumerator StartBoostState(float destDistance)
    {

        puff.transform.localScale = new Vector3(1 + increasePuffScale, 1 + increasePuffScale, 1 + increasePuffScale);
        puff.SetActive(true);
        playerSkillSet.SetActive(false);
        boosterEffect.SetActive(true);
        boostState = true;

        playerMoveSpeed = Mathf.Clamp(destDistance*0.3f, boosterSpeed, 100) ;
        invincibleState = true;

        yield return new WaitForSeconds(0.05f);
        SoundManager.Instance.BoosterSound(1);

        while (distance < destDistance)
        {
            yield return new WaitForSeconds(0.05f);
        }

        puff.SetActive(false);
        playerSkillSet.SetActive(true);
        boosterEffect.SetActive(false);
        boostState = false;

        playerMoveSpeed = moveSpeed;
        invincibleState = false;
        // Shows one card queued by a level-up during the boost, if any.
        StartCoroutine(CheckRemainTempChoiceCardNumber());
    }

    public void ClickPuffButton()
    {
        // A puff is refused while none is ready, while any speed state is active, outside a
        // running game, or during the puff tutorial.
        if (currentPuffNumber <= 0 || puffState == true || motherMaggotSummonState == true || boostState == true || gameStart == false || gameOver == true || TutorialManager.puffTutorial == true)
            return;
        SoundManager.Instance.BoosterSound(0);

        StartCoroutine(ActivePuffState());
    }

    /// <summary>
    /// The puff is spent before the first yield, so a fast second click already sees the lower
    /// count. Full speed lasts puffTime * (1 + increasePuffTime) - 0.5 seconds, then speed ramps
    /// back over 0.5 seconds; 5 * 1.2 - 0.5 gives 5.5 seconds plus the ramp, 6 in all.
    /// </summary>
    private IEnumerator ActivePuffState()
    {
        currentPuffNumber--;
        puffNumberText.text = string.Empty + currentPuffNumber.ToString("0");
        puff.transform.localScale = new Vector3(1 + increasePuffScale, 1 + increasePuffScale, 1 + increasePuffScale);

        puff.SetActive(true);
        playerSkillSet.SetActive(false);
        boosterEffect.SetActive(true);

        playerMoveSpeed = boosterSpeed;
        invincibleState = true;
        puffState = true;

        yield return new WaitForSeconds((puffTime * (1 + increasePuffTime)) - 0.5f);
        float timer = 0;
        while (timer < 1f)
        {
            playerMoveSpeed = Mathf.Lerp(boosterSpeed, moveSpeed, timer);
            timer += Time.deltaTime * 2;
            yield return null;
        }

        puff.SetActive(false);
        playerSkillSet.SetActive(true);
        boosterEffect.SetActive(false);
        playerMoveSpeed = moveSpeed;
        invincibleState = false;
        puffState = false;

        StartCoroutine(CheckRemainTempChoiceCardNumber());
    }

    #region MotherMaggotCard
    /// <summary>
    /// Fixed speed 30 with invincibility until MotherMaggotBoostEnd is called. The sound is invoked
    /// by method name, so renaming PlayMotherMaggotSound breaks it silently.
    /// </summary>
    public void MotherMaggotBoostStart()
    {
        Invoke("PlayMotherMaggotSound", 0.02f);
        motherMaggotSummonState = true;
        boosterEffect.SetActive(true);
        playerMoveSpeed = 30f;
        invincibleState = true;
    }

    void PlayMotherMaggotSound()
    {
        SoundManager.Instance.MotherMaggotSound();
    }

    public void MotherMaggotBoostEnd()
    {
        motherMaggotSummonState = false;
        boosterEffect.SetActive(false);
        playerMoveSpeed = moveSpeed;
        invincibleState = false;

        StartCoroutine(CheckRemainTempChoiceCardNumber());
    }
    #endregion

    /// <summary>
    /// Runs until the object is destroyed and charges only below maxPuffNumber and before game
    /// over; with puffChargeTime 20, five seconds fill the gauge to 0.25. Leftover time past the
    /// threshold is dropped when the counter resets.
    /// </summary>
    private IEnumerator ChargingPuff()
    {
        while (true)
        {
            if (currentPuffNumber < maxPuffNumber && gameOver==false)
            {
                currentPuffChargeTime += Time.deltaTime;
                puffGuageImage.fillAmount = currentPuffChargeTime / puffChargeTime;
                if (currentPuffChargeTime >= puffChargeTime)
                {
                    ++currentPuffNumber;
                    currentPuffChargeTime = 0;
                    SetPuffNumberText();
                }
            }

            yield return null;
        }

    }



    public void SetPuffNumberText()
    {
        puffNumberText.text = string.Empty + currentPuffNumber.ToString("0");
        puffGuageImage.fillAmount = currentPuffChargeTime / puffChargeTime;
    }

    #region HealthHealthHealth 
    /// <summary>
    /// After a 1 second grace, drains every 0.1 seconds by currentHealthDecreaseAmount * (1 -
    /// decreaseHpDownSpeed) * multipleDecreaseHpDownSpeed: 1 * 0.8 * 1 is 0.8 per tick, 8 per
    /// second. It breaks on death because Revive starts a fresh HealthDown, which keeps two drains
    /// from overlapping.
    /// </summary>
    private IEnumerator HealthDown()
    {
        yield return new WaitForSeconds(1f);

        while (!gameOver)
        {
            if (invincibleState == false)
            {
                currentHealth -= currentHealthDecreaseAmount * (1f - decreaseHpDownSpeed) * multipleDecreaseHpDownSpeed;
                if (currentHealth <= 0f)
                {
                    SoundManager.Instance.PlayerDeathSound();

                    if (reviveNumber > 0)
                    {
                        StartCoroutine(Revive());
                        break;
                    }
                    else
                    {
                        currentHealth = 0;
                        gameOver = true;
                        SetHealthText();
                        GameOver();
                        break;
                    }
                }
                SetHealthText();
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// At distance 0 the drain is basicHealthDecreaseAmount. At distance 1000 with rate 0.005 it is
    /// 1 + 5 * 1.00006^1000, about 1 + 5 * 1.062, or 6.31 per tick.
    /// </summary>
    IEnumerator HealthDownAmountIncrease()
    {
        while (gameOver == false)
        {
            currentHealthDecreaseAmount = basicHealthDecreaseAmount + (distance * healthDecreaseAmountIncreaseSpeed) * Mathf.Pow(1.00006f, distance); // 지수함수 사용
            yield return new WaitForSeconds(0.1f);
        }

    }

    /// <summary>
    /// Adding speed * 0.2 every 0.2 seconds means speed units per second: moveSpeed 8 adds 1.6 per
    /// tick. Each gate's flag spawns once, when distance comes within 15 of it, because
    /// tempGateLevel then moves on.
    /// </summary>
    private IEnumerator IncreaseDistance()
    {
        while (!gameOver)
        {
            distance += playerMoveSpeed * 0.2f;
            SetDistanceText();

            if (distance >= nextGateDistance[tempGateLevel] - 15)
            {
                Instantiate(levelFlag, new Vector3(11, -1.4f, 0), Quaternion.identity);
                tempGateLevel += 1;
            }
            yield return new WaitForSeconds(0.2f);
        }

    }

    /// <summary>
    /// Time is paused while the death pose shows, so the waits use realtime. Slot 4's image is
    /// hidden even when the life came from elsewhere. After restoring health and time it restarts
    /// HealthDown, which adds its own 1 second grace to the 1.8 seconds of invincibility.
    /// </summary>
    IEnumerator Revive()
    {
        currentHealth = 0;
        SetHealthText();

        SaveAndLoad.Instance.TimeScaleStopController();
        DeadMotion();
        yield return new WaitForSecondsRealtime(0.5f);

        if (consumableItemActivate[4] == true)
        {
            SoundManager.Instance.ItemUseSound();
            consumableItemImage[4].GetComponent<Animator>().SetTrigger("use");
        }
        yield return new WaitForSecondsRealtime(1f);

        consumableItemImage[4].SetActive(false);

        reviveNumber--;
        currentHealth = maxHealth * consumableBonusLifeRecoverAmout;
        SetHealthText();

        reviveEffect.Play();
        SoundManager.Instance.RebornClipSound();
        invincibleState = true;

        SaveAndLoad.Instance.TimeScaleRestoreController();
        ReviveMotion();
        StartCoroutine(HealthDown());
        yield return new WaitForSeconds(1.8f);

        invincibleState = false;
    }

    /// <summary>
    /// The hat is moved to the player object first, so hiding bodySprite doesn't hide the hat;
    /// ReviveMotion moves it back.
    /// </summary>
    void DeadMotion()
    {
        hatAnimator.transform.SetParent(player.transform);
        bodySprite.SetActive(false);
        shadowSprite.SetActive(false);
        hatAnimator.SetBool("dead", true);
        deadSprite.SetActive(true);
        playerSkills.SetActive(false);
    }

    void ReviveMotion()
    {
        hatAnimator.transform.SetParent(bodySprite.transform);
        bodySprite.SetActive(true);
        shadowSprite.SetActive(true);
        hatAnimator.SetBool("dead", false);
        deadSprite.SetActive(false);
        playerSkills.SetActive(true);
    }

    /// <summary>
    /// ShowResult is invoked by name after 1.8 seconds, which lets the zoom finish.
    /// </summary>
    void GameOver()
    {
        UnityEngine.Debug.Log("GameOver");
        StartCoroutine(ZoomInPlayerWhenDead());
        playerMoveSpeed = 0; // 플레이어 스피드 0으로 만들어서 플레이어 멈추게 하기
        DeadMotion();
        Invoke("ShowResult", 1.8f);
    }
    /// <summary>
    /// Moves the camera toward a point 10 units back and 1 to the right of the player, with t =
    /// lerpVal^0.2, so the motion front-loads: at lerpVal 0.1 it is already 63 percent of the way.
    /// The orthographic size shrinks 1.5 per second for about 0.67 seconds, roughly one unit.
    /// </summary>
    private IEnumerator ZoomInPlayerWhenDead()
    {
        Vector3 cameraStartPos = Camera.main.transform.position;
        Vector3 playerPos = player.transform.position - 10 * Vector3.forward + Vector3.right;
        float lerpVal = 0;
        while (lerpVal <= 1)
        {
            lerpVal += Time.deltaTime * 1.5f;
            Camera.main.orthographicSize -= Time.deltaTime * 1.5f;
            Camera.main.transform.position = Vector3.Lerp(cameraStartPos, playerPos, Mathf.Pow(lerpVal, 0.2f));
            yield return null;
        }
    }

    /// <summary>
    /// SetResultText runs first because it updates saved records and gold. Until the first tutorial
    /// is done, boxes are shown directly even when getBoxNumber is 0; later, found boxes get their
    /// own panel before the result panel.
    /// </summary>
    private void ShowResult()
    {
        SetResultText();
        SaveAndLoad.Instance.TimeScaleStopController();

        if (DataManager.Instance.tutorial[0] == false) // 튜토리얼인 경우 상자가 나오지 않게 하고 결과창 나오게 하기
        {
            boxcardManager.ShowBox(getBoxNumber,true); // getBoxNumber는 처음부터 0이다. 나중에 게임 중에 획득하면 그 숫자만큼 box 주기
        }
        else
        {
            if (getBoxNumber > 0)
            {
                foundBoxPanel.SetActive(true);
            }
            else
            {
                if (result_equippedmentUnlockText.enabled ==true)
                {
                SoundManager.Instance.ResultSound(1);
                }else{
                SoundManager.Instance.ResultSound(0);
                }
                
                resultPanel.SetActive(true);
                if (unlockPanelOpen == true)
                    confettiParticle.SetActive(true); // 할당량을 모두 해금했으면 결과창 볼 때 confetti 띄우기
            }
        }
    }
    #endregion

    #region  获取宝箱
    /// <summary>
    /// Without adbreakerON it only requests reward ad 0 and returns with the panel still open; with
    /// it, the boxes open right away.
    /// </summary>
    public void YesSeeAdsAndOpenBox()
    { // 광고 보고 획득한 box만큼 box 열기
        SoundManager.Instance.ClickSound();
        UnityEngine.UI.MyAdsManager.Instance.LogError("@@@@@@@@@@@@   GameManager:    YesSeeAdsAndOpenBox     ");

        if (DataManager.Instance.adbreakerON == false)
        {
            AdsManager.Instance.ShowRewardAds(0);
            return;
        }
        foundBoxPanel.SetActive(false);
        boxcardManager.ShowBox(getBoxNumber,true);
    }
    
     
    /// <summary>
    /// Skips the boxes and shows the result with the same sound choice as ShowResult, but without
    /// the confetti.
    /// </summary>
    public void NoOpenBoxAndShowResultPanel()
    {
        SoundManager.Instance.ClickSound();

        foundBoxPanel.SetActive(false);
        if (result_equippedmentUnlockText.enabled == true)
        {
            SoundManager.Instance.ResultSound(1);
        }
        else
        {
            SoundManager.Instance.ResultSound(0);
        }
        resultPanel.SetActive(true);
    }
    #endregion
 

    /// <summary>
    /// Saves a new farthest distance, then raises the saved gate level past every gate reached, so
    /// one run can unlock several: gates 100, 300, 600, level 0 and distance 350 end at level 2.
    /// </summary>
    private void SetResultText()
    {
        result_currentDistance.text = string.Empty + distance.ToString("0") + "m";

        if(distance > DataManager.Instance.farthestDistance)
        {
            DataManager.Instance.farthestDistance = distance;
            result_bestRecordText.enabled = true;
        }

        while (distance >= nextGateDistance[DataManager.Instance.gateLevel])
        {
            DataManager.Instance.gateLevel += 1;
            result_equippedmentUnlockText.enabled = true;
            unlockPanelOpen = true;
        }
        
        if (DataManager.Instance.gateLevel < gateMaxLevel)
        {
            result_nextLevelDistance.text = string.Empty + nextGateDistance[DataManager.Instance.gateLevel].ToString("0") + "m";
        }else
        {
            if(SaveAndLoad.languageNum == 1)
            {
                result_nextLevelDistance.text = "모든 아이템을 열었습니다!";
            }else if(SaveAndLoad.languageNum == 2)
            {
                result_nextLevelDistance.text = "Deblocați toate lucrurile!";
            }else if(SaveAndLoad.languageNum == 3)
            {
                result_nextLevelDistance.text = "解锁所有的东西！";
            }else{
                result_nextLevelDistance.text = "Unlock All Stuff!";
            }
        }

        // With adbreakerON the undoubled round gold is added to currentGold, and only the
        // displayed sum is doubled: 120 adds 120 and shows 240.
        if (DataManager.Instance.adbreakerON == true)
        {
            x2goldLine.SetActive(true);
            x2goldButton.SetActive(false); // adbreakerOn을 true로 한다면 X2GoldButton 못 누르게 하기
            DataManager.Instance.currentGold += player.GetComponent<Player>().sumOfGoldThisRound;
            SetGoldText();
            player.GetComponent<Player>().sumOfGoldThisRound = player.GetComponent<Player>().sumOfGoldThisRound*2;
        }
        else
        {
            x2goldLine.SetActive(false);
            x2goldButton.SetActive(true);
        }

        result_GoldText.text = string.Empty + player.GetComponent<Player>().sumOfGoldThisRound.ToString("0");
    }
    
    /// <summary>
    /// Plays an interstitial first; only on success does it request reward ad 2, and a failure does
    /// nothing.
    /// </summary>
    public void X2GoldButtonClick()
    {
        UnityEngine.UI.MyAdsManager.Instance.ShowAd(UnityEngine.UI.MyAdsTypes.Interstitial, "intervaldouble", delegate (bool success)
        {
            if (success)
            {
                SoundManager.Instance.ClickSound();
                AdsManager.Instance.ShowRewardAds(2);
            }
        });
    }


    /// <summary>
    /// Marks the first tutorial done, counts the play, and shows a full-screen ad on every even
    /// count unless adbreakerON or alreadyShowAds. Data is saved before scene 0 is reloaded, and
    /// the statics carry over.
    /// </summary>
    public void RestartGame()
    {
        SoundManager.Instance.ClickSound();
        
        UnityEngine.UI.MyAdsManager.Instance.LogError("@@@@@@@@@@@@000   GameManager:    RestartGame     "+DataManager.Instance.tutorial[0]);
        if(DataManager.Instance.tutorial[0]==false){

            DataManager.Instance.tutorial[0] = true;

            UnityEngine.UI.MyAdsManager.Instance.LogError("@@@@@@@@@@@@111   GameManager:    RestartGame     "+DataManager.Instance.tutorial[0]);
        }
            
        DataManager.Instance.playNumber++;
        if (DataManager.Instance.playNumber % 2 == 0 && DataManager.Instance.adbreakerON == false && alreadyShowAds == false)
        {
            AdsManager.Instance.ShowAdmobFullBanner();
        }
        // For example playNumber 3 becomes 4, then drops back to 3, so each later restart lands on
        // 4 again.
        if (DataManager.Instance.playNumber % 2 == 0 && alreadyShowAds == true)
        {
            DataManager.Instance.playNumber--; // 하루 광고 초과할 시 플레이 횟수 까지 주어서 1이 경우 한개 추가해서 2가 돼서 1로 고정되게끔 하기
        }
        
        
        SaveAndLoad.Instance.TimeScaleRestoreController();
        UnityEngine.UI.MyAdsManager.Instance.LogError("@@@@@@@@@@@@222   GameManager:    RestartGame     ");
        SaveAndLoad.Instance.SaveData();
        UnityEngine.UI.MyAdsManager.Instance.LogError("@@@@@@@@@@@@333   GameManager:    RestartGame     ");
        SoundManager.Instance.FadeOutAndPlayMusic(true);
        SceneManager.LoadScene(sceneBuildIndex: 0);
        
    }



    #region Native function

    /// <summary>
    /// Hits are ignored under either invincibility flag. Damage is max((damage - defensePoint) * (1
    /// - syringeDefencePoint) * multipleDefencePoint, 1): 30 against 10 defense with syringe 0.2
    /// gives 16, and 5 gives the floor of 1. Reaching zero here doesn't end the run; HealthDown
    /// notices it on its next tick.
    /// </summary>
    public void TakeDamage(float damage)
    {
        if (cardManager.rottenMaggotInvincibile == true || invincibleState== true)
            return;

        if (gameOver==false)
        {
            SoundManager.Instance.EnemyAttackedSound();

            StartCoroutine(ShakeCamera());
            StartCoroutine(DamagedColorAnimation());
        }

        ActiveBleedEffect(player.transform.position);
        currentHealth -= Mathf.Max((damage - defensePoint) * (1f - syringeDefencePoint) * multipleDefencePoint, 1f); //Defence 적용
        SetHealthText();
        cardManager.ActivateSyringe();
    }


    /// <summary>
    /// Uses unscaled time, so a shake started just before a pause still ends and puts the camera
    /// back where it was.
    /// </summary>
    private IEnumerator ShakeCamera()
    {
        if (isShaking == false)
        {
            isShaking = true;
            float tempShakeDuration = shakeDuration;
            originalPos = Camera.main.transform.localPosition;

            while (tempShakeDuration > 0)
            {
                Camera.main.transform.localPosition = originalPos + UnityEngine.Random.insideUnitSphere * shakeAmount;
                tempShakeDuration -= Time.unscaledDeltaTime * decreaseFactor;
                yield return null;
            }
            Camera.main.transform.localPosition = originalPos;
            isShaking = false;
        }
        
    }

    /// <summary>
    /// Flashes the body from red back to white over about 0.2 seconds; the flag drops repeated
    /// flashes.
    /// </summary>
    private IEnumerator DamagedColorAnimation()
    {
        if (isColorChanged ==false)
        {
            isColorChanged = true;
            float lerpVal = 0;
            while (lerpVal <= 1)
            {
                bodySpriteR.color = Color.Lerp(Color.red, Color.white, lerpVal);
                lerpVal += Time.deltaTime * 5f;
                yield return null;
            }
            bodySpriteR.color = Color.white;
            isColorChanged = false;
        }
        
    }
    #endregion

    /// <summary>
    /// Clamps negative health to 0 in the field itself, and after game over always shows 0.
    /// </summary>
    public void SetHealthText()
    {
        if(currentHealth <= 0f)
        {
            currentHealth = 0;
        }
        if (gameOver==false)
        {
            healthText.text = string.Empty + currentHealth.ToString("0") + "/" + maxHealth.ToString("0");
            healthBar.fillAmount = currentHealth / maxHealth;
        }
        else
        {
            healthText.text = "0" + "/" + maxHealth.ToString("0");
            healthBar.fillAmount = 0;
        }       
    }

    public void SetGoldText()
    {
        // Floor is used because ToString("0") rounds: 12.9 gold shows 12, not 13.
        goldText.text = string.Empty + Mathf.Floor((float)DataManager.Instance.currentGold).ToString("0");
    }

    public void SetDistanceText()
    {
        distanceText.text = string.Empty + distance.ToString("0")+"m";
    }

    /// <summary>
    /// Handles at most one level-up per call, so exp worth two levels keeps the rest until the next
    /// call. During a speed state the card is queued rather than shown.
    /// </summary>
    public void SetExp()
    {
        if (currentExp >= CalculateNeedExp())
        {
            currentExp -= CalculateNeedExp();
            level += 1;
            if (puffState == true || boostState == true || motherMaggotSummonState==true)
            {
                tempChoiceCardNumber++;
            }
            else
            {
                cardManager.ShuffleAndShowCard();
            }
        }
        expBar.fillAmount = currentExp / CalculateNeedExp();
    }

    /// <summary>
    /// The 0.5 second delay lets the ended state settle; at most one queued card is shown per call.
    /// </summary>
    private IEnumerator CheckRemainTempChoiceCardNumber()
    {
        yield return new WaitForSeconds(0.5f);
        if (tempChoiceCardNumber > 0)
        {
            cardManager.ShuffleAndShowCard();
            tempChoiceCardNumber--;
        }
    }

    /// <summary>
    /// Level 0 needs 10 with initExp 10, level 1 needs 2 * 10 * 1.045 = 20.9, and level 10 needs 11
    /// * 10 * 1.553, about 170.8.
    /// </summary>
    private float CalculateNeedExp()
    {
        return (level + 1) * initExp * Mathf.Pow(1.045f, level);
    }

    /// <summary>
    /// A negative wearHatNumber means no hat. Hats 37 and 74 apply three random cards from 0 to 16,
    /// since Range excludes 17, and repeats are possible; other hats apply the card numbers listed
    /// for them in normalHatPro.
    /// </summary>
    public void ApplyHatCardAbility()
    {
        if(DataManager.Instance.wearHatNumber < 0)
        {
            return;
        }

        if(DataManager.Instance.wearHatNumber == 37 || DataManager.Instance.wearHatNumber == 74)
        {
            for(int i = 0; i < 3; i++)
            {
                int cardNumber = UnityEngine.Random.Range(0, 17);
                cardManager.ApplyCardAbility(cardNumber);
            }
            return;
        }
        
        for(int i = 0; i < shopManager.normalHatPro[DataManager.Instance.wearHatNumber].cardAbilityNum.Length; i++)
        {
            cardManager.ApplyCardAbility(shopManager.normalHatPro[DataManager.Instance.wearHatNumber].cardAbilityNum[i]);
        }
    }
    /// <summary>
    /// Spends one of each owned consumable per run. sumOfGetGoldAmount is assigned in both
    /// branches, so a previous run's value never carries over.
    /// </summary>
    void ApplyConsumableItem()
    {
        if(DataManager.Instance.consumableItem[0] > 0)
        {
            DataManager.Instance.consumableItem[0]--;
            consumableItemActivate[0] = true;
            consumableItemImage[0].SetActive(true);
            sumOfStartBoostDistance += consumableStartFurtherDistance;
        }
        if (DataManager.Instance.consumableItem[1] > 0)
        {
            DataManager.Instance.consumableItem[1]--;
            consumableItemActivate[1] = true;
            consumableItemImage[1].SetActive(true);
            sumOfGetGoldAmount = consumableIncreaseGetGoldAmount + increaseGetGoldAmount;
        }
        else
        {
            sumOfGetGoldAmount = increaseGetGoldAmount;
        }
        if (DataManager.Instance.consumableItem[2] > 0)
        {
            DataManager.Instance.consumableItem[2]--;
            consumableItemActivate[2] = true;
            consumableItemImage[2].SetActive(true);
            activateVoodoo = true;
        }
        if (DataManager.Instance.consumableItem[3] > 0)
        {
            DataManager.Instance.consumableItem[3]--;
            consumableItemActivate[3] = true;
            consumableItemImage[3].SetActive(true);
            maxPuffNumber += consumableMaxPuffIncrease;
        }
        if (DataManager.Instance.consumableItem[4] > 0)
        {
            DataManager.Instance.consumableItem[4]--;
            consumableItemActivate[4] = true;
            consumableItemImage[4].SetActive(true);
            reviveNumber += 1;
        }


    }

    /// <summary>
    /// Expects DataManager.Instance.consumableItem to have at least as many entries as
    /// consumableItemText.
    /// </summary>
    public void SetConsumableItemText()
    {
        for(int i = 0; i < consumableItemText.Length; i++)
        {
            consumableItemText[i].text = string.Empty + DataManager.Instance.consumableItem[i];
        }
    }

    /// <summary>
    /// Before a run the give-up button is hidden and time is left running; during a run time is
    /// paused.
    /// </summary>
    public void ClickSettingButton()
    {
        if (DataManager.Instance.tutorial[0] == false || cantOpenSetting==true)
            return;
        SoundManager.Instance.ClickSound();
        settingPanel.SetActive(true);
        if (gameStart == false)
        {
            giveUpButtonGB.SetActive(false);
        }
        else
        {
            giveUpButtonGB.SetActive(true);
            SaveAndLoad.Instance.TimeScaleStopController();
        }
        SetSoundButton();
    }

    public void ClickResumeButton() // Setting panel에서 나가기
    {
        SoundManager.Instance.ClickSound();
        settingPanel.SetActive(false);
        if (gameStart == true)
            SaveAndLoad.Instance.TimeScaleRestoreController();
    }

    /// <summary>
    /// Calls ShowResult directly, so the death zoom and pose are skipped; the loops that check
    /// gameOver end on their next pass.
    /// </summary>
    public void ClickGiveUpButton() // Setting panel에서 Give up 버튼 누를 때
    {
        SoundManager.Instance.ClickSound();
        settingPanel.SetActive(false);
        SaveAndLoad.Instance.TimeScaleRestoreController();
        if (gameOver == true) // already dead: the result shows on its own
            return;
        gameOver = true;
        ShowResult(); // Give 누를 때 Result도 띄우기
    }

    /// <summary>
    /// Sprite 1 marks a channel as on and sprite 0 as off.
    /// </summary>
    void SetSoundButton()
    {
        if(DataManager.Instance.bgmOff==false) // Bgm이 꺼지지 않았다면
        {
            bgmImage.sprite = musicOnOFFSprite[1];
        }
        else
        {
            bgmImage.sprite = musicOnOFFSprite[0];
        }
        if(DataManager.Instance.sfxOff == false)
        {
            sfxImage.sprite = musicOnOFFSprite[1];
        }
        else
        {
            sfxImage.sprite = musicOnOFFSprite[0];
        }
    }

    /// <summary>
    /// Muting sets the source volume to 0, and unmuting restores SoundManager's static volume
    /// scale, so any other level set earlier is not kept.
    /// </summary>
    public void ChangeSoundState(bool bgm) // bool 값을 true로 주면 BGM, false 로 주면 SFX
    {
        SoundManager.Instance.ClickSound();
        if(bgm == true)
        {
            if(DataManager.Instance.bgmOff == false)
            {
                DataManager.Instance.bgmOff = true;
                SoundManager.Instance.BGMSource.volume = 0f;
                bgmImage.sprite = musicOnOFFSprite[0];
            }
            else
            {
                DataManager.Instance.bgmOff = false;
                SoundManager.Instance.BGMSource.volume = SoundManager.bgmVolumeScale;
                bgmImage.sprite = musicOnOFFSprite[1];
            }

        }
        else
        {
            if(DataManager.Instance.sfxOff == false)
            {
                DataManager.Instance.sfxOff = true;
                SoundManager.Instance.SFXSource.volume = 0f;
                sfxImage.sprite = musicOnOFFSprite[0];
            }
            else
            {
                DataManager.Instance.sfxOff = false;
                SoundManager.Instance.SFXSource.volume = SoundManager.sfxVolumeScale;
                sfxImage.sprite = musicOnOFFSprite[1];
            }
        }
    }

    public void PostRank()
    {
        SoundManager.Instance.ClickSound();
        GPGSManager.Instance.PostRankScoreToLeaderBoard();
    }

    /// <summary>
    /// Shows once after the reload that follows an unlock, only after the second tutorial, and
    /// clears the flag so it doesn't repeat.
    /// </summary>
    void OpenUnlockPanel()
    {
        if (unlockPanelOpen == true && DataManager.Instance.tutorial[1]==true)
        {
            SetUnlockText();
            unlockPanelOpen = false;
            unlockPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Localized text chosen by SaveAndLoad.languageNum, with English for any other value; language
    /// 3 also switches to the shop's Arial font.
    /// </summary>
    void SetUnlockText()
    {
        if(SaveAndLoad.languageNum == 1)
        {
            unlockText.text = "새로운 아이템이 언락됨!";
        }else if(SaveAndLoad.languageNum == 2)
        {
            unlockText.text = "Echipament deblocat!";
        }else if(SaveAndLoad.languageNum == 3)
        {
            unlockText.font = shopManager.arialFont;
            unlockText.text = "解锁新装备!";
        }else{
            unlockText.text = "New Item unlocked!";
        }
    }

    public void CloseUnlockPanel()
    {
        SoundManager.Instance.ClickSound();
        unlockPanel.SetActive(false);
    }

    public void OpenAdsErrorPanel()
    {
        SetAdsErrorText();
        adsErrorPanel.SetActive(true);
    }

    public void CloseAdsErrorPanel()
    {
        SoundManager.Instance.ClickSound();

        adsErrorPanel.SetActive(false);
    }

    /// <summary>
    /// Only language 1 has its own text; every other value gets English.
    /// </summary>
    void SetAdsErrorText()
    {
        if(SaveAndLoad.languageNum == 1)
        {
            adsErrorText.text = "하루에 광고가 최대 20번 송출됩니다.\n" + "각 광고는 24시간 이후 다시 정상 재생 됩니다.";
        }else{
            adsErrorText.text = "Ads are available 20 times per day.\n" + "Ads will refresh every 24 hours.";
        }
    }

    /// <summary>
    /// Shown at most once ever: after 8 plays and 600 of sumOfPlayTime. The flag is saved before
    /// display, so closing the panel without answering still counts.
    /// </summary>
    void OpenReviewPanel()
    {
        if(DataManager.Instance.reviewPanelOpen == false && DataManager.Instance.playNumber >= 8 && DataManager.Instance.sumOfPlayTime >= 600f)
        {
            SetReviewText();
            DataManager.Instance.reviewPanelOpen = true;
            reviewPanel.SetActive(true);
        }
    }

    void SetReviewText()
    {
        if(SaveAndLoad.languageNum == 1)
        {
            reviewExplanationText.text = "리뷰 남겨줄래?";
            yesReviewText.text = "응!";
            noReviewText.text = "아니오";
        }else if(SaveAndLoad.languageNum == 2)
        {
            reviewExplanationText.text = "Ne evalua!";
            yesReviewText.text = "Da!";
            noReviewText.text = "Nu";
        }else if(SaveAndLoad.languageNum == 3)
        {
            reviewExplanationText.font = shopManager.arialFont;
            yesReviewText.font = shopManager.arialFont;
            noReviewText.font = shopManager.arialFont;
            reviewExplanationText.text = "给我们评分!";
            yesReviewText.text = "是!";
            noReviewText.text = "没有";
        }else{
            reviewExplanationText.text = "Rate us!";
            yesReviewText.text = "Yes!";
            noReviewText.text = "Nope";
        }
    }

    /// <summary>
    /// Opens the store page before the click sound and closing the panel.
    /// </summary>
    public void YesReview()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.LabEscape");

        SoundManager.Instance.ClickSound();
        reviewPanel.SetActive(false);
    }

    public void NoReview()
    {
        SoundManager.Instance.ClickSound();
        reviewPanel.SetActive(false);
    }

    /// <summary>
    /// Clones a shop price panel twice under the start animation and relabels the clones; the last
    /// clone shows a tip message. All three Find paths must exist, and the source panel stays
    /// active afterward.
    /// </summary>
    void addButton()
    {
        GameObject startButton = GameObject.Find("Canvas/Jail/StartAnimation/StartButton");
        
        UnityEngine.UI.MyAdsManager.Instance.LogError("AAAAAA000111 x= "+startButton.transform.position.x + " ,y= " + startButton.transform.position.y +  "  ,z= " + startButton.transform.position.z);
       
        // 测试动态添加一个新的按钮
        GameObject smallOne =  GameObject.Find("Canvas/ShopPanel/UpgradeBG/ScrollRect/Gridlayout/Content12/PricePanel");
        
        // 默认都是false,执行到此的时候设置为true为了方便是克隆，需要已经显示的按钮
        smallOne.SetActive(true);
        // Instantiate copies the source's components, so the clone carries its Button, GoldImage
        // and PriceText children.
        GameObject button =  GameObject.Instantiate(smallOne);
        button.transform.SetParent(GameObject.Find("Canvas/Jail/StartAnimation").gameObject.transform);
        button.SetActive(true);
        button.transform.position = new Vector3(-5.2f,-1.4f,90f);
        button.transform.localScale = Vector3.one;
        
        Image gold = button.transform.Find("GoldImage").GetComponent<Image>();
        gold.gameObject.SetActive(false);
        Text content =  button.transform.Find("PriceText").GetComponent<Text>();
        content.transform.localPosition = Vector3.zero;
        content.transform.localScale = Vector3.one;
        content.alignment = TextAnchor.MiddleCenter; 
        content.color = Color.white;
        content.fontSize=20;
        content.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
        content.text = "隐私条款";
        
        // 点击事件是需要一个回调，这个回调是UnityAction的泛型
        button.GetComponent<Button>().onClick = new Button.ButtonClickedEvent();
        // The onClick event was replaced with a new one, so only this listener runs, not any
        // copied from the source.
        button.GetComponent<Button>().onClick.AddListener(delegate()
        {
            Application.OpenURL("https://policy.example/privacy/privacy.php");
        });

        GameObject smallTwo =  GameObject.Instantiate(smallOne);
        smallTwo.transform.SetParent(GameObject.Find("Canvas/Jail/StartAnimation").gameObject.transform);
        smallTwo.SetActive(true);
        smallTwo.transform.position = new Vector3(-5.2f,-2.0f,90f);
        smallTwo.transform.localScale = Vector3.one;
        
        Image gold2  =smallTwo.transform.Find("GoldImage").GetComponent<Image>();
        gold2.gameObject.SetActive(false);
        Text content2 = smallTwo.transform.Find("PriceText").GetComponent<Text>();
        content2.transform.localPosition = Vector3.zero;
        content2.transform.localScale = Vector3.one;
        content2.alignment = TextAnchor.MiddleCenter;
        content2.color = Color.white;
        content2.fontSize=20;
        content2.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
        content2.text = "联系客服";
        
        
        smallTwo.GetComponent<Button>().onClick = new Button.ButtonClickedEvent();
        smallTwo.GetComponent<Button>().onClick.AddListener(delegate()
        {
            UnityEngine.UI.MyAdsManager.Instance.showTips("客服邮箱：support@mail.example");
        });
    }
}
