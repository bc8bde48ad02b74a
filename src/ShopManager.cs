/*
 * Runs the in-game shop: it switches between shop panels, prices and sells stat upgrades, fills
 * localized labels, shows which hats of each three-hat set are owned, and equips a hat. Text is
 * chosen by SaveAndLoad.languageNum: 1 uses the kor* fields, 2 the rom* fields, and 3 the chs*
 * fields with arialFont; any other value uses the eng* fields. Upgrade levels, gold, owned hats
 * and the worn hat live in DataManager.Instance. Stats are computed into gameManager by
 * UpgradeAbilityApply and then read back by SetUpgradeExplanationText, so the second must run
 * after the first. Hat set flags set by SetHatPossess feed IncreaseUpgradeAbilityByHatSetBonus,
 * whose totals UpgradeAbilityApply multiplies in.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

    public GameManager gameManager;
    public CardManager cardManager;
    /// <summary>
    /// Panels indexed by tab slot number; only slots 0, 1 and 2 get a title in ClickShopTap.
    /// </summary>
    public GameObject[] shopPanel;

    /// <summary>
    /// Index 0 is the button sprite for a hat that is not worn, and index 1 is the sprite for the
    /// worn hat.
    /// </summary>
    public Sprite[] wearButtonStateSprite;
    /// <summary>
    /// Indexed directly by hat number when a hat is worn, separately from the sprite stored in
    /// normalHatPro.
    /// </summary>
    public Sprite[] hatSprite;

    public Image playerHatUIImage;
    public SpriteRenderer playerHatSpriteRenderer;

    /// <summary>
    /// Each index is one fixed stat in UpgradeAbilityApply, from 0 (max health) to 14, and lines up
    /// with upgradeList and DataManager.Instance.upgradeLevel. The array sizes here are only
    /// defaults, because values serialized in the editor replace them.
    /// </summary>
    public UpgradeProperty[] upgradePro = new UpgradeProperty[15];
    public UpgradeList[] upgradeList = new UpgradeList[15];

    public IapProperty[] iapPro = new IapProperty[6];
    public IapList[] iapList = new IapList[6];

    /// <summary>
    /// Indexed by hat number: 25 sets of 3 slots give the 75 entries, and normalHatSetInfo[].hatNum
    /// maps each set slot to one of these.
    /// </summary>
    public HatProperty[] normalHatPro = new HatProperty[75];
    public HatSetList[] normalHatList = new HatSetList[25];
    public HatSetInfo[] normalHatSetInfo = new HatSetInfo[25];

    /// <summary>
    /// Set and column of the hat currently marked as worn in normalHatList. Both stay -1 until the
    /// first equip, which tells HatEquippedButtonClicked that there is no earlier button to reset.
    /// </summary>
    private int row = -1;
    private int column = -1;

    public Color hatSetDisabledColor;
    public Color hatSetActiveColor;

    public Text shopTitleText;
    /// <summary>
    /// Stays false until the first ClickShopTap finishes, so the call from Start makes no menu
    /// sound.
    /// </summary>
    private bool notStartShopTap = false;
    /// <summary>
    /// Stays false until the first HatEquippedButtonClicked, so re-equipping the saved hat in Start
    /// plays no click.
    /// </summary>
    private bool notPlaySFXFirst = false;

    /// <summary>
    /// Assigned to every Text that languageNum 3 fills.
    /// </summary>
    public Font arialFont;

    [System.Serializable]
    public class UpgradeProperty
    {
        public string korName;
        public string engName;
        public string romName;
        public string chsName;

        /// <summary>
        /// Stat gained per purchased level; UpgradeAbilityApply multiplies it by the level.
        /// </summary>
        public float increaseStatsAmount;

        /// <summary>
        /// At level 0, Pow gives 0, so the price equals basicPrice. Each level adds increasePrice
        /// times increasePriceRatio times level^1.4, rounded down to a multiple of 10.
        /// </summary>
        public double basicPrice;
        public double increasePrice;
        public float increasePriceRatio;
        public double currentPrice;

        public int maxLevel;

        /// <summary>
        /// Sum of the hatSetBonusAmount values of every collected set whose bonus targets this
        /// upgrade. It is rebuilt from zero by IncreaseUpgradeAbilityByHatSetBonus.
        /// </summary>
        public float currentHatSetBonusAmount;
    }

    [System.Serializable]
    public class UpgradeList
    {
        public Text titleText;
        public Text explanationText;
        public Text currentPriceText;

        public GameObject unlockImage;
    }

    [System.Serializable]
    public class IapProperty
    {
        public string korName;
        public string engName;
        public string romName;
        public string chsName;

        [TextArea] public string korExplanation;
        [TextArea] public string engExplanation;
        [TextArea] public string romExplanation;
        [TextArea] public string chsExplanation;

        /// <summary>
        /// Prices are display strings only; nothing in this class parses them.
        /// </summary>
        public string korPrice;
        public string engPrice;
        public string romPrice;
        public string chsPrice;
    }

    [System.Serializable]
    public class IapList
    {
        public Text titleText;
        public Text explanationText;
        public Text currentPriceText;
    }

    [System.Serializable]
    public class HatProperty
    {
        public string korName;
        public string engName;
        public string romName;
        public string chsName;

        public Sprite hatSprite;
        /// <summary>
        /// Indices into cardManager.cardProperty; SetHatExplanationString adds one "+1" line per
        /// entry.
        /// </summary>
        public int[] cardAbilityNum;
        /// <summary>
        /// Fraction added to 1 to scale max health while this hat is worn, so 0.2 gives a factor of
        /// 1.2.
        /// </summary>
        public float hpEfficient;
    }

    [System.Serializable]
    public class HatSetList
    {
        public Text setBonusLeftText;
        public Text setBonusRightText;

        /// <summary>
        /// Each array holds the three slots of one set row, indexed by column 0 to 2.
        /// </summary>
        public Image[] hatImage = new Image[3];
        public Text[] titleText = new Text[3];
        public Text[] explanationText = new Text[3];
        public Text[] equippedText = new Text[3];
        public Button[] equippedButton = new Button[3];
        public GameObject[] unlockImage = new GameObject[3];      
    }

    [System.Serializable]
    public class HatSetInfo
    {
        /// <summary>
        /// Written by SetHatPossess, and true only when all three hats of the set are owned.
        /// </summary>
        public bool hatSetCollected;
        /// <summary>
        /// Index into upgradePro of the stat that this set boosts.
        /// </summary>
        public int hatSetBonusNum;
        public float hatSetBonusAmount;
        /// <summary>
        /// Hat numbers of the set's three slots; they index normalHatPro,
        /// DataManager.Instance.getNormalHat and hatSprite.
        /// </summary>
        public int[] hatNum = new int[3];
    }

    /// <summary>
    /// Finds the set and slot that hold hatNumber and stores them in row and column. The scan goes
    /// by set, then slot, and the first match wins. If no slot matches, row and column keep their
    /// earlier values.
    /// </summary>
    void CheckCurrentRowColumn(int hatNumber)
    {
        for (int n = 0; n < normalHatSetInfo.Length; n++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (normalHatSetInfo[n].hatNum[j] == hatNumber)
                {
                    row = n;
                    column = j;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Shows the panel for slotNum and hides every other one, then sets the localized title for
    /// slots 0 to 2. For any other slot the previous title stays. Every call after the first plays
    /// the menu sound.
    /// </summary>
    public void ClickShopTap(int slotNum)
    {
        MyAdsManager.Instance.LogError("@###### ClickShopTap " + slotNum);

        if (notStartShopTap)
            SoundManager.Instance.MenuChangeSound();

        for (int i = 0; i < shopPanel.Length; i++)
        {
            if (slotNum == i)
            {
                shopPanel[i].SetActive(true);

                // For slot 2 the method walks three levels down the panel's hierarchy and
                // deactivates each third-level object not named "Content0". Objects named
                // "Content0" are left as they are, not reactivated.
                if (slotNum == 2)
                {
                    foreach (Transform a in shopPanel[i].transform)
                    {
                        
                        foreach (Transform b in a.transform)
                        {
                            foreach (Transform c in b.transform)
                            {
                                Debug.LogError("@@@@" + c.gameObject.name + "####");
                                if (c.gameObject.name.Equals("Content0") == false)
                                {
                                    c.gameObject.SetActive(false);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                shopPanel[i].SetActive(false);
            }
        }

        if (SaveAndLoad.languageNum == 1)
        {
            if (slotNum == 0)
            {
                shopTitleText.text = "업그레이드";
            }
            else if (slotNum == 1)
            {
                shopTitleText.text = "장비";
            }
            else if (slotNum == 2)
            {
                shopTitleText.text = "서플라이 디팟";
            }
        }
        else if (SaveAndLoad.languageNum == 2)
        {
            if (slotNum == 0)
            {
                shopTitleText.text = "ÎMBUNĂTĂŢIRI";
            }
            else if (slotNum == 1)
            {
                shopTitleText.text = "ECHIPAMENT";
            }
            else if (slotNum == 2)
            {
                shopTitleText.text = "DEPOZIT DE PROVIZII";
            }
        }
        else if (SaveAndLoad.languageNum == 3)
        {
            // The font is switched before the text, so these characters render with arialFont.
            shopTitleText.font = arialFont;
            if (slotNum == 0)
            {
                shopTitleText.text = "升级";
            }
            else if (slotNum == 1)
            {
                shopTitleText.text = "设备";
            }
            else if (slotNum == 2)
            {
                shopTitleText.text = "补给仓库";
            }
        }
        else
        {
            if (slotNum == 0)
            {
                shopTitleText.text = "UPGRADE";
            }
            else if (slotNum == 1)
            {
                shopTitleText.text = "EQUIPMENT";
            }
            else if (slotNum == 2)
            {
                shopTitleText.text = "SUPPLY DEPOT";
            }
        }
        // Set only after the first pass, which is why the call from Start stays silent.
        notStartShopTap = true;
    }

    /// <summary>
    /// Order matters here: prices must be computed before InitShopText prints them, and the hat
    /// listeners and sprites are wired before the saved hat is re-marked.
    /// </summary>
    void Start()
    {
        ClickShopTap(0);
        CalculateCurrentUpgradePrice();
        InitShopText();
        SetUpgradeExplanationText();
        InitSetHatInfo();

        // A negative wearHatNumber means no hat is worn. In that case no button is marked and the
        // stats are not recomputed here.
        if (DataManager.Instance.wearHatNumber >= 0)
        {
            // Marks the saved hat's button as worn, sets row and column, then reapplies the stats
            // and explanation texts with the hat's health factor.
            HatEquippedButtonClicked(DataManager.Instance.wearHatNumber);
        }
    }

    /// <summary>
    /// Recomputes every upgrade's price from its saved level, using the same formula that
    /// PurchaseUpgrade applies after a purchase.
    /// </summary>
    void CalculateCurrentUpgradePrice()
    {
        for (int i = 0; i < upgradePro.Length; i++)
        {
            // FloorToInt is applied to the value divided by 10, and the result is multiplied by 10
            // again, which rounds the growth down to a multiple of 10. Example: basicPrice 100,
            // increasePrice 50, ratio 1, level 2 gives 2^1.4 ≈ 2.639; times 50 is 131.95; divided
            // by 10 is 13.195; floored to 13, times 10 is 130; the price is 230.
            upgradePro[i].currentPrice = upgradePro[i].basicPrice + Mathf.FloorToInt((float)(Mathf.Pow(DataManager.Instance.upgradeLevel[i], 1.4f) * upgradePro[i].increasePrice * upgradePro[i].increasePriceRatio) / 10f) * 10f;
        }
    }

    /// <summary>
    /// Writes each upgrade's title and price, and each in-app item's title, text and price, for the
    /// current language. Concatenating with string.Empty turns a null field into an empty label
    /// instead of null.
    /// </summary>
    void InitShopText()
    {
        if (SaveAndLoad.languageNum == 1)
        {
            for (int i = 0; i < upgradeList.Length; i++)
            {
                upgradeList[i].titleText.text = string.Empty + upgradePro[i].korName;

                // An upgrade whose level has reached maxLevel shows the localized max label in
                // place of a price.
                if (upgradePro[i].maxLevel > DataManager.Instance.upgradeLevel[i])
                {
                    // The "0" format prints the price as a whole number with no decimals.
                    upgradeList[i].currentPriceText.text = string.Empty + upgradePro[i].currentPrice.ToString("0");
                }
                else
                {
                    upgradeList[i].currentPriceText.text = "최대값";
                }
            }

            for(int i = 0; i < iapList.Length; i++)
            {
                iapList[i].titleText.text = string.Empty + iapPro[i].korName;
                iapList[i].explanationText.text = string.Empty + iapPro[i].korExplanation;
                iapList[i].currentPriceText.text = string.Empty + iapPro[i].korPrice;
            }
        }
        else if(SaveAndLoad.languageNum == 2)
        {
            for (int i = 0; i < upgradeList.Length; i++)
            {
                upgradeList[i].titleText.text = string.Empty + upgradePro[i].romName;

                if (upgradePro[i].maxLevel > DataManager.Instance.upgradeLevel[i])
                {
                    upgradeList[i].currentPriceText.text = string.Empty + upgradePro[i].currentPrice.ToString("0");
                }
                else
                {
                    upgradeList[i].currentPriceText.text = "MAXIM";
                }
            }

            for (int i = 0; i < iapList.Length; i++)
            {
                iapList[i].titleText.text = string.Empty + iapPro[i].romName;
                iapList[i].explanationText.text = string.Empty + iapPro[i].romExplanation;
                iapList[i].currentPriceText.text = string.Empty + iapPro[i].romPrice;
            }
        }
        else if (SaveAndLoad.languageNum == 3)
        {
            for (int i = 0; i < upgradeList.Length; i++)
            {
                // For languageNum 3, only title fonts are switched here; explanation fonts are set
                // in SetUpgradeExplanationText.
                upgradeList[i].titleText.font = arialFont;
                upgradeList[i].titleText.text = string.Empty + upgradePro[i].chsName;

                if (upgradePro[i].maxLevel > DataManager.Instance.upgradeLevel[i])
                {
                    upgradeList[i].currentPriceText.text = string.Empty + upgradePro[i].currentPrice.ToString("0");
                }
                else
                {
                    upgradeList[i].currentPriceText.text = "最大值";
                }
            }

            for (int i = 0; i < iapList.Length; i++)
            {
                iapList[i].titleText.font = arialFont;
                iapList[i].explanationText.font = arialFont;
                iapList[i].currentPriceText.font = arialFont;
                iapList[i].titleText.text = string.Empty + iapPro[i].chsName;
                iapList[i].explanationText.text = string.Empty + iapPro[i].chsExplanation;
                iapList[i].currentPriceText.text = string.Empty + iapPro[i].chsPrice;
            }
        }
        else
        {
            for (int i = 0; i < upgradeList.Length; i++)
            {
                upgradeList[i].titleText.text = string.Empty + upgradePro[i].engName;

                if (upgradePro[i].maxLevel > DataManager.Instance.upgradeLevel[i])
                {
                    upgradeList[i].currentPriceText.text = string.Empty + upgradePro[i].currentPrice.ToString("0");
                }
                else
                {
                    upgradeList[i].currentPriceText.text = "MAX";
                }
            }

            for (int i = 0; i < iapList.Length; i++)
            {
                iapList[i].titleText.text = string.Empty + iapPro[i].engName;
                iapList[i].explanationText.text = string.Empty + iapPro[i].engExplanation;
                iapList[i].currentPriceText.text = string.Empty + iapPro[i].engPrice;
            }
        }
    }

    /// <summary>
    /// Buys one level of upgrade num, but only if gold covers currentPrice and the level is still
    /// below maxLevel; otherwise it plays the error sound and changes nothing.
    /// </summary>
    public void PurchaseUpgrade(int num)
    {
        if (DataManager.Instance.currentGold >= upgradePro[num].currentPrice && upgradePro[num].maxLevel > DataManager.Instance.upgradeLevel[num])
        {
            SoundManager.Instance.BuySound();

            // Gold is deducted at the old price before the level rises, so the new price below
            // applies only to the next purchase.
            DataManager.Instance.currentGold = DataManager.Instance.currentGold - upgradePro[num].currentPrice;
            DataManager.Instance.upgradeLevel[num] = DataManager.Instance.upgradeLevel[num] + 1;
            // Same price formula as CalculateCurrentUpgradePrice, now using the incremented level.
            upgradePro[num].currentPrice = upgradePro[num].basicPrice + Mathf.FloorToInt((float)(Mathf.Pow(DataManager.Instance.upgradeLevel[num], 1.4f) * upgradePro[num].increasePrice * upgradePro[num].increasePriceRatio) / 10f) * 10f;

            // While levels remain, only this row's price text changes. Reaching maxLevel re-runs
            // InitShopText, which rewrites every row and puts the max label on this one.
            if (upgradePro[num].maxLevel > DataManager.Instance.upgradeLevel[num])
            {
                upgradeList[num].currentPriceText.text = string.Empty + upgradePro[num].currentPrice.ToString("0");
            }
            else
            {
                InitShopText();
            }

            // The stats are reapplied before the explanations are rebuilt, because
            // SetUpgradeExplanationText reads the values UpgradeAbilityApply writes to
            // gameManager.
            gameManager.SetGoldText();
            UpgradeAbilityApply();
            SetUpgradeExplanationText();
        }
        else
        {
            SoundManager.Instance.ErrorSound();
        }
    }

    /// <summary>
    /// Refreshes every set row from the owned-hat flags and records each set's completion in
    /// hatSetCollected. The loop variables row and column shadow the fields of the same name, so
    /// the worn-hat position is left untouched.
    /// </summary>
    public void SetHatPossess()
    {
        for (int row = 0; row < normalHatList.Length; row++)
        {
            int count = 0;
            for (int column = 0; column < 3; column++)
            {
                // An unowned hat is tinted black, its texts are hidden behind "???", and its
                // button is disabled so it cannot be worn.
                if (!DataManager.Instance.getNormalHat[normalHatSetInfo[row].hatNum[column]])
                {
                    normalHatList[row].hatImage[column].color = Color.black;
                    normalHatList[row].titleText[column].text = "???";
                    normalHatList[row].explanationText[column].text = "???";
                    normalHatList[row].equippedText[column].text = string.Empty;
                    normalHatList[row].equippedButton[column].interactable = false;
                }
                else
                {
                    normalHatList[row].hatImage[column].color = Color.white;

                    if (SaveAndLoad.languageNum == 1)
                    {
                        normalHatList[row].titleText[column].text = normalHatPro[normalHatSetInfo[row].hatNum[column]].korName;
                    }
                    else if (SaveAndLoad.languageNum == 2)
                    {
                        normalHatList[row].titleText[column].text = normalHatPro[normalHatSetInfo[row].hatNum[column]].romName;
                    }
                    else if (SaveAndLoad.languageNum == 3)
                    {
                        normalHatList[row].titleText[column].font = arialFont;
                        normalHatList[row].titleText[column].text = normalHatPro[normalHatSetInfo[row].hatNum[column]].chsName;
                    }
                    else
                    {
                        normalHatList[row].titleText[column].text = normalHatPro[normalHatSetInfo[row].hatNum[column]].engName;
                    }

                    if (SaveAndLoad.languageNum == 3)
                    {
                        normalHatList[row].explanationText[column].font = arialFont;
                    }
                    normalHatList[row].explanationText[column].text = SetHatExplanationString(row, column);

                    if (SaveAndLoad.languageNum == 1)
                    {
                        normalHatList[row].equippedText[column].text = "착용";
                    }
                    else if (SaveAndLoad.languageNum == 2)
                    {
                        normalHatList[row].equippedText[column].text = "poartă";
                    }
                    else if (SaveAndLoad.languageNum == 3)
                    {
                        normalHatList[row].equippedText[column].font = arialFont;
                        normalHatList[row].equippedText[column].text = "穿";
                    }
                    else
                    {
                        normalHatList[row].equippedText[column].text = "Wear";
                    }
                    normalHatList[row].equippedButton[column].interactable = true;

                    count++;
                }
            }

            // Only a full set (3 of 3 owned) is marked collected and shown in the active color;
            // any smaller count clears the flag.
            if (count >= 3)
            {
                normalHatSetInfo[row].hatSetCollected = true;
                normalHatList[row].setBonusLeftText.color = hatSetActiveColor;
            }
            else
            {
                normalHatSetInfo[row].hatSetCollected = false;
                normalHatList[row].setBonusLeftText.color = hatSetDisabledColor;
            }

            if (SaveAndLoad.languageNum == 1)
            {
                // The bonus label names the targeted upgrade and shows the amount as a whole
                // percent, so 0.15 is shown as "+15%".
                normalHatList[row].setBonusLeftText.text = string.Empty + upgradePro[normalHatSetInfo[row].hatSetBonusNum].korName + " +" + (normalHatSetInfo[row].hatSetBonusAmount * 100f).ToString("0") + "% 효율";
            }
            else if (SaveAndLoad.languageNum == 2)
            {
                normalHatList[row].setBonusLeftText.text = string.Empty + upgradePro[normalHatSetInfo[row].hatSetBonusNum].romName + " +" + (normalHatSetInfo[row].hatSetBonusAmount * 100f).ToString("0") + "% eficienţă";
            }
            else if (SaveAndLoad.languageNum == 3)
            {
                normalHatList[row].setBonusLeftText.font = arialFont;
                normalHatList[row].setBonusLeftText.text = string.Empty + upgradePro[normalHatSetInfo[row].hatSetBonusNum].chsName + " +" + (normalHatSetInfo[row].hatSetBonusAmount * 100f).ToString("0") + "% 效率";
            }
            else
            {
                normalHatList[row].setBonusLeftText.text = string.Empty + upgradePro[normalHatSetInfo[row].hatSetBonusNum].engName + " +" + (normalHatSetInfo[row].hatSetBonusAmount * 100f).ToString("0") + "% efficiency";
            }
            // Shows how many of the set's three hats are owned, for example "2/3".
            normalHatList[row].setBonusRightText.text = string.Empty + count + "/3";
        }
    }

    /// <summary>
    /// Resets every upgrade's set bonus to zero, then adds the hatSetBonusAmount of each collected
    /// set to the upgrade it targets, so two collected sets aimed at one stat add up. It uses
    /// hatSetCollected as last written by SetHatPossess.
    /// </summary>
    public void IncreaseUpgradeAbilityByHatSetBonus()
    {
        for (int i = 0; i < upgradePro.Length; i++)
        {
            upgradePro[i].currentHatSetBonusAmount = 0;
        }

        for (int i = 0; i < normalHatSetInfo.Length; i++)
        {
            if (normalHatSetInfo[i].hatSetCollected)
            {
                upgradePro[normalHatSetInfo[i].hatSetBonusNum].currentHatSetBonusAmount += normalHatSetInfo[i].hatSetBonusAmount;
            }
        }
    }

    /// <summary>
    /// Recomputes every gameManager stat from the upgrade levels. Slots 0 to 9 are multiplied by 1
    /// plus their hat set bonus, and only max health also uses the worn hat's hpEfficient. Slots 10
    /// to 14 add a fixed base (150, 2, 0.5, 1 and 0.3) and take no set bonus.
    /// </summary>
    public void UpgradeAbilityApply()
    {
        //maxHealth 증가
        if(DataManager.Instance.wearHatNumber >= 0)
        {
            // Example: basicMaxHealth 100, level 3, increaseStatsAmount 10, set bonus 0.1, hat
            // hpEfficient 0.2 gives (100 + 30) × 1.1 × 1.2 = 171.6.
            gameManager.maxHealth = (gameManager.basicMaxHealth + (DataManager.Instance.upgradeLevel[0] * upgradePro[0].increaseStatsAmount)) * (1 + upgradePro[0].currentHatSetBonusAmount) * (1 + normalHatPro[DataManager.Instance.wearHatNumber].hpEfficient);
        }
        else
        {
            // With no hat worn, the hat factor is left out and only the level and the set bonus
            // apply.
            gameManager.maxHealth = (gameManager.basicMaxHealth + (DataManager.Instance.upgradeLevel[0] * upgradePro[0].increaseStatsAmount)) * (1 + upgradePro[0].currentHatSetBonusAmount);
        }

        //체력감소속도
        gameManager.decreaseHpDownSpeed = DataManager.Instance.upgradeLevel[1] * upgradePro[1].increaseStatsAmount * (1f + upgradePro[1].currentHatSetBonusAmount);

        //방어력증가
        gameManager.defensePoint = (gameManager.basicDefensePoint + (DataManager.Instance.upgradeLevel[2] * upgradePro[2].increaseStatsAmount)) * (1 + upgradePro[2].currentHatSetBonusAmount);
        //획득 체력 증가
        gameManager.increaseAdditionalHp  = DataManager.Instance.upgradeLevel[3] * upgradePro[3].increaseStatsAmount * (1 + upgradePro[3].currentHatSetBonusAmount);
        //진화포인트 획득 증가
        gameManager.increaseAdditionalExp  = DataManager.Instance.upgradeLevel[4] * upgradePro[4].increaseStatsAmount * (1 + upgradePro[4].currentHatSetBonusAmount);
        //시작거리 증가
        gameManager.startFurtherDistance = DataManager.Instance.upgradeLevel[5] * upgradePro[5].increaseStatsAmount * (1f + upgradePro[5].currentHatSetBonusAmount);
        //골드획득량 증가
        gameManager.increaseGetGoldAmount  = DataManager.Instance.upgradeLevel[6] * upgradePro[6].increaseStatsAmount * (1 + upgradePro[6].currentHatSetBonusAmount);

        //퍼프 스케일 증가
        gameManager.increasePuffScale  = DataManager.Instance.upgradeLevel[7] * upgradePro[7].increaseStatsAmount * (1 + upgradePro[7].currentHatSetBonusAmount);
        //퍼프타임 증가
        gameManager.increasePuffTime  = DataManager.Instance.upgradeLevel[8] * upgradePro[8].increaseStatsAmount * (1 + upgradePro[8].currentHatSetBonusAmount);
        //퍼프 최대량 증가
        gameManager.maxPuffNumber  = (int)((DataManager.Instance.upgradeLevel[9] * upgradePro[9].increaseStatsAmount + 1) * (1 + upgradePro[9].currentHatSetBonusAmount));


        //소모품 시작거리 증가
        gameManager.consumableStartFurtherDistance  = (DataManager.Instance.upgradeLevel[10] * upgradePro[10].increaseStatsAmount) + 150;
        //소모품 획득량 증가
        gameManager.consumableIncreaseGetGoldAmount  = (DataManager.Instance.upgradeLevel[11] * upgradePro[11].increaseStatsAmount) + 2;
        //소모품 고기 영구 체력증가
        gameManager.consumableEternityIncreaseHp  = (DataManager.Instance.upgradeLevel[12] * upgradePro[12].increaseStatsAmount) + 0.5f;
        //소모품 퍼프 최대량 증가
        gameManager.consumableMaxPuffIncrease  = (int)((DataManager.Instance.upgradeLevel[13] * upgradePro[13].increaseStatsAmount) + 1);
        //소모품 목숨 증가
        gameManager.consumableBonusLifeRecoverAmout  = (DataManager.Instance.upgradeLevel[14] * upgradePro[14].increaseStatsAmount) + 0.3f;
        // Refreshes the health display after maxHealth may have changed.
        gameManager.SetHealthText();
    }

    /// <summary>
    /// Builds each upgrade's description from the stat values now stored in gameManager, so it
    /// shows the result of the latest UpgradeAbilityApply. Fractions are multiplied by 100 and
    /// printed as whole percents, so 0.25 becomes "25%". Defense and the per-meat health allow one
    /// decimal.
    /// </summary>
    public void SetUpgradeExplanationText()
    {
        if (SaveAndLoad.languageNum == 1)
        {
            upgradeList[0].explanationText.text = "최대 체력 " +(gameManager.maxHealth).ToString("0");

            upgradeList[1].explanationText.text = "체력 감소 속도 -" + ((gameManager.decreaseHpDownSpeed) * 100).ToString("0") + "%";

            upgradeList[2].explanationText.text = "방어력 " + (gameManager.defensePoint).ToString("0.#");

            upgradeList[3].explanationText.text = "고기로부터 얻는 체력 +" + ((gameManager.increaseAdditionalHp) * 100).ToString("0") + "%";

            upgradeList[4].explanationText.text = "고기로부터 얻는 진화포인트 +" + ((gameManager.increaseAdditionalExp) * 100).ToString("0") + "%";

            upgradeList[5].explanationText.text = "시작 거리 " + (gameManager.startFurtherDistance).ToString("0");

            upgradeList[6].explanationText.text = "골드 획득량 +" + ((gameManager.increaseGetGoldAmount) * 100).ToString("0") + "%";

            upgradeList[7].explanationText.text = "스킬 몸의 크기 +" + ((gameManager.increasePuffScale) * 100).ToString("0") + "%";

            upgradeList[8].explanationText.text = "스킬 지속시간 +" + ((gameManager.increasePuffTime) * 100).ToString("0") + "%";

            // maxPuffNumber is an int, so it is appended directly without a format string.
            upgradeList[9].explanationText.text = "스킬 최대치 +" + (gameManager.maxPuffNumber);

            upgradeList[10].explanationText.text = "이번 게임에서 " + (gameManager.consumableStartFurtherDistance).ToString("0") + "m 만큼 이동한 상태로 시작한다.";

            upgradeList[11].explanationText.text = "이번 게임에서 골드를 +" + ((gameManager.consumableIncreaseGetGoldAmount) * 100).ToString("0") + "% 추가로 획득한다.";

            upgradeList[12].explanationText.text = "이번 게임에서 고기를 먹을 때마다 " + (gameManager.consumableEternityIncreaseHp).ToString("0.#") + " 의 체력을 영구적으로 획득한다.";

            upgradeList[13].explanationText.text = "이번 게임에서 스킬 최대치 +" + (gameManager.consumableMaxPuffIncrease).ToString("0");

            upgradeList[14].explanationText.text = "이번 게임에서 죽었을 때 " + ((gameManager.consumableBonusLifeRecoverAmout) * 100).ToString("0") + "% 의 체력을 회복하고 부활한다.";
        }
        else if(SaveAndLoad.languageNum == 2)
        {
            upgradeList[0].explanationText.text = "Viaţă maximă " + (gameManager.maxHealth).ToString("0");

            upgradeList[1].explanationText.text = "Pierderi viaţă -" + ((gameManager.decreaseHpDownSpeed) * 100).ToString("0") + "%";

            upgradeList[2].explanationText.text = "Armură " + (gameManager.defensePoint).ToString("0.#");

            upgradeList[3].explanationText.text = "Primeşti +" + ((gameManager.increaseAdditionalHp) * 100).ToString("0") + "% mai multă viaţă din carne";

            upgradeList[4].explanationText.text = "Primeşti +" + ((gameManager.increaseAdditionalExp) * 100).ToString("0") + "% mai multe puncte de evoluţie din carne";

            upgradeList[5].explanationText.text = "Începi " + (gameManager.startFurtherDistance).ToString("0") + " mai departe";

            upgradeList[6].explanationText.text = "Aur colectat +" + ((gameManager.increaseGetGoldAmount) * 100).ToString("0") + "%";

            upgradeList[7].explanationText.text = "Abilitatea măririi corpului +" + ((gameManager.increasePuffScale) * 100).ToString("0") + "%";

            upgradeList[8].explanationText.text = "Durata abilităţii +" + ((gameManager.increasePuffTime) * 100).ToString("0") + "%";

            upgradeList[9].explanationText.text = "Abilitatea maximă +" + (gameManager.maxPuffNumber);

            upgradeList[10].explanationText.text = "În acest joc , începi " + (gameManager.consumableStartFurtherDistance).ToString("0") + "m mai departe.";

            upgradeList[11].explanationText.text = "În acest joc , aurul colectat creşte cu +" + ((gameManager.consumableIncreaseGetGoldAmount) * 100).ToString("0") + "%";

            upgradeList[12].explanationText.text = "În acest joc , consumarea cărnii îţi va oferi " + (gameManager.consumableEternityIncreaseHp).ToString("0.#") + " viaţă permanentă.";

            upgradeList[13].explanationText.text = "În acest joc , abilitatea maximă creşte cu +" + (gameManager.consumableMaxPuffIncrease).ToString("0");

            upgradeList[14].explanationText.text = "În acest joc , te vei reîncarna cu " + ((gameManager.consumableBonusLifeRecoverAmout) * 100).ToString("0") + "% viaţă.";
        }
        else if (SaveAndLoad.languageNum == 3)
        {
            // The count is fixed at 15, the number of upgrade rows used in this method.
            for (int i = 0; i < 15; i++)
            {
                upgradeList[i].explanationText.font = arialFont;
            }
            upgradeList[0].explanationText.text = "最大健康 " + (gameManager.maxHealth).ToString("0");

            upgradeList[1].explanationText.text = "体力损失 -" + ((gameManager.decreaseHpDownSpeed) * 100).ToString("0") + "%";

            upgradeList[2].explanationText.text = "马甲 " + (gameManager.defensePoint).ToString("0.#");

            upgradeList[3].explanationText.text = "从肉中获得 +" + ((gameManager.increaseAdditionalHp) * 100).ToString("0") + "% 更多的体力";

            upgradeList[4].explanationText.text = "增加 +" + ((gameManager.increaseAdditionalExp) * 100).ToString("0") + "% 更多的进化点从肉";

            upgradeList[5].explanationText.text = "开始距离 " + (gameManager.startFurtherDistance).ToString("0");

            upgradeList[6].explanationText.text = "获得金币量 +" + ((gameManager.increaseGetGoldAmount) * 100).ToString("0") + "%";

            upgradeList[7].explanationText.text = "技能身体大小 +" + ((gameManager.increasePuffScale) * 100).ToString("0") + "%";

            upgradeList[8].explanationText.text = "技能持续时间 +" + ((gameManager.increasePuffTime) * 100).ToString("0") + "%";

            upgradeList[9].explanationText.text = "最高技能值 +" + (gameManager.maxPuffNumber);

            upgradeList[10].explanationText.text = "在这游戏中到 " + (gameManager.consumableStartFurtherDistance).ToString("0") + "m 距离开始游戏.";

            upgradeList[11].explanationText.text = "在这场比赛中，黄金收藏了 +" + ((gameManager.consumableIncreaseGetGoldAmount) * 100).ToString("0") + "%";

            upgradeList[12].explanationText.text = "在这场吃肉, " + (gameManager.consumableEternityIncreaseHp).ToString("0.#") + " 的体力变成永久状态";

            upgradeList[13].explanationText.text = "在这个游戏中，最大技能值 +" + (gameManager.consumableMaxPuffIncrease).ToString("0");

            upgradeList[14].explanationText.text = "死亡的话，恢复 " + ((gameManager.consumableBonusLifeRecoverAmout) * 100).ToString("0") + "% 体力后复活";
        }
        else
        {
            upgradeList[0].explanationText.text = "Max health " + (gameManager.maxHealth).ToString("0");

            upgradeList[1].explanationText.text = "Health loss -" + ((gameManager.decreaseHpDownSpeed) * 100).ToString("0") + "%";

            upgradeList[2].explanationText.text = "Armor " + (gameManager.defensePoint).ToString("0.#");

            upgradeList[3].explanationText.text = "Gain +" + ((gameManager.increaseAdditionalHp) * 100).ToString("0") + "% more health from meat";

            upgradeList[4].explanationText.text = "Gain +" + ((gameManager.increaseAdditionalExp) * 100).ToString("0") + "% more evolution point from meat";

            upgradeList[5].explanationText.text = "Start " + (gameManager.startFurtherDistance).ToString("0") + " further";

            upgradeList[6].explanationText.text = "Gold collected +" + ((gameManager.increaseGetGoldAmount) * 100).ToString("0") + "%";

            upgradeList[7].explanationText.text = "Skill body size +" + ((gameManager.increasePuffScale) * 100).ToString("0") + "%";

            upgradeList[8].explanationText.text = "Skill duration +" + ((gameManager.increasePuffTime) * 100).ToString("0") + "%";

            upgradeList[9].explanationText.text = "Skill max +" + (gameManager.maxPuffNumber);

            upgradeList[10].explanationText.text = "In this game, start " + (gameManager.consumableStartFurtherDistance).ToString("0") + "m further.";

            upgradeList[11].explanationText.text = "In this game, gold collected +" + ((gameManager.consumableIncreaseGetGoldAmount) * 100).ToString("0") + "%";

            upgradeList[12].explanationText.text = "In this game, eating meat will give " + (gameManager.consumableEternityIncreaseHp).ToString("0.#") + " permenant health.";

            upgradeList[13].explanationText.text = "In this game, skill max +" + (gameManager.consumableMaxPuffIncrease).ToString("0");

            upgradeList[14].explanationText.text = "In this game, reincarnate with " + ((gameManager.consumableBonusLifeRecoverAmout) * 100).ToString("0") + "% health.";
        }
    }

    /// <summary>
    /// Assigns each slot's sprite from normalHatPro and attaches a click listener that equips that
    /// slot's hat. AddListener adds to any existing listeners, so each extra call gives every
    /// button one more handler.
    /// </summary>
    void InitSetHatInfo()
    {
        for(int i = 0; i < normalHatList.Length; i++)
        {
            for(int j = 0; j < 3; j++)
            {
                // A slot with no Image assigned still gets its button listener below.
                if (normalHatList[i].hatImage[j] != null)
                    normalHatList[i].hatImage[j].sprite = normalHatPro[normalHatSetInfo[i].hatNum[j]].hatSprite;

                // Copying the hat number into a fresh local gives each lambda its own value. The
                // loop variable j is shared across iterations, so capturing it would leave every
                // listener reading its final value.
                int tmpNum = normalHatSetInfo[i].hatNum[j];
                normalHatList[i].equippedButton[j].onClick.AddListener(() =>
                {
                    HatEquippedButtonClicked(tmpNum);
                });
            }
        }
    }

    /// <summary>
    /// Builds the description for set i, slot j: the health bonus as a whole percent, then one line
    /// per card ability. Hat numbers 37 and 74 get a fixed line instead, and their cardAbilityNum
    /// is not read.
    /// </summary>
    string SetHatExplanationString(int i, int j)
    {
        string explanationString;
        if(SaveAndLoad.languageNum == 1)
        {
            explanationString = "체력 보너스+" + (normalHatPro[normalHatSetInfo[i].hatNum[j]].hpEfficient*100).ToString("0") + "%";

            if(normalHatSetInfo[i].hatNum[j] == 37 || normalHatSetInfo[i].hatNum[j] == 74)
            {
                explanationString = explanationString + "\n무작위 3개의 돌연변이";
            }
            else
            {
                for (int k = 0; k < normalHatPro[normalHatSetInfo[i].hatNum[j]].cardAbilityNum.Length; k++)
                {
                    // Each entry of cardAbilityNum adds a new line with that card's name and "+1";
                    // an empty array leaves only the health line.
                    explanationString = explanationString + "\n" + cardManager.cardProperty[normalHatPro[normalHatSetInfo[i].hatNum[j]].cardAbilityNum[k]].korName + " +1";
                }
            }
        }
        else if (SaveAndLoad.languageNum == 2)
        {
            explanationString = "Viaţă bonus+" + (normalHatPro[normalHatSetInfo[i].hatNum[j]].hpEfficient * 100).ToString("0") + "%";

            if (normalHatSetInfo[i].hatNum[j] == 37 || normalHatSetInfo[i].hatNum[j] == 74)
            {
                explanationString = explanationString + "\nTrei evoluări aleatorii";
            }
            else
            {
                for (int k = 0; k < normalHatPro[normalHatSetInfo[i].hatNum[j]].cardAbilityNum.Length; k++)
                {
                    explanationString = explanationString + "\n" + cardManager.cardProperty[normalHatPro[normalHatSetInfo[i].hatNum[j]].cardAbilityNum[k]].romName + " +1";
                }
            }
        }
        else if (SaveAndLoad.languageNum == 3)
        {
            explanationString = "体力福利+" + (normalHatPro[normalHatSetInfo[i].hatNum[j]].hpEfficient * 100).ToString("0") + "%";

            if (normalHatSetInfo[i].hatNum[j] == 37 || normalHatSetInfo[i].hatNum[j] == 74)
            {
                explanationString = explanationString + "\n随机3变异";
            }
            else
            {
                for (int k = 0; k < normalHatPro[normalHatSetInfo[i].hatNum[j]].cardAbilityNum.Length; k++)
                {
                    explanationString = explanationString + "\n" + cardManager.cardProperty[normalHatPro[normalHatSetInfo[i].hatNum[j]].cardAbilityNum[k]].chsName + " +1";
                }
            }
        }
        else
        {
            explanationString = "Health Bonus+" + (normalHatPro[normalHatSetInfo[i].hatNum[j]].hpEfficient * 100).ToString("0") + "%";

            if (normalHatSetInfo[i].hatNum[j] == 37 || normalHatSetInfo[i].hatNum[j] == 74)
            {
                explanationString = explanationString + "\nRandom 3 mutation";
            }
            else
            {
                for (int k = 0; k < normalHatPro[normalHatSetInfo[i].hatNum[j]].cardAbilityNum.Length; k++)
                {
                    explanationString = explanationString + "\n" + cardManager.cardProperty[normalHatPro[normalHatSetInfo[i].hatNum[j]].cardAbilityNum[k]].engName + " +1";
                }
            }
        }

        return explanationString;
    }

    /// <summary>
    /// Equips hatNumber: it restores the previously marked button to the not-worn sprite and label,
    /// saves the new hat, updates the player's hat sprites, marks the new slot as worn, and then
    /// recomputes stats and explanations.
    /// </summary>
    void HatEquippedButtonClicked(int hatNumber)
    {
        if(notPlaySFXFirst)
            SoundManager.Instance.ClickSound();
        notPlaySFXFirst = true;

        // row stays -1 until the first equip, so on the first call no earlier button is reset.
        if (row >= 0)
        {
            normalHatList[row].equippedButton[column].GetComponent<Image>().sprite = wearButtonStateSprite[0];
            if (SaveAndLoad.languageNum == 1)
            {
                normalHatList[row].equippedText[column].text = "착용";
            }
            else if (SaveAndLoad.languageNum == 2)
            {
                normalHatList[row].equippedText[column].text = "poartă";
            }
            else if (SaveAndLoad.languageNum == 3)
            {
                normalHatList[row].equippedText[column].font = arialFont;
                normalHatList[row].equippedText[column].text = "穿";
            }
            else
            {
                normalHatList[row].equippedText[column].text = "Wear";
            }
        }

        // The choice is written to DataManager.Instance; only a non-negative number updates the
        // hat sprites below.
        DataManager.Instance.wearHatNumber = hatNumber;
        if (DataManager.Instance.wearHatNumber >= 0)
        {
            playerHatUIImage.sprite = hatSprite[DataManager.Instance.wearHatNumber];
            playerHatSpriteRenderer.sprite = hatSprite[DataManager.Instance.wearHatNumber];
        }

        // Updates row and column to the new hat's slot, so the next call knows which button to
        // reset.
        CheckCurrentRowColumn(hatNumber);
        normalHatList[row].equippedButton[column].GetComponent<Image>().sprite = wearButtonStateSprite[1];
        if (SaveAndLoad.languageNum == 1)
        {
            normalHatList[row].equippedText[column].text = "착용중";
        }
        else if (SaveAndLoad.languageNum == 2)
        {
            normalHatList[row].equippedText[column].text = "echipat";
        }
        else if (SaveAndLoad.languageNum == 3)
        {
            normalHatList[row].equippedText[column].font = arialFont;
            normalHatList[row].equippedText[column].text = "装备";
        }
        else
        {
            normalHatList[row].equippedText[column].text = "Equipped";
        }

        // The stats are reapplied so max health picks up the new hat's hpEfficient, and the
        // explanations are then rebuilt from the new values.
        UpgradeAbilityApply();
        SetUpgradeExplanationText();
    }
}
