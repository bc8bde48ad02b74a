// One short test for each thing a player does in the game, started from the host as a player would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    const string Shop = "Canvas/ShopPanel/";
    /// <summary>
    /// Paths given to Shown, TextOf and the host's click command are built from these prefixes, so
    /// a renamed panel breaks every test that uses them.
    /// </summary>
    const string Upgrade0 = Shop + "UpgradeBG/ScrollRect/Gridlayout/Content0/";

    /// <summary>
    /// Runs right after the constructor's launch with no save, so each value is a fresh-start
    /// default; the extra second on top of the launch's 0.1 s is what lets sumOfPlayTime reach 1.
    /// </summary>
    [Fact]
    public void LaunchShowsTheTitleFullHealthAndMainMusic()
    {
        Host.Run("wait 1");
        Assert.True(Shown("Canvas/TitlePanel"));
        Assert.Equal("300/300", TextOf("Canvas/HUD/HealthText"));
        Assert.Equal("0", TextOf("Canvas/HUD/GoldText"));
        Assert.Equal("0m", TextOf("Canvas/HUD/DistanceText"));
        Assert.Equal("SELECT MUTATION!", GameObject.Find("CardManager").GetComponent<CardManager>().cardPanelTitleText.text);
        Assert.Equal("mainBGM", SoundManager.Instance.BGMSource.clip.name);
        Assert.Equal(0.65f, SoundManager.Instance.BGMSource.volume);
        Assert.True(GPGSManager.Instance.isLogin);
        Assert.True(Data.sumOfPlayTime >= 1);
    }

    [Fact]
    public void TitlePanelFadesOut()
    {
        // The title text switches off at once on the call, while the panel itself is only gone
        // after the 0.6 s wait.
        Host.Run("call GameManager CloseTitlePanel");
        Assert.False(Game.gameTitleText.enabled);
        Host.Run("wait 0.6");
        Assert.False(Shown("Canvas/TitlePanel"));
    }

    [Fact]
    public void RunStartsWithTheWornHatsHedgehog()
    {
        // Hat 6 must be owned and worn before the save, because the relaunch reads it from there;
        // a max health of 315 against the 300 of a fresh start shows the hat in effect.
        Data.getNormalHat[6] = true;
        Data.wearHatNumber = 6;
        SaveAndRelaunch();
        Host.Run("call GameManager CloseTitlePanel");
        StartRun();
        Host.Run("wait 3");
        Assert.True(GameManager.gameStart);
        Assert.False(Shown("Canvas/ShopPanel"));
        Assert.Equal("ingameBGM", SoundManager.Instance.BGMSource.clip.name);
        Assert.True(Game.distance > 20);
        Assert.Equal(Game.distance.ToString("0") + "m", TextOf("Canvas/HUD/DistanceText"));
        // Health must lie between 1 and 314, below the 315 maximum, so after three seconds the run
        // has neither ended nor left health untouched.
        Assert.InRange(Game.currentHealth, 1, 314);
        Assert.Equal(315f, Game.maxHealth, 3);
        Assert.True(Shown("Player/Skills/SkillSet/Hedgehog"));
        Assert.Contains("sound playerShoot 1", Output);
    }

    [Fact]
    public void HoldRisesToTheTopAndReleaseFallsToTheFloor()
    {
        StartRun();
        // Holding for 1.5 s must reach y = 3; 0.3 s after release the player is between the floor
        // and that top, and 1.5 s more brings it down to -2.4.
        Host.Run("hold");
        Host.Run("wait 1.5");
        Assert.Equal(3f, PlayerTransform.position.y, 3);
        Host.Run("release");
        Host.Run("wait 0.3");
        Assert.InRange(PlayerTransform.position.y, 0, 2.9f);
        Host.Run("wait 1.5");
        Assert.Equal(-2.4f, PlayerTransform.position.y, 3);
    }

    [Fact]
    public void SpawningFollowsTheDistance()
    {
        // With upgradeLevel[5] set to 3 before the relaunch, 360 frames of 0.02 s (7.2 s) must
        // cover at least 300 m.
        Data.upgradeLevel[5] = 3;
        SaveAndRelaunch();
        StartRun();
        HashSet<string> seen = new HashSet<string>();
        for (int i = 0; i < 360; i++)
        {
            Host.Run("wait 0.02");
            // Names drop "(Clone)", so pooled and instantiated copies count under their prefab's
            // name; any root seen active in any frame counts.
            seen.UnionWith(EngineHost.Roots().Where(go => go.activeSelf).Select(go => go.name.Replace("(Clone)", "")));
        }
        Assert.True(Game.distance >= 300);
        GameObject runaway = GameObject.Find("Spawner").GetComponent<Spawner>().normalEnemy[0];
        // Two copies of the first normal enemy, made at the same point, must differ in moveSpeed
        // after one frame, so each copy gets its own speed.
        Enemy first = UnityEngine.Object.Instantiate(runaway, Vector3.zero, Quaternion.identity).GetComponent<Enemy>();
        Enemy second = UnityEngine.Object.Instantiate(runaway, Vector3.zero, Quaternion.identity).GetComponent<Enemy>();
        Host.Run("wait 0.02");
        Assert.NotEqual(first.moveSpeed, second.moveSpeed);
        foreach (string kind in new[] { "NormalEnemy", "FatEnemy", "DogEnemy", "Wire", "Spikeball", "Rocket", "AirSupport", "Tank", "LevelFlag", "Coin" })
        {
            Assert.Contains(kind, seen);
        }
    }

    [Fact]
    public void MeatAndCoinsGiveHealthPointsAndGold()
    {
        StartRun();
        Host.Run("wait 1.5");
        float health = Game.currentHealth;
        // One meat must raise health and give exactly 1.5 exp; one coin must give exactly one
        // gold, also shown in the HUD.
        Feed(1);
        Assert.True(Game.currentHealth > health);
        Assert.Equal(1.5f, Game.currentExp);
        Feed(1, true);
        Assert.Equal(1, Data.currentGold);
        Assert.Equal("1", TextOf("Canvas/HUD/GoldText"));
        Assert.Contains("sound eatMeat 1", Output);
        Assert.Contains("sound pickGold 0.4", Output);
    }

    [Fact]
    public void ShotOnThePlayerLowersHealthAndShakesTheCamera()
    {
        StartRun();
        Host.Run("wait 1.5");
        GameObject shot = ObjectPooler.current.GetPooledProjectile0();
        // The shot's damage is set to 30, yet health must drop by only 20 to 22, so the hit is
        // reduced before it lands; one frame must spend the shot and move the camera off x = 0.
        shot.GetComponent<Projectile>().damage = 30;
        shot.transform.position = PlayerTransform.position;
        float health = Game.currentHealth;
        shot.SetActive(true);
        Host.Run("wait 0.02");
        Assert.InRange(health - Game.currentHealth, 20f, 22f);
        Assert.False(shot.activeSelf);
        Assert.NotEqual(0f, Camera.main.transform.position.x);
        Assert.Contains("sound enemyAttacked0 1", Output);
    }

    [Fact]
    public void LevelUpPausesForCardsAndCardSixStartsHedgehogShots()
    {
        StartRun();
        Host.Run("wait 1");
        // Seven meats after one second must bring a level-up: the card panel opens with time
        // stopped and three of its cards active.
        Feed(7);
        Assert.True(Shown("Canvas/CardPanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(3, GameObject.Find("Canvas/CardPanel/Grid").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        Host.Run("wait 0.5");
        // The half-second wait before choosing passes while timeScale is 0; the 1.6 s after
        // choosing lets the panel close and time run again.
        Host.Run("call CardManager SelectCardAndApplyAbility 6");
        Host.Run("wait 1.6");
        Assert.False(Shown("Canvas/CardPanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("Player/Skills/SkillSet/Hedgehog"));
        Assert.Contains(EngineHost.Roots(), go => go.name == "HedgehogProjectile(Clone)");
    }

    [Fact]
    public void PuffBoostsMakesInvincibleAndRecharges()
    {
        StartRun();
        Host.Run("wait 1");
        // Card 20 gives one puff, shown as "1"; the click spends it, so the counter reads "0"
        // while the puff lasts.
        Host.Run("call CardManager ApplyCardAbility 20");
        Assert.Equal("1", TextOf("Canvas/HUD/PuffButton/PuffNumberText"));
        Host.Run("click Canvas/HUD/PuffButton");
        Host.Run("wait 1");
        Assert.True(Game.puffState && Game.invincibleState);
        Assert.True(Shown("Player/Puff"));
        Assert.Equal(Game.boosterSpeed, GameManager.playerMoveSpeed);
        Assert.Equal("0", TextOf("Canvas/HUD/PuffButton/PuffNumberText"));
        // Five seconds later both states end, speed is back to moveSpeed, and the puff gauge has
        // refilled to between 0.2 and 0.4.
        Host.Run("wait 5");
        Assert.False(Game.puffState || Game.invincibleState || Shown("Player/Puff"));
        Assert.Equal(Game.moveSpeed, GameManager.playerMoveSpeed);
        Assert.InRange(Game.puffGuageImage.fillAmount, 0.2f, 0.4f);
    }

    [Fact]
    public void BonusLifeRevivesThenDeathShowsTheResult()
    {
        // tutorial[0] makes a death go to the result instead of the tutorial box (compare the
        // tutorial test); consumableItem[4] holds the one extra life.
        Data.tutorial[0] = true;
        Data.consumableItem[4] = 1;
        SaveAndRelaunch();
        StartRun();
        Host.Run("wait 2");
        // The first death spends that life and revives with 90 health while invincible; the
        // second, a second later, ends the game.
        Die();
        Assert.False(Game.gameOver);
        Assert.True(Game.invincibleState && Shown("Player/Body"));
        Assert.Equal(90f, Game.currentHealth, 3);
        Assert.Equal(0, Game.reviveNumber);
        Assert.Equal(0, Data.consumableItem[4]);
        Host.Run("wait 1");
        Die();
        Assert.True(Game.gameOver);
        Assert.True(Shown("Canvas/ResultPanel"));
        Assert.True(Shown("Player/Dead"));
        // The result shows the run's distance, a best record equal to farthestDistance, and 200 m
        // as the next level.
        Assert.Equal(Game.distance.ToString("0") + "m", TextOf("Canvas/ResultPanel/DistanceText"));
        Assert.True(Game.result_bestRecordText.enabled);
        Assert.Equal(Game.distance, Data.farthestDistance);
        Assert.Equal("200m", TextOf("Canvas/ResultPanel/NextLevelText"));
    }

    [Fact]
    public void TutorialBoxcardsGrantHatItemAndGold()
    {
        StartRun();
        Host.Run("wait 1");
        // Without tutorial[0], the first death shows the box panel instead of the result.
        Die();
        Assert.True(Shown("Canvas/ShowBoxPanel"));
        Assert.False(Shown("Canvas/ResultPanel"));
        double gold = Data.currentGold;
        ClickAllBoxcards();
        // the panel stays until the last card is flipped and its reward taken
        Host.Run("click Canvas/BoxcardPanel/CloseButton");
        Assert.True(Shown("Canvas/BoxcardPanel"));
        Host.Run("wait 1");
        Assert.True(Data.getNormalHat[0]);
        Assert.Equal(1, Data.consumableItem[1]);
        // Card 0 is hat 0 and card 1 the Gold Bag; cards 2 and 3 show gold amounts whose sum must
        // match the gold gained to within one either way.
        Assert.Equal("Hat 0", TextOf("Canvas/BoxcardPanel/Card0/Name/Text"));
        Assert.Equal("Gold Bag", TextOf("Canvas/BoxcardPanel/Card1/Name/Text"));
        double won = double.Parse(TextOf("Canvas/BoxcardPanel/Card2/Gold/Text")) + double.Parse(TextOf("Canvas/BoxcardPanel/Card3/Gold/Text"));
        Assert.InRange(Data.currentGold - gold - won, -1, 1);
        Assert.True(Shown("Canvas/Tutorial4"));
        Assert.True(Shown("Canvas/Tutorial5"));
        Assert.True(Data.tutorial[1]);
        // Only this second close, after the cards have turned, hides the panel and shows the
        // result.
        Host.Run("click Canvas/BoxcardPanel/CloseButton");
        Assert.False(Shown("Canvas/BoxcardPanel"));
        Assert.True(Shown("Canvas/ResultPanel"));
    }

    [Fact]
    public void RestartCountsThePlaySavesAndReloads()
    {
        StartRun();
        Die();
        FlipAllBoxcards();
        Host.Run("click Canvas/BoxcardPanel/CloseButton");
        // The first restart counts play 1, keeps tutorial[0] and returns to the game without the
        // title, with no ad attempted yet.
        Host.Run("click Canvas/ResultPanel/RestartButton");
        Host.Run("wait 0.1");
        Assert.True(Data.tutorial[0]);
        Assert.Equal(1, Data.playNumber);
        Assert.Equal("0m", TextOf("Canvas/HUD/DistanceText"));
        Assert.False(Shown("Canvas/TitlePanel"));
        Assert.DoesNotContain("No full-screen ad available", Output);
        StartRun();
        Die();
        // The second death goes straight to the result as the tutorial is done; its restart prints
        // the no-ad message, and after 3 s time runs and main music plays.
        Host.Run("click Canvas/ResultPanel/RestartButton");
        Host.Run("wait 3");
        Assert.Equal(2, Data.playNumber);
        Assert.Contains("No full-screen ad available", Output);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("mainBGM", SoundManager.Instance.BGMSource.clip.name);
        // The relaunch shows that the play count and the tutorial flag were both saved.
        Launch("en-US");
        Assert.Equal(2, Data.playNumber);
        Assert.True(Data.tutorial[0]);
    }

    [Fact]
    public void SettingsPauseTurnMusicOffAndGiveUp()
    {
        Data.tutorial[0] = true;
        SaveAndRelaunch();
        StartRun();
        Host.Run("wait 1");
        // Escape during a run opens the settings panel and stops time.
        Host.Run("key escape");
        Host.Run("wait 0.02");
        Assert.True(Shown("Canvas/SettingPanel/GiveUpButton"));
        Assert.Equal(0f, Time.timeScale);
        Host.Run("click Canvas/SettingPanel/BgmButton");
        Assert.True(Data.bgmOff);
        Assert.Equal(0f, SoundManager.Instance.BGMSource.volume);
        Host.Run("click Canvas/SettingPanel/SfxButton");
        // Pressed twice, the SFX button must leave the SFX volume at 1.
        Host.Run("click Canvas/SettingPanel/SfxButton");
        Assert.Equal(1f, SoundManager.Instance.SFXSource.volume);
        Host.Run("click Canvas/SettingPanel/ResumeButton");
        Assert.False(Shown("Canvas/SettingPanel"));
        Assert.Equal(1f, Time.timeScale);
        // The HUD button reopens the same panel, and giving up from it ends the game with the
        // result.
        Host.Run("click Canvas/HUD/SettingButton");
        Host.Run("click Canvas/SettingPanel/GiveUpButton");
        Assert.True(Game.gameOver);
        Assert.True(Shown("Canvas/ResultPanel"));
        Host.Run("click Canvas/ResultPanel/RestartButton");
        // After the restart and a relaunch, bgmOff and the muted music survive, so the setting was
        // saved.
        Launch("en-US");
        Host.Run("wait 0.5");
        Assert.True(Data.bgmOff);
        Assert.Equal(0f, SoundManager.Instance.BGMSource.volume);
    }

    [Fact]
    public void EscapeOnTheTitleAsksToQuitAndYesSavesAndQuits()
    {
        Data.tutorial[0] = true;
        SaveAndRelaunch();
        // With the tutorial done, escape on the title opens the quit panel, and No closes it
        // again.
        Host.Run("key escape");
        Host.Run("wait 0.02");
        Assert.True(Shown("Canvas/QuitPanel"));
        Host.Run("click Canvas/QuitPanel/NoButton");
        Assert.False(Shown("Canvas/QuitPanel"));
        Host.Run("key escape");
        Host.Run("wait 0.02");
        // Gold changed just before Yes must come back on the next launch, so Yes saves before it
        // asks the host to quit.
        Data.currentGold = 55;
        Host.Run("click Canvas/QuitPanel/YesButton");
        Assert.True(Host.QuitRequested);
        Launch("en-US");
        Assert.Equal(55, Data.currentGold);
    }

    [Fact]
    public void ShopTabsUpgradesAndHats()
    {
        Data.currentGold = 150;
        Data.getNormalHat[0] = true;
        SaveAndRelaunch();
        // Buying the first upgrade at 150 gold leaves 50, so it costs 100; the next price reads
        // 200 and max health 330.
        Host.Run("click " + Upgrade0 + "PricePanel");
        Assert.Equal(50, Data.currentGold);
        Assert.Equal(1, Data.upgradeLevel[0]);
        Assert.Equal("50", TextOf("Canvas/HUD/GoldText"));
        Assert.Equal("200", TextOf(Upgrade0 + "PricePanel/PriceText"));
        Assert.Equal("Max health 330", TextOf(Upgrade0 + "Explanation"));
        Assert.Contains("sound buy 1", Output);
        Host.Run("click " + Shop + "EquipmentTab");
        Assert.Equal("EQUIPMENT", TextOf(Shop + "ShopTitle"));
        Assert.False(Shown(Shop + "UpgradeBG"));
        Host.Run("click " + Shop + "EquipmentBG/ScrollRect/Gridlayout/Set0/Hat0/WearButton");
        Assert.Equal(0, Data.wearHatNumber);
        Assert.Equal("Equipped", TextOf(Shop + "EquipmentBG/ScrollRect/Gridlayout/Set0/Hat0/WearButton/Text"));
        // 346.5 equals 330 × 1.05, as 315 equals 300 × 1.05 in the worn-hat test.
        Assert.Equal(346.5f, Game.maxHealth, 3);
    }

    [Fact]
    public void SaveThenLoadRestoresEveryValue()
    {
        Data.currentGold = 1234.5;
        Data.farthestDistance = 321.25f;
        Data.gateLevel = 2;
        Data.bgmOff = Data.sfxOff = Data.reviewPanelOpen = Data.facebookReward = Data.adbreakerON = true;
        Data.supplyAdsLeftTime = 50;
        Data.sumOfPlayTime = 777;
        Data.playNumber = 9;
        Data.wearHatNumber = 3;
        // Odd hats become owned; upgradeLevel[i % 15] is written five times over with the same
        // value, i % 15 % 3, so entries 0..14 hold 0, 1, 2 in turn.
        for (int i = 0; i < 75; i++)
        {
            Data.getNormalHat[i] = i % 2 == 1;
            Data.upgradeLevel[i % 15] = i % 15 % 3;
        }
        Data.consumableItem = new[] { 1, 2, 3, 4, 5 };
        Data.inhouseInstalled = new[] { true, false, true, false };
        Data.tutorial = new[] { true, true };
        string saved = Snapshot();
        SaveAndRelaunch();
        // The snapshot leaves out sumOfPlayTime, which may only grow by up to 2 across the
        // relaunch.
        Assert.Equal(saved, Snapshot());
        Assert.InRange(Data.sumOfPlayTime, 777, 779);
        // Gold set to 99 after the save must come back on launch once 10 s have passed and the
        // host has paused.
        Data.currentGold = 99;
        Host.Run("wait 10");
        Host.Run("pause");
        Launch("en-US");
        Assert.Equal(99, Data.currentGold);
    }

    // Every DataManager field but the play time, which goes on counting.
    static string Snapshot()
    {
        // Arrays are joined element by element, since an array's own ToString gives only its type
        // name and would hide changed values.
        return string.Join(";", typeof(DataManager).GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Where(f => f.Name != "sumOfPlayTime")
            .Select(f => f.Name + "=" + (f.GetValue(Data) is Array a ? string.Join(",", a.Cast<object>()) : f.GetValue(Data))));
    }

    [Fact]
    public void CloudSaveRestoresOnAFreshStart()
    {
        Data.sumOfPlayTime = 1300;
        Data.currentGold = 777;
        // With play time at 1300, 27 s of waiting must print a cloud save.
        Host.Run("wait 27");
        Assert.Contains("Cloud save LabEscapeSave", Output);
        Data.currentGold = 0;
        Data.sumOfPlayTime = 0;
        // Gold and play time are zeroed and saved locally, yet the relaunch brings back 777 gold
        // and more than 1300 s, so the start takes the cloud copy over the local save.
        SaveAndRelaunch();
        Assert.Equal(777, Data.currentGold);
        Assert.True(Data.sumOfPlayTime > 1300);
        // 2.5 s later the game asks to quit, and the next launch still has the 777.
        Host.Run("wait 2.5");
        Assert.True(Host.QuitRequested);
        Launch("en-US");
        Assert.Equal(777, Data.currentGold);
    }

    [Fact]
    public void ReviewPanelAfterEightPlaysAndUnlockPanelAfterANewGate()
    {
        Data.tutorial = new[] { true, true };
        Data.playNumber = 8;
        Data.sumOfPlayTime = 600;
        Data.upgradeLevel[5] = 2;
        SaveAndRelaunch();
        // With eight plays and 600 s, the first hold on the title shows the review panel; Yes
        // opens the store page and sets reviewPanelOpen.
        Host.Run("hold");
        Assert.True(Shown("Canvas/ReviewPanel"));
        Assert.Equal("Rate us!", TextOf("Canvas/ReviewPanel/ExplanationText"));
        Host.Run("click Canvas/ReviewPanel/YesButton");
        Assert.False(Shown("Canvas/ReviewPanel"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.LabEscape", Output);
        Assert.True(Data.reviewPanelOpen);
        StartRun();
        // A five-second run with upgradeLevel[5] at 2 must raise gateLevel to 1 and note the
        // unlock on the result.
        Host.Run("wait 5");
        Die();
        Assert.Equal(1, Data.gateLevel);
        Assert.True(Game.result_equippedmentUnlockText.enabled);
        // The restart then shows the unlock panel and not the review panel, though the play count
        // is still past eight.
        Host.Run("click Canvas/ResultPanel/RestartButton");
        Host.Run("wait 0.1");
        Assert.True(Shown("Canvas/UnlockPanel"));
        Assert.Equal("New Item unlocked!", TextOf("Canvas/UnlockPanel/UnlockText"));
        Assert.False(Shown("Canvas/ReviewPanel"));
        Host.Run("click Canvas/UnlockPanel/CloseButton");
        Assert.False(Shown("Canvas/UnlockPanel"));
    }

    [Fact]
    public void WithoutAnAdAFoundBoxShowsTheAdsErrorAndNoDoubleGold()
    {
        Data.tutorial[0] = true;
        SaveAndRelaunch();
        StartRun();
        Host.Run("wait 1");
        // The taken box makes getBoxNumber 1, so the death shows the found-box panel.
        TakeBoxWithMotherMaggot();
        Assert.Equal(1, Game.getBoxNumber);
        Die();
        Assert.True(Shown("Canvas/FoundBoxPanel"));
        // With no ad available, Yes shows the ads error, whose text starts with the 20-per-day
        // notice.
        Host.Run("click Canvas/FoundBoxPanel/YesButton");
        Assert.True(Shown("Canvas/AdsErrorPanel"));
        Assert.StartsWith("Ads are available 20 times per day.", TextOf("Canvas/AdsErrorPanel/Text"));
        Host.Run("click Canvas/AdsErrorPanel/CloseButton");
        Assert.False(Shown("Canvas/AdsErrorPanel"));
        Host.Run("click Canvas/FoundBoxPanel/NoButton");
        Assert.True(Shown("Canvas/ResultPanel"));
        double gold = Data.currentGold;
        // On the result, the double-gold button must change no gold and show no error panel.
        Host.Run("click Canvas/ResultPanel/X2GoldButton");
        Assert.Equal(gold, Data.currentGold);
        Assert.False(Shown("Canvas/AdsErrorPanel"));
    }

    [Fact]
    public void TextsFollowTheSystemLanguage()
    {
        Data.upgradeLevel[9] = 2;
        SaveAndRelaunch();
        // Each row is a system language, then the shop title, the card panel title and upgrade 9's
        // price text, which at level 2 reads as the maximum word.
        string[,] cases =
        {
            { "ko-KR", "업그레이드", "돌연변이 선택!", "최대값" }, { "ro-RO", "ÎMBUNĂTĂŢIRI", "ALEGE EVOLUARE!", "MAXIM" },
            { "zh-CN", "升级", "选择变异！", "最大值" }, { "en-US", "UPGRADE", "SELECT MUTATION!", "MAX" }
        };
        for (int i = 0; i < cases.GetLength(0); i++)
        {
            // A launch per row shows that the texts are chosen at start from CurrentUICulture; the
            // last row puts the language back to en-US.
            Launch(cases[i, 0]);
            Assert.Equal(cases[i, 1], TextOf(Shop + "ShopTitle"));
            Assert.Equal(cases[i, 2], GameObject.Find("CardManager").GetComponent<CardManager>().cardPanelTitleText.text);
            Assert.Equal(cases[i, 3], TextOf(Shop + "UpgradeBG/ScrollRect/Gridlayout/Content9/PricePanel/PriceText"));
        }
    }
}
