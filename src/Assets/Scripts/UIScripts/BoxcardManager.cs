/*
 * Runs a card-flip reward box. ShowBox plays a sound, records how many boxes remain and whether
 * the result panel follows, and opens the box panel. ShuffleCard then hides that panel, resets
 * every card and gives each one a gold, consumable item or hat reward, either by random roll or by
 * a fixed tutorial layout. Clicking a card starts a coroutine that turns it edge-on, swaps in its
 * face, credits the reward to DataManager through AchieveReward and turns it back.
 * CloseBoxcardPanel acts only after four flips have finished; it refreshes shop and gold state,
 * reopens the box or shows the result panel, and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BoxcardManager : MonoBehaviour
{
    /// <summary>
    /// Shown by ShowBox and hidden again by ShuffleCard; boxcardPanel holds the cards themselves.
    /// </summary>
    public GameObject showBoxPanel;
    public GameObject boxcardPanel;
    public GameManager gameManager;
    public ShopManager shopManager;
    public TutorialManager tutorialManager;

    /// <summary>
    /// Per-card UI references plus the reward rolled for that card; selectedNumber decides which of
    /// rewardGold, consumableItemNumber or hatNumber RotateBoxcard and AchieveReward read.
    /// </summary>
    [System.Serializable]
    public class BoxcardList
    {
        public GameObject boxCard;
        public Image cardBGImage;
        public Image cardItemImage;

        public GameObject nameTextGB;
        // 획득한 아이템이나 보더의 이름 표시용
        public Text nameText;

        public GameObject goldTextGB;
        public Text goldText;
        public Button cardButton;

        // 선택한 번호 0. 골드, 1. 아이템, 2. 보더에셋
        public int selectedNumber;
        /// <summary>
        /// Set during the shuffle for gold cards, and at reveal time for hat cards whose hat is
        /// already owned; AchieveReward adds it to currentGold in both cases.
        /// </summary>
        public double rewardGold;
        public int consumableItemNumber;
        public int hatNumber;
    }
    /// <summary>
    /// Indexes here match the number passed to ClickVeiledBoxcard; the tutorial layout writes
    /// indexes 0 to 3, so it needs at least four entries.
    /// </summary>
    public BoxcardList[] boxcardList;

    /// <summary>
    /// Index 0 is applied on reset, and indexes 1, 2 and 3 are chosen on reveal for gold, item and
    /// hat cards.
    /// </summary>
    public Sprite[] cardBG;
    /// <summary>
    /// The chosen index also picks the gold multiplier: 0 gives 1.3, 1 gives 2, and any other index
    /// gives 2.7.
    /// </summary>
    public Sprite[] goldSprite;
    public Sprite[] consumableItemSprite;
    /// <summary>
    /// These name arrays run in parallel with consumableItemSprite by item index and are chosen by
    /// SaveAndLoad.languageNum 1, 2 or 3, with English for any other value.
    /// </summary>
    public string[] consumableItemKorName;
    public string[] consumableItemEngName;
    public string[] consumableItemRomName;
    public string[] consumableItemChsName;

    /// <summary>
    /// Counts flips whose coroutine has fully finished since the last reset, so closing waits for
    /// the fourth animation to end and not just for the fourth click.
    /// </summary>
    int selectedCardNumber;

    // true일시 결과패널 보여주고, false라면 그대로 상자만 보여줌.
    bool openBoxByResult;

    //------1,2,3,4,5,6,7,8,9단계일시에 스테이지마다 보더를 주기위해 판별하는 숫자. 0~37(0,1,2,3,4,5,6,7), 38~73(1,2,3,4,5,6,7,8)....
    public int[] hatValueBoundary;
    /// <summary>
    /// Exclusive upper bounds of hat index bands; normal bands start at 0 and gold bands start at
    /// 38. SelectHatByGateLevel and ChangeHatToGold read indexes 0 to 7 of both arrays.
    /// </summary>
    public int[] goldHatValueBoundary;

    // 스테이지마다 획득량 증가시키기 위한 변수 변수 선언
    public float gateLevelIncreaseFactor = 1.3f;

    // 보드카드 회전 속도
    public float rotationSpeed = 4f;

    // 상자의 보상 확률. 0 ~ goldProbability는 골드보상, goldProbability ~ goldProbability + consumableItemProbability는 아이템 보상, goldProbability + consumableItemProbability ~ goldProbability + consumableItemProbability + hatPossibility는 모자 보상
    public float goldProbability = 0.35f;
    /// <summary>
    /// ShuffleCard compares a roll in [0,1] against goldProbability and against goldProbability
    /// plus consumableItemProbability, and anything above the sum becomes a hat. With the defaults,
    /// a roll of 0.5 gives an item and 0.8 gives a hat.
    /// </summary>
    public float consumableItemProbability = 0.35f;
    public float hatProbability = 0.30f;
    //---상자를 열수있는 기회가 주어진 횟수를 의미합니다. 초기 1.
    int repeatNum = 1;

    /// <summary>
    /// Every gold roll draws from [minimumRewardGold, 2 × minimumRewardGold], so the default 25
    /// gives 25 to 50 before the multipliers are applied.
    /// </summary>
    public float minimumRewardGold = 25f;

    /// <summary>
    /// repeatNumber is how many boxes are opened in a row; isResult decides whether the result
    /// panel appears after the last one.
    /// </summary>
    public void ShowBox(int repeatNumber, bool isResult)
    {
        SoundManager.Instance.BoxOpenSound();

        openBoxByResult = isResult;
        repeatNum = repeatNumber;

        showBoxPanel.SetActive(true);
    }
    /// <summary>
    /// Resets rotation, the button and the hidden face for each card, and zeroes the flip counter
    /// so that CloseBoxcardPanel counts only the new round. Reward fields are not cleared here;
    /// ShuffleCard writes them afterwards.
    /// </summary>
    void InitCardSetting()
    {
        selectedCardNumber = 0;

        for (int i = 0; i < boxcardList.Length; i++)
        {
            boxcardList[i].boxCard.transform.rotation = Quaternion.Euler(Vector3.zero);
            boxcardList[i].cardButton.enabled = true;
            boxcardList[i].cardItemImage.gameObject.SetActive(false);
            boxcardList[i].goldTextGB.SetActive(false);
            boxcardList[i].nameTextGB.SetActive(false);
            boxcardList[i].cardBGImage.sprite = cardBG[0];
        }
    }
    // 튜토리얼 카드셋 적용..
    void CardBoxTutorial()
    {
        // Fixed tutorial layout: card 0 holds hat 0, card 1 holds consumable item 1, and cards 2
        // and 3 roll gold the same way as the normal shuffle.
        boxcardList[0].selectedNumber = 2;
        boxcardList[0].cardItemImage.sprite = shopManager.normalHatPro[0].hatSprite;
        boxcardList[0].hatNumber = 0;

        boxcardList[1].selectedNumber = 1;
        boxcardList[1].cardItemImage.sprite = consumableItemSprite[1];
        boxcardList[1].consumableItemNumber = 1;

        if (SaveAndLoad.languageNum == 1)
        {
            boxcardList[1].nameText.text = consumableItemKorName[1];
        }
        else if (SaveAndLoad.languageNum == 2)
        {
            boxcardList[1].nameText.text = consumableItemRomName[1];
        }
        else if (SaveAndLoad.languageNum == 3)
        {
            // Only language 3 changes the font, switching to shopManager.arialFont before the name
            // is set.
            boxcardList[1].nameText.font = shopManager.arialFont;
            boxcardList[1].nameText.text = consumableItemChsName[1];
        }
        else
        {
            boxcardList[1].nameText.text = consumableItemEngName[1];
        }

        for (int i = 2; i < 4; i++)
        {
            boxcardList[i].selectedNumber = 0;
            // The integer Random.Range excludes its maximum, so rValue runs from 0 to
            // goldSprite.Length - 1.
            int rValue = Random.Range(0, goldSprite.Length);
            boxcardList[i].cardItemImage.sprite = goldSprite[rValue];

            // 획득량 = (minimumRewardGold 범위) * (배수) * (해당 게이트 레벨에 맞게 적용되는 획득량 증가정도)
            double getGold;
            if (rValue == 0)
            {
                // Example: at gate level 2 the factor is 3.7 + 1 = 4.7; a roll of 30 on sprite 1
                // gives 30 × 2 × 4.7 = 282.
                getGold = Random.Range(minimumRewardGold, minimumRewardGold * 2f) * 1.3f * (ReturnGateLevelIncreaseFactor(DataManager.Instance.gateLevel) + 1f);
            }
            else if (rValue == 1)
            {
                getGold = Random.Range(minimumRewardGold, minimumRewardGold * 2f) * 2f * (ReturnGateLevelIncreaseFactor(DataManager.Instance.gateLevel) + 1f);
            }
            else
            {
                getGold = Random.Range(minimumRewardGold, minimumRewardGold * 2f) * 2.7f * (ReturnGateLevelIncreaseFactor(DataManager.Instance.gateLevel) + 1f);
            }

            // The text is rounded to a whole number for display, while rewardGold keeps the
            // unrounded double that is credited.
            boxcardList[i].goldText.text = string.Empty + getGold.ToString("0");
            boxcardList[i].rewardGold = getGold;
        }
    }
    // 게이트 레벨이 결정하는 증가 계수 반환
    float ReturnGateLevelIncreaseFactor(int level)
    {
        // Levels 0 to 8 map to increasing factors, and any other level, including levels above 8
        // and negative levels, gets 35. Callers add 1, so level 0 multiplies by 1.3.
        if (level == 0)
        {
            return 0.3f;
        }
        else if (level == 1)     
        {
            return 1.8f;
        }
        else if (level == 2)
        {
            return 3.7f;
        }
        else if (level == 3)
        {
            return 6f;
        }
        else if (level == 4)
        {
            return 10f;
        }
        else if (level == 5)
        {
            return 14f;
        }
        else if (level == 6)
        {
            return 20f;
        }
        else if (level == 7)
        {
            return 27f;
        }
        else if (level == 8)
        {
            return 35f;
        }
        else
        {
            return 35f;
        }
    }
    // 상자 카드셋 구성
    public void ShuffleCard()
    {
        // Expected after ShowBox: the box panel is swapped for the card panel, and the cards are
        // reset before any reward is written.
        showBoxPanel.SetActive(false);
        boxcardPanel.SetActive(true);
        InitCardSetting();

        // While tutorial[0] is false, the fixed tutorial layout replaces the random roll.
        if (!DataManager.Instance.tutorial[0])
        {
            CardBoxTutorial();
        }
        else
        {
            for (int i = 0; i < boxcardList.Length; i++)
            {
                // The float Random.Range includes both ends, so a roll exactly equal to
                // goldProbability still gives gold.
                float random = Random.Range(0f, 1f);

                if (random <= goldProbability)
                {
                    boxcardList[i].selectedNumber = 0;
                    int rValue = Random.Range(0, goldSprite.Length);
                    boxcardList[i].cardItemImage.sprite = goldSprite[rValue];

                    // 획득량 = (minimumRewardGold 범위) * (배수) * (해당 게이트 레벨에 맞게 적용되는 획득량 증가정도)
                    double getGold;
                    if (rValue == 0)
                    {
                        getGold = Random.Range(minimumRewardGold, minimumRewardGold * 2f) * 1.3f * (ReturnGateLevelIncreaseFactor(DataManager.Instance.gateLevel) + 1f);
                    }
                    else if (rValue == 1)
                    {
                        getGold = Random.Range(minimumRewardGold, minimumRewardGold * 2f) * 2f * (ReturnGateLevelIncreaseFactor(DataManager.Instance.gateLevel) + 1f);
                    }
                    else
                    {
                        getGold = Random.Range(minimumRewardGold, minimumRewardGold * 2f) * 2.7f * (ReturnGateLevelIncreaseFactor(DataManager.Instance.gateLevel) + 1f);
                    }

                    boxcardList[i].goldText.text = string.Empty + getGold.ToString("0");
                    boxcardList[i].rewardGold = getGold;
                }
                else if (random > goldProbability && random <= (consumableItemProbability + goldProbability))
                {
                    boxcardList[i].selectedNumber = 1;
                    // The stored index lets AchieveReward increment DataManager.consumableItem at
                    // the same slot and selects the matching name.
                    int rValue = Random.Range(0, consumableItemSprite.Length);
                    boxcardList[i].cardItemImage.sprite = consumableItemSprite[rValue];
                    boxcardList[i].consumableItemNumber = rValue;

                    if (SaveAndLoad.languageNum == 1)
                    {
                        boxcardList[i].nameText.text = consumableItemKorName[rValue];
                    }
                    else if (SaveAndLoad.languageNum == 2)
                    {
                        boxcardList[i].nameText.text = consumableItemRomName[rValue];
                    }
                    else if (SaveAndLoad.languageNum == 3)
                    {
                        boxcardList[i].nameText.font = shopManager.arialFont;
                        boxcardList[i].nameText.text = consumableItemChsName[rValue];
                    }
                    else
                    {
                        boxcardList[i].nameText.text = consumableItemEngName[rValue];
                    }
                }
                else
                {
                    boxcardList[i].selectedNumber = 2;
                    // No name is set for hats here; RotateBoxcard fills it in on reveal only if
                    // the hat is not yet owned.
                    int rValue = SelectHatByGateLevel();
                    boxcardList[i].cardItemImage.sprite = shopManager.normalHatPro[rValue].hatSprite;
                    boxcardList[i].hatNumber = rValue;
                }
            }
        }
    }
    //-----------------------------게이트 레벨 별로 안나와야될 보더가 있습니다.
    int SelectHatByGateLevel()
    {
        //------게이트레벨0일때는 모든모자가 나오면 안됩니다.
        if (DataManager.Instance.gateLevel == 0)
        {
            // At gate level 0 only the first normal band [0, hatValueBoundary[0]) can come out.
            return Random.Range(0, hatValueBoundary[0]);
        }
        else if (DataManager.Instance.gateLevel == 1)
        {
            // Levels 1 to 7 split evenly: a roll above 0.5 picks from normal band [0,
            // hatValueBoundary[level]), and any other roll picks from gold band [38,
            // goldHatValueBoundary[level - 1]). For example, level 3 picks from [0,
            // hatValueBoundary[3]) or from [38, goldHatValueBoundary[2]).
            if (Random.Range(0.0f, 1.0f) > 0.5f)
            {
                return Random.Range(0, hatValueBoundary[1]);
            }
            else
            {
                return Random.Range(38, goldHatValueBoundary[0]);
            }
        }
        else if (DataManager.Instance.gateLevel == 2)
        {
            if (Random.Range(0.0f, 1.0f) > 0.5f)
            {
                return Random.Range(0, hatValueBoundary[2]);
            }
            else
            {
                return Random.Range(38, goldHatValueBoundary[1]);
            }
        }
        else if (DataManager.Instance.gateLevel == 3)
        {
            if (Random.Range(0.0f, 1.0f) > 0.5f)
            {
                return Random.Range(0, hatValueBoundary[3]);
            }
            else
            {
                return Random.Range(38, goldHatValueBoundary[2]);
            }
        }
        else if (DataManager.Instance.gateLevel == 4)
        {
            if (Random.Range(0.0f, 1.0f) > 0.5f)
            {
                return Random.Range(0, hatValueBoundary[4]);
            }
            else
            {
                return Random.Range(38, goldHatValueBoundary[3]);
            }
        }
        else if (DataManager.Instance.gateLevel == 5)
        {
            if (Random.Range(0.0f, 1.0f) > 0.5f)
            {
                return Random.Range(0, hatValueBoundary[5]);
            }
            else
            {
                return Random.Range(38, goldHatValueBoundary[4]);
            }
        }
        else if (DataManager.Instance.gateLevel == 6)
        {
            if (Random.Range(0.0f, 1.0f) > 0.5f)
            {
                return Random.Range(0, hatValueBoundary[6]);
            }
            else
            {
                return Random.Range(38, goldHatValueBoundary[5]);
            }
        }
        else if (DataManager.Instance.gateLevel == 7)
        {
            if (Random.Range(0.0f, 1.0f) > 0.5f)
            {
                return Random.Range(0, hatValueBoundary[7]);
            }
            else
            {
                return Random.Range(38, goldHatValueBoundary[6]);
            }
        }
        else if (DataManager.Instance.gateLevel == 8)
        {
            // Level 8 and every higher level both use index 7 of each boundary array.
            if (Random.Range(0.0f, 1.0f) > 0.5f)
            {
                return Random.Range(0, hatValueBoundary[7]);
            }
            else
            {
                return Random.Range(38, goldHatValueBoundary[7]);
            }
        }
        else
        {
            if (Random.Range(0.0f, 1.0f) > 0.5f)
            {
                return Random.Range(0, hatValueBoundary[7]);
            }
            else
            {
                return Random.Range(38, goldHatValueBoundary[7]);
            }
        }
    }
    /// <summary>
    /// Picks a multiplier from the band that contains hatNumber, testing the bands in order so that
    /// the first match wins; a number outside every band keeps 0 and yields 0 gold. Example: a hat
    /// in [hatValueBoundary[1], hatValueBoundary[2]) gets 2.1, so at gate level 0 a roll of 40
    /// gives 40 × 2.1 × 1.3 = 109.2.
    /// </summary>
    double ChangeHatToGold(int hatNumber)
    {
        float multiplyNumber = 0f;
        if (hatNumber < hatValueBoundary[0])
        {
            multiplyNumber = 1.1f;
        }
        else if (hatNumber >= hatValueBoundary[0] && hatNumber < hatValueBoundary[1])
        {
            multiplyNumber = 1.6f;
        }
        else if (hatNumber >= 38 && hatNumber < goldHatValueBoundary[0])
        {
            multiplyNumber = 1.6f;
        }
        else if (hatNumber >= hatValueBoundary[1] && hatNumber < hatValueBoundary[2])
        {
            multiplyNumber = 2.1f;
        }
        else if (hatNumber >= goldHatValueBoundary[0] && hatNumber < goldHatValueBoundary[1])
        {
            multiplyNumber = 2.1f;
        }
        else if (hatNumber >= hatValueBoundary[2] && hatNumber < hatValueBoundary[3])
        {
            multiplyNumber = 3f;
        }
        else if (hatNumber >= goldHatValueBoundary[1] && hatNumber < goldHatValueBoundary[2])
        {
            multiplyNumber = 3f;
        }
        else if (hatNumber >= hatValueBoundary[3] && hatNumber < hatValueBoundary[4])
        {
            multiplyNumber = 4.1f;
        }
        else if (hatNumber >= goldHatValueBoundary[2] && hatNumber < goldHatValueBoundary[3])
        {
            multiplyNumber = 4.1f;
        }
        else if (hatNumber >= hatValueBoundary[4] && hatNumber < hatValueBoundary[5])
        {
            multiplyNumber = 5.5f;
        }
        else if (hatNumber >= goldHatValueBoundary[3] && hatNumber < goldHatValueBoundary[4])
        {
            multiplyNumber = 5.5f;
        }
        else if (hatNumber >= hatValueBoundary[5] && hatNumber < hatValueBoundary[6])
        {
            multiplyNumber = 7f;
        }
        else if (hatNumber >= goldHatValueBoundary[4] && hatNumber < goldHatValueBoundary[5])
        {
            multiplyNumber = 7f;
        }
        else if (hatNumber >= hatValueBoundary[6] && hatNumber < hatValueBoundary[7])
        {
            multiplyNumber = 8.5f;
        }
        else if (hatNumber >= goldHatValueBoundary[5] && hatNumber < goldHatValueBoundary[6])
        {
            multiplyNumber = 8.5f;
        }
        else if (hatNumber >= goldHatValueBoundary[6] && hatNumber < goldHatValueBoundary[7])
        {
            // Only the last gold band reaches a multiplier of 10.
            multiplyNumber = 10f;
        }

        // 획득량 = (minimumRewardGold 범위) * (배수) * (해당 게이트 레벨에 맞게 적용되는 획득량 증가정도)
        double getGold = Random.Range(minimumRewardGold, minimumRewardGold * 2f) * multiplyNumber * (ReturnGateLevelIncreaseFactor(DataManager.Instance.gateLevel) + 1f);

        return getGold;
    }

    /// <summary>
    /// The button is disabled right after the coroutine starts, so the same card cannot be flipped
    /// twice in one round; InitCardSetting enables it again.
    /// </summary>
    public void ClickVeiledBoxcard(int number)
    {
        SoundManager.Instance.FlipCardSound();

        StartCoroutine(RotateBoxcard(number));     
       
        boxcardList[number].cardButton.enabled = false;

    }
    IEnumerator RotateBoxcard(int number)
    {
        // Uses unscaledDeltaTime so the flip still runs while Time.timeScale is 0. rotationSpeed
        // is in degrees per second.
        while (boxcardList[number].boxCard.transform.rotation.eulerAngles.y < 90)
        {
            boxcardList[number].boxCard.transform.Rotate(Vector3.up * rotationSpeed * Time.unscaledDeltaTime);
          
            // Clamps any overshoot to exactly 90 degrees, which ends the loop with the card
            // edge-on.
            if (boxcardList[number].boxCard.transform.rotation.eulerAngles.y > 90f)
            {
                boxcardList[number].boxCard.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
            }

            yield return null;
        }

        // The face contents are swapped while the card is edge-on, so the change does not show.
        boxcardList[number].cardItemImage.gameObject.SetActive(true);

        if (boxcardList[number].selectedNumber == 0)
        {
            boxcardList[number].cardBGImage.sprite = cardBG[1];
            boxcardList[number].goldTextGB.SetActive(true);
        }
        else if (boxcardList[number].selectedNumber == 1)
        {
            boxcardList[number].cardBGImage.sprite = cardBG[2];
            boxcardList[number].nameTextGB.SetActive(true);
        }

        else if (boxcardList[number].selectedNumber == 2)
        {
            boxcardList[number].cardBGImage.sprite = cardBG[3];
            // A hat not yet owned shows its localized name. An owned hat is turned into gold here,
            // because the shuffle never sets rewardGold for hat cards.
            if (!DataManager.Instance.getNormalHat[boxcardList[number].hatNumber])
            {                
                boxcardList[number].nameTextGB.SetActive(true);

                if (SaveAndLoad.languageNum == 1)
                {
                    boxcardList[number].nameText.text = shopManager.normalHatPro[boxcardList[number].hatNumber].korName;
                }
                else if (SaveAndLoad.languageNum == 2)
                {
                    boxcardList[number].nameText.text = shopManager.normalHatPro[boxcardList[number].hatNumber].romName;
                }
                else if (SaveAndLoad.languageNum == 3)
                {
                    boxcardList[number].nameText.font = shopManager.arialFont;
                    boxcardList[number].nameText.text = shopManager.normalHatPro[boxcardList[number].hatNumber].chsName;
                }
                else
                {
                    boxcardList[number].nameText.text = shopManager.normalHatPro[boxcardList[number].hatNumber].engName;
                }
            }
            else
            {
                boxcardList[number].goldTextGB.SetActive(true);
                boxcardList[number].rewardGold = ChangeHatToGold(boxcardList[number].hatNumber);
                boxcardList[number].goldText.text = string.Empty + boxcardList[number].rewardGold.ToString("0");
            }
        }
        // Runs once per flip, before the turn-back. It checks getNormalHat in the same way as the
        // branch above, so the reveal and the credit agree on new versus owned.
        AchieveReward(number);

        // 천천히 보여주기 위해 딜레이를 붙여준다.
        yield return new WaitForSecondsRealtime(0.1f);
        yield return new WaitForSecondsRealtime(0.1f);
        yield return new WaitForSecondsRealtime(0.1f);

        // Turns back until the angle is below two frames' step and then snaps to zero, so the card
        // does not wrap past 0 to 359.
        while (boxcardList[number].boxCard.transform.rotation.eulerAngles.y >= (rotationSpeed * 2) * Time.unscaledDeltaTime)
        {
            boxcardList[number].boxCard.transform.Rotate(Vector3.down * rotationSpeed * Time.unscaledDeltaTime);
            yield return null;
        }
        boxcardList[number].boxCard.transform.rotation = Quaternion.Euler(Vector3.zero);

        // During the tutorial, flipping card 0 or card 1 moves the tutorial on to its next step.
        if (!DataManager.Instance.tutorial[0])
        {
            if (number == 0)
            {
                tutorialManager.Tutorial_4_Boxcard0();
            }
            else if (number == 1)
            {
                tutorialManager.Tutorial_5_Boxcard1();
            }
        }
        // Counted only once the whole animation and reward step have finished.
        selectedCardNumber++;
    }

    public void CloseBoxcardPanel()
    {
        // Clicks are ignored until four flips have completed. The rewards are already in
        // DataManager at this point, so only the displays and derived shop state are refreshed.
        if (selectedCardNumber >= 4)
        {
            SoundManager.Instance.ClickSound();

            shopManager.SetHatPossess();
            shopManager.IncreaseUpgradeAbilityByHatSetBonus();
            shopManager.UpgradeAbilityApply();
            shopManager.SetUpgradeExplanationText();

            gameManager.SetGoldText();

            boxcardPanel.SetActive(false);

            // While repeats remain, the box panel reopens with the same result flag, and ShowBox
            // plays the box sound again. At zero, the result panel appears only if the box was
            // opened from results.
            repeatNum -= 1;

            if (repeatNum > 0)
            {
                ShowBox(repeatNum, openBoxByResult);
            }
            //-----------------------------------------------------------결과 패널에서 상자를 열어서 보상을 받을시
            else if (repeatNum <= 0 && openBoxByResult)
            {
                gameManager.resultPanel.SetActive(true);
            }

            // The item text refresh and the save run on every accepted close, including when
            // another box follows.
            gameManager.SetConsumableItemText();
            // 상자 열기, 보더 강화 등 다 처리하고 나감 데이터를 저장해야 사라지지 않음
            SaveAndLoad.Instance.SaveData();
        }
    }

    // 보상을 데이터 매니저에 전달해서 저장시켜줌
    void AchieveReward(int boxcardNumber)
    {
        // Gold cards add rewardGold, and item cards add one to that item's count. Hat cards mark a
        // new hat as owned, or add the converted gold that RotateBoxcard computed for a hat
        // already owned.
        if (boxcardList[boxcardNumber].selectedNumber == 0)
        {
            DataManager.Instance.currentGold += boxcardList[boxcardNumber].rewardGold;
        }

        else if (boxcardList[boxcardNumber].selectedNumber == 1)
        {
            ++DataManager.Instance.consumableItem[boxcardList[boxcardNumber].consumableItemNumber];
        }

        else if (boxcardList[boxcardNumber].selectedNumber == 2)
        {
            // 처음 얻은 보더면
            if (!DataManager.Instance.getNormalHat[boxcardList[boxcardNumber].hatNumber])
            {
                DataManager.Instance.getNormalHat[boxcardList[boxcardNumber].hatNumber] = true;
            }
            // 처음 얻은 보더가 아니라면...골드로 변환함
            else
            {
                DataManager.Instance.currentGold += boxcardList[boxcardNumber].rewardGold;
            }
        }
    }
}
