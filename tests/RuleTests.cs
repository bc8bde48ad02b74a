// The rules that play rests on, part by part: branches, limits and error paths of the game's scripts.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each case sets save data or spawns objects, drives the game through Host commands, then checks
/// fields, UI text and logged output; a 300 health pool is the starting point for the damage
/// checks.
/// </summary>
public class TakeDamageRules : GameTest
{
    [Fact]
    public void DamageLessArmourIsTakenButNeverLessThanOne()
    {
        // With this upgrade level a 30 hit costs 15 (300 to 285) and a 5 hit costs only the floor
        // of one (285 to 284); after card 0 a 30 hit costs 12 (284 to 272).
        Data.upgradeLevel[2] = 5;
        SaveAndRelaunch();
        Host.Run("call GameManager TakeDamage 30");
        Assert.Equal(285f, Game.currentHealth);
        Host.Run("call GameManager TakeDamage 5");
        Assert.Equal(284f, Game.currentHealth);
        Host.Run("call CardManager ApplyCardAbility 0");
        Host.Run("call GameManager TakeDamage 30");
        // Compared to three decimal places, since card 0 can leave a fractional result.
        Assert.Equal(272f, Game.currentHealth, 3);
        Assert.Equal("272/300", TextOf("Canvas/HUD/HealthText"));
    }

    [Fact]
    public void NoDamageWhileInvincibleOrShieldedByTheRottenMaggot()
    {
        // Card 17 and the later DisableObject on Player/MotherMaggot are paired: while it is
        // active, a 50 hit leaves health at 300.
        Host.Run("call CardManager ApplyCardAbility 17");
        Host.Run("call GameManager TakeDamage 50");
        Assert.Equal(300f, Game.currentHealth);
        Host.Run("call Player/MotherMaggot DisableObject");
        Host.Run("call CardManager ApplyCardAbility 10");
        Assert.True(Shown("Player/Skills/SkillSet/RottenMaggot"));
        Host.Run("call GameManager TakeDamage 50");
        Assert.Equal(300f, Game.currentHealth);
        // The RottenMaggot object is hidden again within 1.6 seconds, after which a 50 hit costs
        // 40 here.
        Host.Run("wait 1.6");
        Assert.False(Shown("Player/Skills/SkillSet/RottenMaggot"));
        Host.Run("call GameManager TakeDamage 50");
        Assert.Equal(260f, Game.currentHealth);
    }
}

public class EatRules : GameTest
{
    [Fact]
    public void HealthStopsAtMaxAndVoodooMeatRaisesMax()
    {
        // One stored item is used at run start: the count drops to zero and Item2 appears on
        // screen.
        Data.consumableItem[2] = 1;
        SaveAndRelaunch();
        StartRun();
        Host.Run("wait 0.5");
        Assert.Equal(0, Data.consumableItem[2]);
        Assert.True(Shown("Canvas/ConsumableItems/Item2"));
        // After this Feed, max health is 300.5 and current health has been raised to match it; the
        // flagged Feed that follows leaves max health unchanged.
        Feed(1);
        Assert.Equal(300.5f, Game.maxHealth);
        Assert.Equal(Game.maxHealth, Game.currentHealth);
        Feed(1, true);
        Assert.Equal(300.5f, Game.maxHealth);
    }

    [Fact]
    public void ArmouredEnemyLosesArmourReflectsDamageShootsAgainThenIsEaten()
    {
        GameObject armoured = GameObject.Find("Spawner").GetComponent<Spawner>().normalEnemy[9];
        GameObject enemy = UnityEngine.Object.Instantiate(armoured, PlayerTransform.position, Quaternion.identity);
        // The enemy is placed on the player, so contact happens within the first frames: 5 damage
        // taken and its Armor0 child switched off.
        enemy.GetComponent<Enemy>().projectileShootDelay = 1;
        Host.Run("wait 0.02");
        Assert.Equal(295f, Game.currentHealth);
        Assert.False(enemy.transform.Find("Armor0").gameObject.activeSelf);
        // after the knockback its gun fires again
        Host.Run("wait 2");
        Assert.Contains("sound pistol0", Output);
        // Moving it back onto the player again removes it; Unity's overloaded == reports a
        // destroyed object as null, and the kill pays 2 gold and 4 experience.
        enemy.transform.position = PlayerTransform.position;
        Host.Run("wait 0.5");
        Assert.True(enemy == null);
        Assert.Equal(2, Data.currentGold);
        Assert.Equal(4f, Game.currentExp);
    }
}

public class SetExpRules : GameTest
{
    [Fact]
    public void LevelUpCardsWaitWhileMotherMaggotOrPuffLasts()
    {
        Host.Run("hold");
        StartRun();
        Host.Run("wait 1");
        // With MotherMaggot active, Feed(7) earns a level but the card panel stays hidden and
        // tempChoiceCardNumber holds the one pending choice.
        Host.Run("call CardManager ApplyCardAbility 17");
        Feed(7);
        Assert.False(Shown("Canvas/CardPanel"));
        Assert.Equal(1, Game.tempChoiceCardNumber);
        // Once MotherMaggot is gone the pending choice is shown and the counter returns to zero;
        // card 17 is not among the choices offered.
        Host.Run("call Player/MotherMaggot DisableObject");
        Host.Run("wait 0.6");
        Assert.True(Shown("Canvas/CardPanel"));
        Assert.False(Shown("Canvas/CardPanel/Grid/Card17"));
        Assert.Equal(0, Game.tempChoiceCardNumber);
        Host.Run("call CardManager SelectCardAndApplyAbility 20");
        Host.Run("wait 1.6");
        // The same deferral holds while the puff lasts: the choice from Feed(14) waits until after
        // the 5.5 second wait.
        Host.Run("click Canvas/HUD/PuffButton");
        Feed(14);
        Assert.False(Shown("Canvas/CardPanel"));
        Assert.Equal(1, Game.tempChoiceCardNumber);
        Host.Run("wait 5.5");
        Assert.True(Shown("Canvas/CardPanel"));
        Assert.Equal(0, Game.tempChoiceCardNumber);
    }
}

public class ShopRules : GameTest
{
    /// <summary>
    /// Path prefixes shared by the clicks and text reads below.
    /// </summary>
    const string Upgrades = "Canvas/ShopPanel/UpgradeBG/ScrollRect/Gridlayout/";
    const string Set0 = "Canvas/ShopPanel/EquipmentBG/ScrollRect/Gridlayout/Set0/";

    [Fact]
    public void PurchaseNeedsEnoughGoldAndStopsAtMaxLevel()
    {
        // 350 gold buys two levels of upgrade 9 for 300 in total, leaving 50; at level 2 the price
        // text reads MAX and the puff limit is 3.
        Data.currentGold = 350;
        SaveAndRelaunch();
        Host.Run("click " + Upgrades + "Content9/PricePanel");
        Host.Run("click " + Upgrades + "Content9/PricePanel");
        Assert.Equal(2, Data.upgradeLevel[9]);
        Assert.Equal(50, Data.currentGold);
        Assert.Equal(3, Game.maxPuffNumber);
        Assert.Equal("MAX", TextOf(Upgrades + "Content9/PricePanel/PriceText"));
        // Neither the third click on the maxed upgrade nor the click on upgrade 0 with only 50
        // gold changes anything; each logs one error sound line.
        Host.Run("click " + Upgrades + "Content9/PricePanel");
        Host.Run("click " + Upgrades + "Content0/PricePanel");
        Assert.Equal(2, Data.upgradeLevel[9]);
        Assert.Equal(0, Data.upgradeLevel[0]);
        Assert.Equal(50, Data.currentGold);
        // Multiline anchors make each match a whole output line, so the count is exact.
        Assert.Equal(2, Regex.Matches(Output, "^sound error 1$", RegexOptions.Multiline).Count);
    }

    [Fact]
    public void HatSetBonusNeedsTheWholeSet()
    {
        // Two of three hats only update the counter text; max health stays 300.
        Data.getNormalHat[0] = Data.getNormalHat[1] = true;
        SaveAndRelaunch();
        Host.Run("click Canvas/ShopPanel/EquipmentTab");
        Assert.Equal("2/3", TextOf(Set0 + "SetBonusRight"));
        Assert.Equal(300f, Game.maxHealth);
        Data.getNormalHat[2] = true;
        SaveAndRelaunch();
        Host.Run("click Canvas/ShopPanel/EquipmentTab");
        Assert.Equal("3/3", TextOf(Set0 + "SetBonusRight"));
        Assert.Equal("Max Health +10% efficiency", TextOf(Set0 + "SetBonusLeft"));
        // With all three hats the bonus applies: 300 x 1.1 = 330, and the HUD shows the new
        // maximum.
        Assert.Equal(330f, Game.maxHealth, 3);
        Assert.Equal("330/330", TextOf("Canvas/HUD/HealthText"));
    }
}

public class BoxcardRules : GameTest
{
    [Fact]
    public void OwnedHatTurnsToGoldAndGoldGrowsWithTheGateLevel()
    {
        Data.getNormalHat[0] = true;
        Data.gateLevel = 3;
        SaveAndRelaunch();
        StartRun();
        Host.Run("wait 1");
        Die();
        double gold = Data.currentGold;
        FlipAllBoxcards();
        // Card 0 hides its name, so it shows gold instead of the owned hat. Card 1 is left out of
        // the gold list, so won holds cards 0, 2 and 3 in that order.
        Assert.False(Shown("Canvas/BoxcardPanel/Card0/Name"));
        double[] won = Enumerable.Range(0, 4).Where(i => i != 1)
            .Select(i => double.Parse(TextOf("Canvas/BoxcardPanel/Card" + i + "/Gold/Text"))).ToArray();
        // reward = 25 to 50 gold x the card's factor x (gate level 3's factor 6 + 1)
        Assert.InRange(won[0], 25 * 1.1 * 7 - 1, 50 * 1.1 * 7 + 1);
        // Cards 2 and 3 share the wider band: 25 x 1.3 x 7 - 1 = 226.5 up to 50 x 2.7 x 7 + 1 =
        // 946; card 0's band is 191.5 to 386.
        Assert.InRange(won[1], 25 * 1.3 * 7 - 1, 50 * 2.7 * 7 + 1);
        Assert.InRange(won[2], 25 * 1.3 * 7 - 1, 50 * 2.7 * 7 + 1);
        // The displayed rewards add up to the gold actually credited, within 1.5 to allow for
        // rounding of the shown text.
        Assert.InRange(Data.currentGold - gold - won.Sum(), -1.5, 1.5);
        Assert.Equal(1, Data.consumableItem[1]);
    }
}

public class SaveAndLoadRules : GameTest
{
    [Fact]
    public void EmptyOrMalformedSaveStringSetsErrorOccur()
    {
        Host.Start();
        // errorOccur is set right after start and cleared within 0.1 seconds.
        Assert.True(SaveAndLoad.errorOccur);
        Host.Run("wait 0.1");
        Assert.False(SaveAndLoad.errorOccur);
        Host.Run("call SaveAndLoad LoadFromString 12%abc%");
        Assert.True(SaveAndLoad.errorOccur);
        // Cleared by hand so the next assertion can only pass if the truncated string sets it
        // again.
        SaveAndLoad.errorOccur = false;
        string cut = SaveAndLoad.Instance.GetSaveString();
        Host.Run("call SaveAndLoad LoadFromString " + cut.Substring(0, cut.Length / 2));
        Assert.True(SaveAndLoad.errorOccur);
        // Exactly two load error lines are expected in the output.
        Assert.Equal(2, Regex.Matches(Output, "^load error111$", RegexOptions.Multiline).Count);
    }

    [Fact]
    public void LoadReadsFlagsInAnyCaseAndFallsBackToTheSaveString()
    {
        Data.currentGold = 42;
        Data.adbreakerON = true;
        Host.Run("call SaveAndLoad SaveData");
        // Keys 4 and 5 take "true" in any letter case; key 10 set to "yes" leaves adbreakerON
        // false.
        PlayerPrefs.SetString("4", "TRUE");
        PlayerPrefs.SetString("5", "tRuE");
        PlayerPrefs.SetString("10", "yes");
        Host.Run("call SaveAndLoad LoadData");
        Assert.True(Data.bgmOff && Data.sfxOff);
        Assert.False(Data.adbreakerON);
        Data.currentGold = 0;
        // A malformed value under key 0 makes LoadData take gold 42 and adbreakerON true from the
        // string written by SaveData above.
        PlayerPrefs.SetString("0", "4x2");
        Host.Run("call SaveAndLoad LoadData");
        Assert.Equal(42, Data.currentGold);
        Assert.True(Data.adbreakerON);
    }

    [Fact]
    public void TimeStaysStoppedUntilEveryStopIsRestored()
    {
        Data.tutorial[0] = true;
        SaveAndRelaunch();
        StartRun();
        Host.Run("wait 1");
        Feed(7);
        Host.Run("wait 0.5");
        Host.Run("click Canvas/HUD/SettingButton");
        // The open card panel and the settings panel each count one stop, so the counter is 2.
        Assert.Equal(2, SaveAndLoad.Instance.timeScaleZeroNumber);
        // Resuming settings lifts only one stop; time stays at zero until the card choice also
        // finishes, 1.6 seconds after the click.
        Host.Run("click Canvas/SettingPanel/ResumeButton");
        Assert.Equal(0f, Time.timeScale);
        Transform card = GameObject.Find("Canvas/CardPanel/Grid").transform.Cast<Transform>().First(t => t.gameObject.activeSelf);
        Host.Run("click " + EngineHost.PathOf(card));
        Assert.Equal(0f, Time.timeScale);
        Host.Run("wait 1.6");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, SaveAndLoad.Instance.timeScaleZeroNumber);
    }
}

public class ResultRules : GameTest
{
    [Fact]
    public void ResultCountsEveryGatePassedAndNamesTheLastGate()
    {
        Data.tutorial[0] = true;
        // With this upgrade, seven seconds of running pass two gates; the result shows the next
        // goal as 1200m, the unlock text and confetti.
        Data.upgradeLevel[5] = 6;
        SaveAndRelaunch();
        Host.Run("hold");
        StartRun();
        Host.Run("wait 7");
        Die();
        Assert.Equal(2, Data.gateLevel);
        Assert.Equal("1200m", TextOf("Canvas/ResultPanel/NextLevelText"));
        Assert.True(Game.result_equippedmentUnlockText.enabled);
        Assert.True(Shown("Canvas/ResultPanel/Confetti"));
        Data.gateLevel = 5;
        SaveAndRelaunch();
        // Set after the relaunch, so it changes only the live data for this second run.
        Data.upgradeLevel[5] = 0;
        StartRun();
        Host.Run("wait 1");
        Die();
        Assert.Equal(5, Data.gateLevel);
        // At gate level 5 the run adds no gate, and the result shows the final text with both the
        // unlock and best-record texts off.
        Assert.Equal("Unlock All Stuff!", TextOf("Canvas/ResultPanel/NextLevelText"));
        Assert.False(Game.result_equippedmentUnlockText.enabled || Game.result_bestRecordText.enabled);
    }
}

public class AdsRules : GameTest
{
    [Fact]
    public void AdBreakerOpensAFoundBoxAtOnceAndDoublesTheRoundsGold()
    {
        Data.tutorial[0] = true;
        Data.adbreakerON = true;
        SaveAndRelaunch();
        StartRun();
        Host.Run("wait 1");
        Feed(2, true);
        TakeBoxWithMotherMaggot();
        Die();
        // With adbreakerON set, the credited gold equals this round's sum, the result text shows
        // it rounded to whole numbers, and the x2 button is hidden.
        double round = PlayerTransform.GetComponent<Player>().sumOfGoldThisRound;
        Assert.True(round >= 4);
        Assert.Equal(round, Data.currentGold);
        Assert.Equal(round.ToString("0"), Game.result_GoldText.text);
        Assert.False(Game.x2goldButton.activeSelf);
        // giving up a run that is over shows no second result and credits no more gold
        Host.Run("key escape");
        Host.Run("wait 0.02");
        Host.Run("click Canvas/SettingPanel/GiveUpButton");
        Assert.Equal(round, Data.currentGold);
        Assert.Equal(round.ToString("0"), Game.result_GoldText.text);
        Host.Run("click Canvas/FoundBoxPanel/YesButton");
        Assert.True(Shown("Canvas/ShowBoxPanel"));
        Assert.False(Shown("Canvas/FoundBoxPanel") || Shown("Canvas/AdsErrorPanel"));
    }
}

public class ServiceRules : GameTest
{
    [Fact]
    public void RankIsNotPostedForAFarDistanceWithLittlePlayTime()
    {
        Data.farthestDistance = 4000;
        Data.sumOfPlayTime = 500;
        Host.Run("click Canvas/RankButton");
        // 4000 with 500 seconds of play is posted; 6000 with the same time is not, and is posted
        // once play time reaches 10800 seconds.
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: best 4000", Output);
        Data.farthestDistance = 6000;
        Host.Run("click Canvas/RankButton");
        Assert.DoesNotContain("best 6000", Output);
        Data.sumOfPlayTime = 3 * 60 * 60;
        Host.Run("click Canvas/RankButton");
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: best 6000", Output);
    }

    [Fact]
    public void SupplyTimerLosesTheTimeAwayButNotBelowZero()
    {
        foreach (float left in new[] { 1000f, 100f })
        {
            Data.supplyAdsLeftTime = left;
            // Stores a moment five minutes back in DateTime.ToBinary form, so relaunching deducts
            // 300 to 310 seconds: 1000 becomes 690 to 700, while 100 is held at exactly 0.
            PlayerPrefs.SetString("sysString", DateTime.Now.AddMinutes(-5).ToBinary().ToString());
            SaveAndRelaunch();
            Assert.InRange(Data.supplyAdsLeftTime, Math.Max(left - 310, 0), Math.Max(left - 300, 0));
        }
        Host.Run("wait 10");
        Data.supplyAdsLeftTime = 1;
        // The first pause and resume leaves the timer at 1; only the second one lowers it.
        Host.Run("pause");
        Host.Run("resume");
        Assert.Equal(1f, Data.supplyAdsLeftTime);
        Host.Run("pause");
        Host.Run("resume");
        Assert.True(Data.supplyAdsLeftTime < 1);
    }
}
