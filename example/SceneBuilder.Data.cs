// The inspector data of scene 0: cards, upgrades, supply rows, hats and hat sets, box rewards and the
// GameManager's values. Plain values that let the whole game run; one name may serve all four languages.
using UnityEngine;

public static partial class SceneBuilder
{
    /// <summary>
    /// Entries 0 to 20 are read by card number in SetData, so the array must keep at least 21
    /// names; each name fills all four language fields of its card.
    /// </summary>
    static readonly string[] CardNames =
    {
        "Carapace", "Slow Metabolism", "Thick Blood", "Fast Evolution", "Gold Digger", "Unicorn", "Hedgehog",
        "Tongue", "Syringe", "Scarab", "Rotten Maggot", "Third Eye", "Magnet", "Overseer", "Infestor",
        "Teratoma", "Spine", "Mother Maggot", "Rain of Flesh", "Extra Life", "Puff Recharge"
    };

    /// <summary>
    /// The order follows the stat array in SetData, and both are read at indices 0 to 14, so a new
    /// upgrade needs both extended and the loop count raised.
    /// </summary>
    static readonly string[] UpgradeNames =
    {
        "Max Health", "Health Loss", "Armor", "Meat Health", "Evolution Points", "Start Distance", "Gold",
        "Skill Size", "Skill Duration", "Skill Max", "Start Boost Item", "Gold Item", "Voodoo Item",
        "Puff Item", "Revive Item"
    };

    /// <summary>
    /// One array object is shared by all four language name fields below, so changing an element
    /// changes it in every language.
    /// </summary>
    static readonly string[] ItemNames = { "Start Boost", "Gold Bag", "Voodoo Meat", "Extra Puff", "Bonus Life" };

    static readonly string[] SupplyNames = { "Ad Breaker", "Gold Pack S", "Gold Pack M", "Gold Pack L", "Item Pack", "Starter Pack" };

    static void SetData()
    {
        gm.boxcardManager = boxes;
        gm.shopManager = shop;
        gm.multipleDefencePoint = 1;
        gm.multipleDecreaseHpDownSpeed = 1;
        gm.nextGateDistance = new float[] { 200, 600, 1200, 2000, 3000, 1000000 };

        // Cards 0-16 have three levels; 17-20 can be taken again and again.
        cards.cardProperty = new CardManager.CardProperty[21];
        for (int i = 0; i < 21; i++)
        {
            CardManager.CardProperty p = new CardManager.CardProperty();
            p.korName = p.engName = p.romName = p.chsName = CardNames[i];
            p.korExplanation = p.engExplanation = p.romExplanation = p.chsExplanation = CardNames[i] + " mutation";
            p.maxCardLevel = i < 17 ? 3 : 99;
            // The nested conditional picks by index: cards 0 and 1 get 0.8, 2 and 3 get 0.2, card
            // 4 gets 0.5, and every card from 5 on gets -1.
            p.increaseAmount = i < 2 ? 0.8f : i < 4 ? 0.2f : i == 4 ? 0.5f : -1;
            cards.cardProperty[i] = p;
        }

        // stat per level: health, loss rate, armour, meat health, points, start metres, gold, puff size,
        // puff time, puff max; the consumable items' upgrades after.
        float[] stat = { 30, 0.03f, 1, 0.05f, 0.05f, 100, 0.05f, 0.05f, 0.05f, 1, 30, 0.2f, 0.1f, 1, 0.05f };
        shop.upgradePro = new ShopManager.UpgradeProperty[15];
        for (int i = 0; i < 15; i++)
        {
            ShopManager.UpgradeProperty u = new ShopManager.UpgradeProperty();
            u.korName = u.engName = u.romName = u.chsName = UpgradeNames[i];
            u.increaseStatsAmount = stat[i];
            u.basicPrice = 100;
            u.increasePrice = 100;
            u.increasePriceRatio = 1;
            // Upgrades 9 (Skill Max) and 13 (Puff Item) stop at level 2; every other one has 10
            // levels.
            u.maxLevel = i == 9 || i == 13 ? 2 : 10;
            shop.upgradePro[i] = u;
        }

        shop.iapPro = new ShopManager.IapProperty[6];
        for (int i = 0; i < 6; i++)
        {
            ShopManager.IapProperty p = new ShopManager.IapProperty();
            p.korName = p.engName = p.romName = p.chsName = SupplyNames[i];
            p.korExplanation = p.engExplanation = p.romExplanation = p.chsExplanation = SupplyNames[i] + " for the lab";
            // The parentheses add before concatenating: i = 0 gives '$1.99' and i = 5 gives
            // '$6.99'; without them i = 0 would give '$01.99'.
            p.korPrice = p.engPrice = p.romPrice = p.chsPrice = "$" + (i + 1) + ".99";
            shop.iapPro[i] = p;
        }

        // Hats 0-37 are plain, 38-74 gold (37 and 74 give three random cards); set s holds hats 3s..3s+2.
        shop.hatSprite = new Sprite[75];
        shop.normalHatPro = new ShopManager.HatProperty[75];
        for (int i = 0; i < 75; i++)
        {
            ShopManager.HatProperty h = new ShopManager.HatProperty();
            h.korName = h.engName = h.romName = h.chsName = (i < 38 ? "Hat " : "Gold Hat ") + i;
            // The hat and the shop's sprite array get the same sprite from one Named call, so they
            // stay in step by index.
            h.hatSprite = shop.hatSprite[i] = Named("hat" + i);
            // Taking card numbers modulo 17 keeps hats on cards 0 to 16: plain hat 20 gives {3},
            // gold hat 40 gives {6, 11}.
            h.cardAbilityNum = i < 38 ? new[] { i % 17 } : new[] { i % 17, (i + 5) % 17 };
            h.hpEfficient = i < 38 ? 0.05f : 0.1f;
            shop.normalHatPro[i] = h;
        }
        shop.normalHatSetInfo = new ShopManager.HatSetInfo[25];
        for (int i = 0; i < 25; i++)
        {
            ShopManager.HatSetInfo s = new ShopManager.HatSetInfo();
            // The 25 sets of three cover hats 0 to 74 once each; set 12 holds 36, 37 and 38,
            // mixing plain and gold hats.
            s.hatNum = new[] { 3 * i, 3 * i + 1, 3 * i + 2 };
            // Bonus numbers cycle 0 to 9, so set 13 gets bonus 3, as set 3 does.
            s.hatSetBonusNum = i % 10;
            s.hatSetBonusAmount = 0.1f;
            shop.normalHatSetInfo[i] = s;
        }

        boxes.rotationSpeed = 360;
        boxes.cardBG = new[] { Named("veiled"), Named("gold"), Named("item"), Named("hat") };
        boxes.goldSprite = Sprites(3);
        boxes.consumableItemSprite = new Sprite[5];
        for (int i = 0; i < 5; i++)
        {
            boxes.consumableItemSprite[i] = Named("item" + i);
        }
        boxes.consumableItemKorName = ItemNames;
        boxes.consumableItemEngName = ItemNames;
        boxes.consumableItemRomName = ItemNames;
        boxes.consumableItemChsName = ItemNames;
        boxes.hatValueBoundary = new[] { 5, 10, 15, 20, 25, 30, 34, 37 };
        boxes.goldHatValueBoundary = new[] { 42, 47, 52, 57, 62, 67, 71, 75 };
    }
}
