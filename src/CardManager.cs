/*
 * Runs the level-up card panel. ShuffleAndShowCard pauses time and shuffles the card objects until
 * the first three are all below their max level. It shows those three, and the button handler
 * calls SelectCardAndApplyAbility with the chosen card number. ApplyCardAbility turns on or scales
 * the matching skill from that card's current level and then raises the level.
 * ReturnOriginalCardSetting resets the panel, resumes time and deals again while
 * gameManager.tempChoiceCardNumber is above zero. cardProperty and cardList are indexed by the
 * card number that each card's CardInfo holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CardManager : MonoBehaviour
{
    public Text cardPanelTitleText;
    public GridLayoutGroup gridlayoutGroup;
    public GameObject[] cardDestroyedGameObject;
    public CardProperty[] cardProperty;
    public CardList[] cardList;
    public GameObject cardPanel;

    [Serializable]
    public class CardProperty
    {
        public string korName;
        public string engName;
        public string romName;
        public string chsName;

        public int currentCardLevel;
        public int maxCardLevel;
        /// <summary>
        /// Serves as a multiplier base or as an additive step, depending on the card's case in
        /// ApplyCardAbility.
        /// </summary>
        public float increaseAmount = -1;
        [TextArea]
        public string korExplanation;
        [TextArea]
        public string engExplanation;
        [TextArea]
        public string romExplanation;
        [TextArea]
        public string chsExplanation;
    }

    [Serializable]
    public class CardList
    {
        public GameObject cardGameObject;
        public Text cardTitleText;
        public Text cardExplanationText;
    }

    /// <summary>
    /// Holds the card numbers of the three cards on show. Its slot order matches tempCardArray and
    /// cardDestroyedGameObject.
    /// </summary>
    private int[] selectedCardNumber = new int[3];

    private GameObject[] tempCardArray;

    private Button[] cardButton;
    private GameManager gameManager;
    public Player player;

    [Header("Player Skill")]
    public GameObject carpace;
    public Sprite[] carpaceSprite;
    public GameObject[] unicorn;
    public GameObject hedgehog;
    public Sprite[] hedgehogSprite;
    public GameObject tongue;
    public GameObject syringe;
    public Sprite[] syringeSprite;
    public GameObject rottenMaggot;
    public Sprite[] rottenMaggotSprite;
    public GameObject magnetSprite;
    public Sprite[] magnetRealSprite;
    public GameObject magnet;
    public CircleCollider2D magnetCollider;
    public GameObject overseer;
    public GameObject infestor;
    public GameObject[] orbitingTeratoma;
    public GameObject[] orbitingSpine;
    public GameObject motherMaggot;

    private bool syringeActivate = false;
    private float syringeSpeedUpAmount;
    public float syringeDefenseUpAmount;
    private float originalSpeed;
    private bool isSyringeEffectActivate = false;
    private float rottenMaggotRemainTime;
    private bool rottenMaggotActivate = false;
    /// <summary>
    /// Stays true only while the rotten-maggot shield is visible. Other code can read it as an
    /// invincibility flag.
    /// </summary>
    public bool rottenMaggotInvincibile = false;

    public RainOfFlesh rainOfFlesh;

    public Font arialFont;
    

    private void Awake()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void Start()
    {
        // languageNum 1, 2 and 3 choose the localized title, any other value gives English, and 3
        // also switches to arialFont.
        if(SaveAndLoad.languageNum == 1)
        {
            cardPanelTitleText.text = "돌연변이 선택!";
        }
        else if (SaveAndLoad.languageNum == 2)
        {
            cardPanelTitleText.text = "ALEGE EVOLUARE!";
        }
        else if (SaveAndLoad.languageNum == 3)
        {
            cardPanelTitleText.font = arialFont;
            cardPanelTitleText.text = "选择变异！";
        }
        else
        {
            cardPanelTitleText.text = "SELECT MUTATION!";
        }

        // Stores the base move speed at scene start. SyringeActivate resets to this value after
        // its boost.
        originalSpeed = GameManager.playerMoveSpeed;

        // Both arrays have one slot per card, so tempCardArray can hold a full shuffled copy of
        // the card objects.
        tempCardArray = new GameObject[cardList.Length];
        cardButton = new Button[cardList.Length];

        for(int i = 0; i < cardList.Length; i++)
        {
            cardButton[i] = cardList[i].cardGameObject.GetComponent<Button>();
        }

        SetCardText();
    }

    private void SetCardText()
    {
        if(SaveAndLoad.languageNum == 1)
        {
            for (int i = 0; i < cardList.Length; i++)
            {
                // Only cards 0 to 16 show a level line. It shows currentCardLevel + 1, the level a
                // pick would reach, so a card at level 0 reads "Lv.1".
                if (i < 17)
                {
                    cardList[i].cardTitleText.text = string.Empty + cardProperty[i].korName + "\nLv." + (cardProperty[i].currentCardLevel + 1);
                }
                else
                {
                    cardList[i].cardTitleText.text = string.Empty + cardProperty[i].korName;
                }
                cardList[i].cardExplanationText.text = string.Empty + cardProperty[i].korExplanation;
            }
        }
        else if (SaveAndLoad.languageNum == 2)
        {
            for (int i = 0; i < cardList.Length; i++)
            {
                if (i < 17)
                {
                    cardList[i].cardTitleText.text = string.Empty + cardProperty[i].romName + "\nLv." + (cardProperty[i].currentCardLevel + 1);
                }
                else
                {
                    cardList[i].cardTitleText.text = string.Empty + cardProperty[i].romName;
                }
                cardList[i].cardExplanationText.text = string.Empty + cardProperty[i].romExplanation;
            }
        }
        else if (SaveAndLoad.languageNum == 3)
        {
            for (int i = 0; i < cardList.Length; i++)
            {
                cardList[i].cardTitleText.font = arialFont;
                cardList[i].cardExplanationText.font = arialFont;
                if (i < 17)
                {
                    cardList[i].cardTitleText.text = string.Empty + cardProperty[i].chsName + "\nLv." + (cardProperty[i].currentCardLevel + 1);
                }
                else
                {
                    cardList[i].cardTitleText.text = string.Empty + cardProperty[i].chsName;
                }
                cardList[i].cardExplanationText.text = string.Empty + cardProperty[i].chsExplanation;
            }
        }
        else
        {
            for (int i = 0; i < cardList.Length; i++)
            {
                if (i < 17)
                {
                    cardList[i].cardTitleText.text = string.Empty + cardProperty[i].engName + "\nLv." + (cardProperty[i].currentCardLevel + 1);
                }
                else
                {
                    cardList[i].cardTitleText.text = string.Empty + cardProperty[i].engName;
                }
                cardList[i].cardExplanationText.text = string.Empty + cardProperty[i].engExplanation;
            }
        }
    }

    public void ShuffleAndShowCard()
    {
        if (gameManager.gameOver) return;

        SoundManager.Instance.BarricadePassSound();

        // Titles are rebuilt before each deal because the level numbers change after every pick.
        SetCardText();
        // Game time is stopped while the panel is open, so the panel coroutines wait in real time.
        SaveAndLoad.Instance.TimeScaleStopController();
        cardPanel.SetActive(true);

        for (int i = 0; i < cardList.Length; i++)
        {
            cardList[i].cardGameObject.SetActive(false);
        }

        for(int i = 0; i < tempCardArray.Length; i++)
        {
            // Restores the unshuffled order before each deal. tempCardArray[i] then starts as card
            // object i again.
            tempCardArray[i] = cardList[i].cardGameObject;
        }

        // Reshuffles until none of the first three cards is at max level. While extra choices are
        // still pending, card 17 must also be absent. The loop ends only on a draw that meets both
        // rules.
        do
        {
            tempCardArray = ShuffleArray(tempCardArray);
        }
        while((cardProperty[tempCardArray[0].GetComponent<CardInfo>().cardNumber].currentCardLevel >= cardProperty[tempCardArray[0].GetComponent<CardInfo>().cardNumber].maxCardLevel 
            || cardProperty[tempCardArray[1].GetComponent<CardInfo>().cardNumber].currentCardLevel >= cardProperty[tempCardArray[1].GetComponent<CardInfo>().cardNumber].maxCardLevel
            || cardProperty[tempCardArray[2].GetComponent<CardInfo>().cardNumber].currentCardLevel >= cardProperty[tempCardArray[2].GetComponent<CardInfo>().cardNumber].maxCardLevel)
            || (gameManager.tempChoiceCardNumber > 0 && (tempCardArray[0].GetComponent<CardInfo>().cardNumber == 17 
            || tempCardArray[1].GetComponent<CardInfo>().cardNumber == 17 || tempCardArray[2].GetComponent<CardInfo>().cardNumber == 17)));

        for (int i = 0; i < 3; i++)
        {
            selectedCardNumber[i] = tempCardArray[i].GetComponent<CardInfo>().cardNumber;
            tempCardArray[i].SetActive(true);
            // Pass 0 moves the third card to the front, pass 1 the second, and pass 2 the first.
            // The three chosen cards end up as the first children in the order 0, 1, 2, ahead of
            // the hidden ones.
            tempCardArray[2 - i].transform.SetAsFirstSibling();
        }

        // Buttons stay off for 0.3 seconds of real time after the deal, so a click that is already
        // in progress cannot pick a card at once.
        StartCoroutine(InstantlyInactiveButton());
    }

    IEnumerator InstantlyInactiveButton()
    {
        for (int i = 0; i < cardButton.Length; i++)
        {
            cardButton[i].enabled = false;
        }

        yield return new WaitForSecondsRealtime(0.3f);

        for (int i = 0; i < cardButton.Length; i++)
        {
            cardButton[i].enabled = true;
        }
    }

    public void SelectCardAndApplyAbility(int num)
    {
        SoundManager.Instance.FlipCardSound();

        for (int i = 0; i < cardButton.Length; i++)
        {
            cardButton[i].enabled = false;
        }
        // Turning off the layout group keeps the chosen card in its slot while the other two are
        // hidden.
        gridlayoutGroup.enabled = false;

        for (int i = 0; i < selectedCardNumber.Length; i++)
        {
            if (selectedCardNumber[i] != num)
            {
                tempCardArray[i].SetActive(false);
                // The destroyed effect appears at the same slot index as each card that was not
                // chosen.
                cardDestroyedGameObject[i].SetActive(true);
            }
            else if (selectedCardNumber[i] == num)
            {

            }
        }

        ApplyCardAbility(num);
        StartCoroutine(ReturnOriginalCardSetting());
    }

    /// <summary>
    /// Every case reads currentCardLevel before the final increment, so the first pick of a card
    /// sees level 0.
    /// </summary>
    public void ApplyCardAbility(int num)
    {
        switch (num)
        {
            case 0:
                carpace.GetComponent<SpriteRenderer>().sprite = carpaceSprite[cardProperty[num].currentCardLevel];
                carpace.SetActive(true);
                // The multiplier compounds per pick. With a base of 0.9, the first pick gives 0.9
                // and the second gives 0.81.
                gameManager.multipleDefencePoint = Mathf.Pow(cardProperty[num].increaseAmount, cardProperty[num].currentCardLevel + 1); // 배율 설정
                break;
            case 1:
                gameManager.multipleDecreaseHpDownSpeed = Mathf.Pow(cardProperty[num].increaseAmount, cardProperty[num].currentCardLevel + 1); // 배율 설정
                break;
            case 2:
                // Cases 2 to 4 add increaseAmount once per pick, so three picks add it three
                // times.
                gameManager.multipleIncreaseAdditionalHp += cardProperty[num].increaseAmount; // 값 설정
                break;
            case 3:
                gameManager.multipleIncreaseAdditionalExp += cardProperty[num].increaseAmount; // 값 설정
                break;
            case 4:
                gameManager.multipleIncreaseGoldDropRate += cardProperty[num].increaseAmount; // 값 설정
                break;
            case 5:
                // Only one unicorn object stays active per level. A level above 2 leaves the
                // current objects as they are.
                if (cardProperty[num].currentCardLevel == 0)
                {
                    unicorn[0].SetActive(true);
                    unicorn[1].SetActive(false);
                    unicorn[2].SetActive(false);
                }
                else if (cardProperty[num].currentCardLevel == 1)
                {
                    unicorn[0].SetActive(false);
                    unicorn[1].SetActive(true);
                    unicorn[2].SetActive(false);
                }
                else if (cardProperty[num].currentCardLevel == 2)
                {
                    unicorn[0].SetActive(false);
                    unicorn[1].SetActive(false);
                    unicorn[2].SetActive(true);
                }

                break;
            case 6:
                hedgehog.SetActive(true);
                hedgehog.GetComponent<SpriteRenderer>().sprite = hedgehogSprite[cardProperty[num].currentCardLevel];
                // Passes the new level (1 on the first pick) as the projectile argument.
                player.StartShootHedgehogProjectile(cardProperty[num].currentCardLevel + 1);
                break;
            case 7:
                tongue.SetActive(true);
                // Each level cuts the cooldown by 40%: 10 seconds at level 0, 6 at level 1, 3.6 at
                // level 2.
                tongue.GetComponent<Tongue>().coolTime = 10.0f * Mathf.Pow(0.6f, cardProperty[num].currentCardLevel);
                break;
            case 8:
                syringe.SetActive(true);
                syringe.GetComponent<SpriteRenderer>().sprite = syringeSprite[cardProperty[num].currentCardLevel];
                syringeActivate = true;
                // Levels 0 to 2 give a speed burst of 5, 10 or 15 and a defence value of 0.4, 0.6
                // or 0.8. SyringeActivate uses both.
                syringeSpeedUpAmount = (cardProperty[num].currentCardLevel + 1) * 5;
                syringeDefenseUpAmount = 0.4f + (cardProperty[num].currentCardLevel * 0.2f);
                break;
            case 9:
                player.StartShootScarabProjectile(cardProperty[num].currentCardLevel + 1);
                break;
            case 10:
                rottenMaggot.GetComponent<SpriteRenderer>().sprite = rottenMaggotSprite[cardProperty[num].currentCardLevel];
                // The shield lasts 1.5, 2.75 or 4.0 seconds. The coroutine starts only once, and
                // later picks change only the time it reads on its next cycle.
                rottenMaggotRemainTime = 1.5f + (cardProperty[num].currentCardLevel * 1.25f);
                if (!rottenMaggotActivate)
                {
                    StartCoroutine(ActivateRottenMaggotCoroutine());
                    rottenMaggotActivate = true;
                }
                break;
            case 11:
                // The argument shrinks by 40% per level: 3.75, 2.25, 1.35.
                player.StartShootThirdEyeProjectile(3.75f * Mathf.Pow(0.6f, cardProperty[num].currentCardLevel));
                break;
            case 12:
                magnetSprite.GetComponent<SpriteRenderer>().sprite = magnetRealSprite[cardProperty[num].currentCardLevel];
                magnet.SetActive(true);
                magnetSprite.SetActive(true);
                // The pull radius grows with level. A negative force on the effector pulls objects
                // toward it.
                magnetCollider.radius = MagneticRadius(cardProperty[num].currentCardLevel);
                magnet.GetComponent<PointEffector2D>().forceMagnitude = -100.0f;
                break;
            case 13:
                overseer.SetActive(true);
                overseer.GetComponent<Overseer>().ChangeLaser(cardProperty[num].currentCardLevel);
                break;
            case 14:
                infestor.SetActive(true);
                // Cooldown of 8 seconds shrinks by 40% per level: 8, 4.8, 2.88.
                infestor.GetComponent<Infestor>().coolTime = 8.0f * Mathf.Pow(0.6f, cardProperty[num].currentCardLevel);
                break;
            case 15:
                // The number of orbiters is the new level, so the first pick places one.
                SetOrbitPosition(cardProperty[num].currentCardLevel + 1, orbitingTeratoma);
                break;
            case 16:
                SetOrbitPosition(cardProperty[num].currentCardLevel + 1, orbitingSpine);
                break;
            case 17:
                // 모성 시작값 구해주기~
                gameManager.MotherMaggotBoostStart();
                motherMaggot.SetActive(true);
                break;
            case 18:
                rainOfFlesh.RainOfFleshStart();
                break;
            case 19:
                // 부활 횟수 + 1
                gameManager.reviveNumber += 1;
                break;
            case 20:
                SoundManager.Instance.ChargeSound();
                gameManager.currentPuffNumber = gameManager.maxPuffNumber;
                gameManager.currentPuffChargeTime = 0.0f;
                gameManager.SetPuffNumberText();
                break;

            default:
                break;
        }

        // The level goes up after the effect, so the next pick of this card applies the next tier.
        cardProperty[num].currentCardLevel += 1;
    }

    /// <summary>
    /// Maps levels 0, 1 and 2 to radii of 1.5, 2.4 and 3.2. Any other level falls back to 1.5.
    /// </summary>
    float MagneticRadius(int level)
    {
        if(level == 0)
        {
            return 1.5f;
        }
        else if (level == 1)
        {
            return 2.4f;
        }
        else if(level == 2)
        {
            return 3.2f;
        }
        return 1.5f;
    }

    /// <summary>
    /// All orbiters are hidden first, and then one to three are placed around the parent: right;
    /// right and left; or a triangle at (1,1), (-1,1) and (0,-1). Any other count leaves all of
    /// them hidden.
    /// </summary>
    void SetOrbitPosition(int orbitNumber, GameObject[] orbitGB)
    {
        for(int i = 0; i < orbitGB.Length; i++)
        {
            orbitGB[i].SetActive(false);
        }

        if(orbitNumber == 1)
        {
            orbitGB[0].transform.localPosition = Vector3.right;
            orbitGB[0].SetActive(true);
        }
        else if(orbitNumber == 2)
        {
            orbitGB[0].transform.localPosition = Vector3.right;
            orbitGB[0].SetActive(true);

            orbitGB[1].transform.localPosition = Vector3.left;
            orbitGB[1].SetActive(true);
        }
        else if(orbitNumber == 3)
        {
            orbitGB[0].transform.localPosition = new Vector3(1.0f, 1.0f, 0.0f);
            orbitGB[0].SetActive(true);

            orbitGB[1].transform.localPosition = new Vector3(-1.0f, 1.0f, 0.0f);
            orbitGB[1].SetActive(true);

            orbitGB[2].transform.localPosition = new Vector3(0.0f, -1.0f, 0.0f);
            orbitGB[2].SetActive(true);
        }
    }

    public void ActivateSyringe()
    {
        // Does nothing until the syringe card has been picked once.
        if (syringeActivate)
        {
            StartCoroutine(SyringeActivate());
        }
        
    }

    IEnumerator SyringeActivate()
    {
        // The boost starts only when none is running and moveSpeed equals playerMoveSpeed, which
        // rules out a speed change already in effect. It also requires that the game is not over
        // and that no puff, boost or mother-maggot state is active.
        if (isSyringeEffectActivate == false && gameManager.moveSpeed == GameManager.playerMoveSpeed && 
            gameManager.gameOver == false && gameManager.puffState == false && gameManager.boostState == false && gameManager.motherMaggotSummonState == false)
        {
            SoundManager.Instance.SyringeSound();
            isSyringeEffectActivate = true;
            gameManager.syringeDefencePoint = syringeDefenseUpAmount;
            // Keeps a local copy, so a level-up during the boost does not change how much is taken
            // off.
            float tempSyringeSpeedUpAmount = syringeSpeedUpAmount;
            float timer = 1.0f;
            GameManager.playerMoveSpeed += tempSyringeSpeedUpAmount;
            while (timer > 0.0f)
            {
                if (gameManager.gameOver == false)
                {
                    // The timer drains at 2 per second, so the loop runs about 0.5 seconds. Speed
                    // drops at twice the burst per second over that time, which removes about the
                    // whole burst: +10 becomes 0 after 0.5 seconds.
                    GameManager.playerMoveSpeed -= Time.deltaTime * tempSyringeSpeedUpAmount * 2.0f;
                }
                timer -= Time.deltaTime * 2.0f;
                yield return null;
            }

            if (gameManager.gameOver == false && gameManager.puffState == false && gameManager.boostState == false && gameManager.motherMaggotSummonState == false)
            {
                // Snaps to the speed stored at Start to clear any rounding left from the per-frame
                // decrease. This is skipped if another speed state took over during the boost.
                GameManager.playerMoveSpeed = originalSpeed;
            }
            
            gameManager.syringeDefencePoint = 0.0f;
            isSyringeEffectActivate = false;
            Debug.Log("ActivateSyringe");
        }
    }

    IEnumerator ActivateRottenMaggotCoroutine()
    {
        while (true)
        {
            
            if (gameManager.gameOver == true)
            {
                yield break;
            }
            // While a puff, boost or mother-maggot state is active, the shield is skipped for this
            // cycle, but the 12-second wait below still runs.
            if(gameManager.puffState || gameManager.boostState || gameManager.motherMaggotSummonState)
            {
                
            }
            else
            {
                SoundManager.Instance.RottenMaggotSound();
                rottenMaggot.SetActive(true);
                rottenMaggotInvincibile = true;
                // Scaled-time waits, so the shield and its cooldown both pause while the card
                // panel has time stopped.
                yield return new WaitForSeconds(rottenMaggotRemainTime);
                rottenMaggot.SetActive(false);
                rottenMaggotInvincibile = false;
            }
            

            yield return new WaitForSeconds(12.0f);
        }  
    }

    IEnumerator ReturnOriginalCardSetting()
    {
        // Real time is used because time is still stopped while the chosen card is on show.
        yield return new WaitForSecondsRealtime(1.5f);

        for (int i = 0; i < cardButton.Length; i++)
        {
            cardButton[i].enabled = true;
        }
        gridlayoutGroup.enabled = true;

        for (int i = 0; i < cardList.Length; i++)
        {
            cardList[i].cardGameObject.SetActive(false);
        }

        for (int i = 0; i < 3; i++)
        {
            cardDestroyedGameObject[i].SetActive(false);
        }

        cardPanel.SetActive(false);
        SaveAndLoad.Instance.TimeScaleRestoreController();


        // The next deal runs before the decrement. On the last extra choice the count is still 1,
        // so card 17 stays excluded from that deal too.
        if(gameManager.tempChoiceCardNumber > 0)
        {
            ShuffleAndShowCard();
            gameManager.tempChoiceCardNumber--;
        }
    }

    /// <summary>
    /// Shuffles the given array in place by swapping each slot with a random slot at or after it,
    /// then returns the same array. The generator seed comes from UnityEngine.Random in the range 0
    /// to 999.
    /// </summary>
    public T[] ShuffleArray<T>(T[] array)
    {
        System.Random rand = new System.Random(UnityEngine.Random.Range(0, 1000));

        for (int i = 0; i < array.Length - 1; i++)
        {
            int randomIndex = rand.Next(i, array.Length);
            var temp = array[randomIndex];
            array[randomIndex] = array[i];
            array[i] = temp;
        }

        return array;
    }
}
