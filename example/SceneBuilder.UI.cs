// The Canvas of scene 0: HUD, title, start, settings, quit, result, box, card, shop and tutorial
// panels, with every text, image and button the managers set or a player taps.
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilder
{
    static void BuildCanvas()
    {
        // Host.Screen finds this root by the name "Canvas" and prints its active children as the
        // panels on show. The order the panels are made below is the order that line lists them
        // in, and it is also their sibling order under the Canvas.
        Transform c = Make("Canvas").transform;
        // g is only a shorter name for gm, and every field set through g lands on that same
        // object.
        GameManager g = gm;

        Transform hud = Make("HUD", c).transform;
        g.healthBar = Img(hud, "HealthBar");
        g.healthText = Txt(hud, "HealthText");
        g.expBar = Img(hud, "ExpBar");
        g.goldText = Txt(hud, "GoldText");
        g.distanceText = Txt(hud, "DistanceText");
        // The puff gauge is the Image on PuffButton itself, and its count text is a child that
        // starts as "0".
        g.puffGuageImage = Btn(hud, "PuffButton", g.ClickPuffButton).GetComponent<Image>();
        g.puffNumberText = Txt(g.puffGuageImage.transform, "PuffNumberText", "0");
        Btn(hud, "SettingButton", g.ClickSettingButton);
        // The rank button hangs off the Canvas, not the HUD, so it shows as its own panel entry.
        g.rankButton = Btn(c, "RankButton", g.PostRank).gameObject;

        g.consumableItemTextSet = Make("ConsumableItemTextSet", c);
        Transform items = Make("ConsumableItems", c).transform;
        // These are five parallel arrays. Slot i of each refers to the same item, text Item i
        // under ConsumableItemTextSet and image Item i under ConsumableItems.
        g.consumableItemText = new Text[5];
        g.consumableItemImage = new GameObject[5];
        g.consumableItemActivate = new bool[5];
        for (int i = 0; i < 5; i++)
        {
            g.consumableItemText[i] = Txt(g.consumableItemTextSet.transform, "Item" + i);
            g.consumableItemImage[i] = Img(items, "Item" + i, false).gameObject;
            g.consumableItemImage[i].AddComponent<Animator>();
        }

        // The start animation's events call GameStartAnimationActivate and ActivateStartTrigger.
        GameObject start = Make("StartAnimation", Make("Jail", c).transform);
        // Host's call command can invoke the animation-event methods on StartAnimation, since its
        // Animator sits there.
        g.gameStartAnim = start.AddComponent<Animator>();
        Btn(start.transform, "StartButton", g.ClickGameStartButton);

        // The shop is built before the title and settings panels, so it comes earlier among the
        // Canvas children.
        BuildShop(c);

        g.gameTitlePanel = Panel(c, "TitlePanel");
        g.gameTitleText = Txt(g.gameTitlePanel.transform, "TitleText", "LAB ESCAPE");
        Btn(g.gameTitlePanel.transform, "TapButton", g.CloseTitlePanel);

        g.settingPanel = Panel(c, "SettingPanel");
        Transform t = g.settingPanel.transform;
        // The same method serves both buttons: true for BGM and false for SFX.
        g.bgmImage = Btn(t, "BgmButton", () => g.ChangeSoundState(true)).GetComponent<Image>();
        g.sfxImage = Btn(t, "SfxButton", () => g.ChangeSoundState(false)).GetComponent<Image>();
        // Index 0 is the sprite named "off" and index 1 the one named "on".
        g.musicOnOFFSprite = new[] { Named("off"), Named("on") };
        Btn(t, "ResumeButton", g.ClickResumeButton);
        g.giveUpButtonGB = Btn(t, "GiveUpButton", g.ClickGiveUpButton).gameObject;

        g.quitPanel = Panel(c, "QuitPanel");
        Btn(g.quitPanel.transform, "YesButton", g.YesQuitGame);
        Btn(g.quitPanel.transform, "NoButton", g.CloseQuitPanel);

        g.resultPanel = Panel(c, "ResultPanel");
        t = g.resultPanel.transform;
        g.result_currentDistance = Txt(t, "DistanceText");
        g.result_bestRecordText = Txt(t, "BestRecordText", "New record!");
        // Both texts start disabled, and Host.Screen prints only enabled texts, so neither shows
        // until something enables it.
        g.result_bestRecordText.enabled = false;
        g.result_nextLevelDistance = Txt(t, "NextLevelText");
        g.result_equippedmentUnlockText = Txt(t, "UnlockText", "New items unlocked!");
        g.result_equippedmentUnlockText.enabled = false;
        g.result_GoldText = Txt(t, "GoldText");
        g.x2goldButton = Btn(t, "X2GoldButton", g.X2GoldButtonClick).gameObject;
        g.x2goldLine = Make("X2GoldLine", t);
        // Confetti is made with the same false argument as other hidden holders, and gets only a
        // ParticleSystem.
        g.confettiParticle = Make("Confetti", t, 0, 0, null, false);
        g.confettiParticle.AddComponent<ParticleSystem>();
        Btn(t, "RestartButton", g.RestartGame);

        g.foundBoxPanel = Panel(c, "FoundBoxPanel");
        Btn(g.foundBoxPanel.transform, "YesButton", g.YesSeeAdsAndOpenBox);
        Btn(g.foundBoxPanel.transform, "NoButton", g.NoOpenBoxAndShowResultPanel);

        // The box-card and mutation-card panels come after the found-box panel and before review,
        // in Canvas order.
        BuildBoxcards(c);
        BuildCards(c);

        g.reviewPanel = Panel(c, "ReviewPanel");
        t = g.reviewPanel.transform;
        g.reviewExplanationText = Txt(t, "ExplanationText");
        // Each answer text is a child of its own button, so its path runs through YesButton or
        // NoButton.
        g.yesReviewText = Txt(Btn(t, "YesButton", g.YesReview).transform, "Text");
        g.noReviewText = Txt(Btn(t, "NoButton", g.NoReview).transform, "Text");
        g.unlockPanel = Panel(c, "UnlockPanel");
        g.unlockText = Txt(g.unlockPanel.transform, "UnlockText");
        Btn(g.unlockPanel.transform, "CloseButton", g.CloseUnlockPanel);
        g.adsErrorPanel = Panel(c, "AdsErrorPanel");
        g.adsErrorText = Txt(g.adsErrorPanel.transform, "Text");
        Btn(g.adsErrorPanel.transform, "CloseButton", g.CloseAdsErrorPanel);

        // The two tutorial panels carry fixed English texts that are set here and nowhere else in
        // these files.
        tutorial.tutorial4Panel = Panel(c, "Tutorial4");
        Txt(tutorial.tutorial4Panel.transform, "Text", "A new hat! Wear it in the shop.");
        tutorial.tutorial5Panel = Panel(c, "Tutorial5");
        Txt(tutorial.tutorial5Panel.transform, "Text", "Items are used at the start of a run.");
    }

    static Sprite Named(string name)
    {
        // The sprite has nothing but a name. That lets the sprite arrays above be told apart by
        // "on", "off", "wear" or "worn".
        Sprite s = new Sprite();
        s.name = name;
        return s;
    }

    // Four veiled cards; each card is its button, background, item image, name and gold text.
    static void BuildBoxcards(Transform c)
    {
        // This wires the BoxcardManager to the game, shop and tutorial managers before building
        // its two panels.
        BoxcardManager b = boxes;
        b.gameManager = gm;
        b.shopManager = shop;
        b.tutorialManager = tutorial;
        b.showBoxPanel = Panel(c, "ShowBoxPanel");
        Btn(b.showBoxPanel.transform, "OpenButton", b.ShuffleCard);
        b.boxcardPanel = Panel(c, "BoxcardPanel");
        b.boxcardList = new BoxcardManager.BoxcardList[4];
        for (int i = 0; i < 4; i++)
        {
            // The copy is needed because the lambda would otherwise capture the shared loop
            // variable, and every card would call ClickVeiledBoxcard(4).
            int n = i;
            Button button = Btn(b.boxcardPanel.transform, "Card" + i, () => b.ClickVeiledBoxcard(n));
            BoxcardManager.BoxcardList card = new BoxcardManager.BoxcardList();
            card.boxCard = button.gameObject;
            card.cardButton = button;
            // The card's background image is the Button's own Image, and the item image is a
            // separate child.
            card.cardBGImage = button.GetComponent<Image>();
            card.cardItemImage = Img(button.transform, "Item", false);
            // The name and gold holders are made with the false argument. Their texts sit one
            // level below them, at Card i/Name/Text and Card i/Gold/Text.
            card.nameTextGB = Make("Name", button.transform, 0, 0, null, false);
            card.nameText = Txt(card.nameTextGB.transform, "Text");
            card.goldTextGB = Make("Gold", button.transform, 0, 0, null, false);
            card.goldText = Txt(card.goldTextGB.transform, "Text");
            b.boxcardList[i] = card;
        }
        Btn(b.boxcardPanel.transform, "CloseButton", b.CloseBoxcardPanel);
    }

    // The mutation card panel: 21 cards in a grid (card i calls SelectCardAndApplyAbility(i)).
    static void BuildCards(Transform c)
    {
        CardManager m = cards;
        m.arialFont = arial;
        m.cardPanel = Panel(c, "CardPanel");
        m.cardPanelTitleText = Txt(m.cardPanel.transform, "Title");
        GameObject grid = Make("Grid", m.cardPanel.transform);
        m.gridlayoutGroup = grid.AddComponent<GridLayoutGroup>();
        // Card i's CardInfo number and the index its button passes to SelectCardAndApplyAbility
        // are both i, so the two always agree.
        m.cardList = new CardManager.CardList[21];
        for (int i = 0; i < 21; i++)
        {
            int n = i;
            Button button = Btn(grid.transform, "Card" + i, () => m.SelectCardAndApplyAbility(n), false);
            button.gameObject.AddComponent<CardInfo>().cardNumber = i;
            CardManager.CardList card = new CardManager.CardList();
            card.cardGameObject = button.gameObject;
            card.cardTitleText = Txt(button.transform, "Title");
            card.cardExplanationText = Txt(button.transform, "Explanation");
            m.cardList[i] = card;
        }
        // Three Destroyed objects sit under the card panel, made like other hidden holders.
        m.cardDestroyedGameObject = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            m.cardDestroyedGameObject[i] = Make("Destroyed" + i, m.cardPanel.transform, 0, 0, null, false);
        }
    }

    // The shop (its EasyTween closes it when a run starts): upgrades, hat sets and supply rows.
    static void BuildShop(Transform c)
    {
        ShopManager s = shop;
        GameObject panel = Make("ShopPanel", c);
        // The shop's EasyTween is stored on gm, the object the run-start path uses to close the
        // shop.
        gm.shopTween = panel.AddComponent<EasyTween>();
        s.gameManager = gm;
        s.cardManager = cards;
        s.arialFont = arial;
        s.shopTitleText = Txt(panel.transform, "ShopTitle");
        s.playerHatUIImage = Img(panel.transform, "PlayerHatImage");
        s.hatSetActiveColor = Color.white;
        s.hatSetDisabledColor = Color.black;
        s.wearButtonStateSprite = new[] { Named("wear"), Named("worn") };
        // Tab i is named by swapping BG for Tab, so UpgradeBG gets UpgradeTab. It calls
        // ClickShopTap(i) and pairs with shopPanel[i]. The rows go into that tab's
        // Canvas/ShopPanel/UpgradeBG/ScrollRect/Gridlayout path.
        string[] tabs = { "UpgradeBG", "EquipmentBG", "SupplyBG" };
        s.shopPanel = new GameObject[3];
        Transform[] grids = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            int n = i;
            Btn(panel.transform, tabs[i].Replace("BG", "Tab"), () => s.ClickShopTap(n));
            s.shopPanel[i] = Make(tabs[i], panel.transform);
            grids[i] = Make("Gridlayout", Make("ScrollRect", s.shopPanel[i].transform).transform).transform;
        }

        // There are fifteen upgrade rows. Each row's PricePanel is its buy button, and it calls
        // PurchaseUpgrade with the row's index.
        s.upgradeList = new ShopManager.UpgradeList[15];
        for (int i = 0; i < 15; i++)
        {
            int n = i;
            Transform row = Make("Content" + i, grids[0]).transform;
            ShopManager.UpgradeList u = new ShopManager.UpgradeList();
            u.titleText = Txt(row, "Title");
            u.explanationText = Txt(row, "Explanation");
            Transform price = Btn(row, "PricePanel", () => s.PurchaseUpgrade(n)).transform;
            u.currentPriceText = Txt(price, "PriceText");
            Img(price, "GoldImage");
            u.unlockImage = Make("Unlock", row, 0, 0, null, false);
            s.upgradeList[i] = u;
        }

        // The hat arrays on each HatSetList are filled by index without being created here. They
        // must already exist with at least three slots, or the j loop throws.
        s.normalHatList = new ShopManager.HatSetList[25];
        for (int i = 0; i < 25; i++)
        {
            Transform row = Make("Set" + i, grids[1]).transform;
            ShopManager.HatSetList h = new ShopManager.HatSetList();
            h.setBonusLeftText = Txt(row, "SetBonusLeft");
            h.setBonusRightText = Txt(row, "SetBonusRight");
            for (int j = 0; j < 3; j++)
            {
                h.hatImage[j] = Img(row, "Hat" + j);
                Transform hat = h.hatImage[j].transform;
                h.titleText[j] = Txt(hat, "Title");
                h.explanationText[j] = Txt(hat, "Explanation");
                // The wear button gets a null action here.
                h.equippedButton[j] = Btn(hat, "WearButton", null);
                h.equippedText[j] = Txt(h.equippedButton[j].transform, "Text");
                h.unlockImage[j] = Make("Unlock", hat, 0, 0, null, false);
            }
            s.normalHatList[i] = h;
        }

        // Six supply rows get titles, explanations and price texts, but no button.
        s.iapList = new ShopManager.IapList[6];
        for (int i = 0; i < 6; i++)
        {
            Transform row = Make("Content" + i, grids[2]).transform;
            ShopManager.IapList r = new ShopManager.IapList();
            r.titleText = Txt(row, "Title");
            r.explanationText = Txt(row, "Explanation");
            r.currentPriceText = Txt(row, "PriceText");
            s.iapList[i] = r;
        }
    }
}
