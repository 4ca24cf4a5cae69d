/*
 * Plays the gameplay screen by sending GameManager commands as Click lines, then checks dialogs,
 * time scale, audio mute, the ad and analytics lines that Engine records, and progress saved in
 * PlayerPrefs and SaveGame. Most tests call Play, which loads the scene and closes the objective,
 * so the level runs with time at 1. Static state such as GameConstants.LEVELNO and isGameOver is
 * set directly between clicks to reach cases like the last mission. Several dialogs appear only
 * after a delay, so Wait advances game time before they are checked. Each test starts from the
 * empty data folder and the reset statics that GameTest provides.
 */
using BayatGames.SaveGameFree;
using CoverShooter;
using DRAVOLIN.Managers;
using HeistGame;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    /// <summary>
    /// A property rather than a field, so each check reads GameManager.instance as it stands at
    /// that moment, including after a second Load in the same test.
    /// </summary>
    static GameManager GM => GameManager.instance;
    /// <summary>
    /// The player's failed-heist count, as recorded by the stats manager.
    /// </summary>
    static int Fails => PlayerStatsManager.instance.playerStats.heistFails;

    /// <summary>The gameplay screen with the objective closed.</summary>
    static void Play()
    {
        Load("gameplay");
        Click("GameManager.StartGame");
    }

    [Fact]
    public void Job02_LevelStartAndObjective()
    {
        Load("gameplay");
        Assert.True(GM.ObjectiveDLG.activeSelf);
        Assert.False(GM.PauseDLG.activeSelf || GM.LevelFailDLG.activeSelf || GM.RevivePanel.activeSelf || GM.PlayerControls.activeSelf);
        // On load the objective dialog is up and time is frozen at 0; only StartGame sets the time
        // scale back to 1.
        Assert.Equal(0, Time.timeScale);

        Click("GameManager.SetObjectiveString Rob the bank");
        Assert.Equal("Rob the bank", GM.ObjectiveText.text);
        Click("GameManager.StartGame");
        Assert.Equal(1, Time.timeScale);
        Assert.True(GM.PlayerControls.activeSelf && GM.MiniMap.activeSelf);
        Assert.False(GM.ObjectiveDLG.activeSelf);
    }

    [Fact]
    public void OnceTheDemoPrefIsSetTheObjectiveIsTypedWhileTimeIsFrozen()
    {
        // With the demo pref present, the objective is typed one letter every two frames even
        // though timeScale is 0: "R" at once, "Ro" after two frames, "Rob" after four, with one
        // sound per letter, so 3 plays in all.
        PlayerPrefs.SetInt(GameConstants.DemoPref, 1);
        Load("gameplay");
        Click("GameManager.SetObjectiveString Rob");
        Assert.Equal("R", GM.ObjectiveText.text);
        Engine.Frames(2);
        Assert.Equal("Ro", GM.ObjectiveText.text);
        Engine.Frames(2);
        Assert.Equal("Rob", GM.ObjectiveText.text);
        Assert.Equal(3, GM.ObjectiveText.GetComponent<AudioSource>().playCount);

        Click("GameManager.HideObjective");
        Assert.Equal(1, Time.timeScale);
        Assert.False(GM.ObjectiveDLG.activeSelf);
    }

    [Fact]
    public void Job03_PauseAndResume()
    {
        Play();
        Click("GameManager.Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(GM.PauseDLG.activeSelf);
        // Pause mutes the manager's own AudioSource but leaves the button click source audible, so
        // clicks in the pause dialog can still be heard.
        Assert.True(GM.GetComponent<AudioSource>().mute);
        Assert.False(GM.ButtonClickAudioSource.mute);
        Assert.True(Reported("GameAnalytics: Compaign Clicked:Chapater_0:Level_1:Paused"));

        Click("GameManager.Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(GM.PauseDLG.activeSelf || GM.GetComponent<AudioSource>().mute);
        Assert.True(Reported("GameAnalytics: Compaign Clicked:Chapater_0:Level_1:Resumed"));
    }

    [Fact]
    public void TheAnalyticsChapterFollowsTheLevelNumber()
    {
        Play();
        // The pairs pin the chapter boundaries: level 4 is still chapter 0, level 5 starts chapter
        // 1, and levels 10 and 15 both report chapter 2.
        foreach (var (level, chapter) in new[] { (4, 0), (5, 1), (10, 2), (15, 2) })
        {
            GameConstants.LEVELNO = level;
            Click("GameManager.Pause");
            Assert.True(Reported("GameAnalytics: Compaign Clicked:Chapater_" + chapter + ":Level_" + level + ":Paused"));
        }
        // Level 16 falls outside the checked chapters, and Pause then adds no report line at all,
        // so the count stays the same.
        GameConstants.LEVELNO = 16;
        int reports = Engine.Reports.Count;
        Click("GameManager.Pause");
        Assert.Equal(reports, Engine.Reports.Count);
    }

    [Fact]
    public void Job04_LevelFail()
    {
        Play();
        bool failed = false;
        GM.onFail.AddListener(() => failed = true);
        // Setting revived first means the revive offer is already used, so the fail leads to the
        // fail dialog rather than the revive panel.
        Click("GameManager.revived true");
        // The fail hides the controls at once, but the fail dialog, the onFail listener, the ads
        // and the analytics line appear only once two seconds have passed.
        Click("GameManager.LevelFailReciever 1");
        Assert.False(GM.PlayerControls.activeSelf);
        Assert.False(GM.LevelFailDLG.activeSelf);

        Wait(2);
        Assert.True(GM.LevelFailDLG.activeSelf && failed);
        Assert.Equal(0, Time.timeScale);
        Assert.True(GM.GetComponent<AudioSource>().mute);
        Assert.True(Reported("Ads: interstitial " + MediationSettings.interOnGpEndAdUnitId) && Reported("Ads: banner shown"));
        Assert.True(Reported("GameAnalytics: Compaign Clicked:Chapater_0:Level_1:Failed:Kills_0_off_10"));
        Assert.Equal(1, Fails);
    }

    [Fact]
    public void FailAndCompleteDoNothingOnceTheGameIsOver()
    {
        Play();
        // After the first LevelFailed the game is over, so the second fail and the completion
        // change nothing: one fail is counted, no completion, and no complete dialog.
        Click("GameManager.revived true");
        Click("GameManager.LevelFailed");
        Click("GameManager.LevelFailed");
        Click("GameManager.LevelCompleted");
        Wait(3);
        Assert.Equal(1, Fails);
        Assert.Equal(0, PlayerStatsManager.instance.playerStats.heistCompletes);
        Assert.False(GM.LevelCompleteDLG.activeSelf);
    }

    [Fact]
    public void Job05_Revive()
    {
        Play();
        // Changing player1's health to 40 is enough to raise the revive offer, which hides the
        // indicator canvas and freezes time; the rewarded video then restores health to 100 and
        // time to 1.
        Click("player1.Health 40");
        Assert.True(GM.RevivePanel.activeSelf);
        Assert.False(GM.indicatorCanvas.activeSelf);
        Assert.Equal(0, Time.timeScale);

        Click("GameManager.ShowRewaredVideo");
        Assert.False(GM.RevivePanel.activeSelf);
        Assert.True(GM.indicatorCanvas.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(100, GM.player1.GetComponent<CharacterHealth>().Health);
    }

    [Fact]
    public void TheReviveIsOfferedOnceALevel()
    {
        Play();
        // DontRevive after a change to player2's health shows the fail dialog at once, with no
        // wait.
        Click("player2.Health 50");
        Click("GameManager.DontRevive");
        Assert.True(GM.LevelFailDLG.activeSelf);

        // This second load runs without NewRun. The revive offer returns for the new level, but
        // after one revive a later health change raises no panel, and the next fail reaches the
        // fail dialog after the wait.
        Load("gameplay");
        Click("GameManager.StartGame");
        Click("GameManager.LevelFailed");
        Assert.True(GM.RevivePanel.activeSelf);
        Click("GameManager.ShowRewaredVideo");
        Click("player1.Health 10");
        Assert.False(GM.RevivePanel.activeSelf);
        Click("GameManager.LevelFailed");
        Wait(2);
        Assert.True(GM.LevelFailDLG.activeSelf);
    }

    [Fact]
    public void Job06_LevelComplete()
    {
        Play();
        bool completed = false;
        GM.onComplete.AddListener(() => completed = true);
        Click("GameManager.LevelCompleted");
        // Completing level 1 unlocks level 2 immediately, before the complete dialog's two-second
        // delay.
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.LevelNoPref));
        Assert.False(GM.LevelCompleteDLG.activeSelf || GM.PlayerControls.activeSelf);

        Wait(2);
        Assert.True(GM.LevelCompleteDLG.activeSelf && completed);
        Assert.True(GM.NextButton.activeSelf);
        Assert.True(Reported("Ads: banner shown") && Reported("Ads: interstitial " + MediationSettings.interOnGpEndAdUnitId));
        // Starting from an empty data folder, one completion leaves 1050 XP, one completed heist
        // and a levelCount of 1.
        Assert.Equal(1050, SaveGame.Load<int>("XP"));
        Assert.Equal(1, PlayerStatsManager.instance.playerStats.heistCompletes);
        Assert.Equal(1, PlayerPrefs.GetInt("levelCount"));
    }

    [Fact]
    public void ALevelUnlocksTheNextOnlyWhenItIsTheHighest()
    {
        // The highest unlocked level is already 3 while level 1 is replayed, so completing it
        // leaves the pref at 3 rather than lowering it to 2.
        PlayerPrefs.SetInt(GameConstants.LevelNoPref, 3);
        Play();
        Click("GameManager.LevelCompleted");
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.LevelNoPref));
    }

    [Fact]
    public void TheLastMissionOffersHomeAndSavesTheFinish()
    {
        Play();
        // On the last mission the Next button stays hidden and Home is shown instead. The finish
        // is saved as finalCompleted, and the level pref is never written.
        GameConstants.LEVELNO = GameConstants.MAX_MISSIONS;
        Click("GameManager.LevelCompleted");
        Assert.False(GM.NextButton.activeSelf);
        Assert.True(GM.HomeButton.activeSelf);
        Assert.Equal(GameConstants.MAX_MISSIONS, PlayerPrefs.GetInt("finalCompleted"));
        Assert.False(PlayerPrefs.HasKey(GameConstants.LevelNoPref));
    }

    [Fact]
    public void TheRatingPromptComesEveryThirdCompletionUnlessAnswered()
    {
        // A saved levelCount of 2 makes this completion the third, so the prompt opens between two
        // and four seconds later, the counter goes back to 0, and the rate button stays disabled
        // until stars are chosen.
        PlayerPrefs.SetInt("levelCount", 2);
        Play();
        Click("GameManager.LevelCompleted");
        Wait(2);
        Assert.False(GM.RateUSDLG.activeSelf);
        Wait(2);
        Assert.True(GM.RateUSDLG.activeSelf);
        Assert.False(GM.RateButton.interactable);
        Assert.Equal(0, PlayerPrefs.GetInt("levelCount"));

        PlayerPrefs.SetInt("levelCount", 2);
        // A rateus value of -1 marks the prompt as answered, so the counter still resets to 0 but
        // no prompt opens.
        PlayerPrefs.SetInt("rateus", -1);
        // Set by hand because this second round runs without NewRun, and the first completion left
        // the game over.
        GameConstants.isGameOver = false;
        Load("gameplay");
        Click("GameManager.StartGame");
        Click("GameManager.LevelCompleted");
        Wait(5);
        Assert.False(GM.RateUSDLG.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("levelCount"));
    }

    [Fact]
    public void Job07_RateUs()
    {
        Play();
        GM.RateUSDLG.SetActive(true);
        // Two stars show star index 1 but not index 2 and enable the rate button; with that rating
        // the button opens a feedback mail and stores rateus as -1.
        Click("GameManager.ClickStars 2");
        Assert.True(GM.RateStarts[1].activeSelf);
        Assert.False(GM.RateStarts[2].activeSelf);
        Assert.True(GM.RateButton.interactable);

        Click("GameManager.RateUsBtn");
        Assert.True(Reported("Application.OpenURL: mailto:feedback@example.com?subject=Feedback"));
        Assert.Equal(-1, PlayerPrefs.GetInt("rateus"));
        Assert.False(GM.RateUSDLG.activeSelf);
    }

    [Fact]
    public void FourStarsOpenTheStorePageAndLaterOnlyCloses()
    {
        Play();
        GM.RateUSDLG.SetActive(true);
        // Later only closes the dialog and writes no rateus. Four stars then open the store page
        // for the package and set rateus to -1.
        Click("GameManager.RateUsLater");
        Assert.False(GM.RateUSDLG.activeSelf);
        Assert.False(PlayerPrefs.HasKey("rateus"));

        Click("GameManager.ClickStars 4");
        Click("GameManager.RateUsBtn");
        Assert.True(Reported("Application.OpenURL: https://play.google.com/store/apps/details?id=" + GameConstants.PACKAGE_NAME + "&hl=en"));
        Assert.Equal(-1, PlayerPrefs.GetInt("rateus"));
    }

    [Fact]
    public void Job08_RestartHomeNext()
    {
        Play();
        // These are set before Restart to show it acts on them: the demo pref is saved and
        // headCount goes back to 0.
        GameConstants.DemoMissionPlaying = true;
        mManagers.mHeadshotManager.headCount = 4;
        Click("GameManager.Pause");
        Click("GameManager.Restart");
        Assert.Equal(1, Time.timeScale);
        // Gameplay has now been loaded twice, once by Play and once by Restart. Next makes it a
        // third load and raises LEVELNO to 2.
        Assert.Equal(2, Engine.Reports.FindAll(r => r == "Scene loaded: gameplay").Count);
        Assert.True(Reported("Ads: interstitial " + MediationSettings.interOnGpEndAdUnitId));
        Assert.True(PlayerPrefs.HasKey(GameConstants.DemoPref));
        Assert.Equal(0, mManagers.mHeadshotManager.headCount);
        Assert.Equal(1, PlayerStatsManager.instance.playerStats.heistAttempts);
        Assert.True(Reported("GameAnalytics: Resistance: 1_Fail Restart Clicked"));

        Click("GameManager.Next");
        Assert.Equal(2, GameConstants.LEVELNO);
        Assert.Equal(3, Engine.Reports.FindAll(r => r == "Scene loaded: gameplay").Count);
        Assert.True(Reported("GameAnalytics: Resistance: 2_Win Next Clicked"));

        // Home loads safeHouse with the selection interstitial and counts a second heist attempt.
        Click("GameManager.Home");
        Assert.True(Reported("Scene loaded: safeHouse"));
        Assert.True(Reported("Ads: interstitial " + MediationSettings.interOnSelectionAdUnitId));
        Assert.Equal(2, PlayerStatsManager.instance.playerStats.heistAttempts);
        Assert.True(Reported("GameAnalytics: UI_Navigation:Game_Play:Home_Press_On_Level_2"));
    }

    [Fact]
    public void AfterTheGameIsOverRestartAndHomeShowNoAdAndNextStopsAtTheLast()
    {
        Play();
        // After a completion, Restart shows no end-of-game interstitial but still reports the
        // restart line.
        Click("GameManager.LevelCompleted");
        Click("GameManager.Restart");
        Assert.False(Reported("Ads: interstitial " + MediationSettings.interOnGpEndAdUnitId));
        Assert.True(Reported("GameAnalytics: Resistance: 1_Fail Restart Clicked"));

        GameConstants.LEVELNO = GameConstants.MAX_MISSIONS;
        // On the last mission Next keeps LEVELNO at MAX_MISSIONS yet still reloads gameplay.
        Click("GameManager.Next");
        Assert.Equal(GameConstants.MAX_MISSIONS, GameConstants.LEVELNO);
        Assert.True(Reported("Scene loaded: gameplay"));
    }

    [Fact]
    public void Job09_Fade()
    {
        Play();
        // With these arguments, alpha is near 0.5 after one second and near 1 after 2.1 seconds.
        // Fading the other way, it is back near 0.5 after one second and the panel is switched off
        // 0.3 seconds later.
        Click("GameManager.Fade 1 In");
        Wait(1);
        Assert.True(GM.FadePanel.gameObject.activeSelf);
        Assert.InRange(GM.FadePanel.color.a, 0.45f, 0.55f);
        Wait(1.1f);
        Assert.InRange(GM.FadePanel.color.a, 0.99f, 1.05f);

        Click("GameManager.Fade 1");
        Wait(1);
        Assert.InRange(GM.FadePanel.color.a, 0.45f, 0.55f);
        Wait(0.3f);
        Assert.False(GM.FadePanel.gameObject.activeSelf);
    }

    [Fact]
    public void Job10_DrivingMission()
    {
        Play();
        // Driving mode replaces the TPS controller with the RCC one, places PlayerCar at x 10 and
        // brings in enemy cars one at a time, with three to destroy.
        Click("GameManager.SetController true");
        Assert.Null(Find("TPSController"));
        Assert.NotNull(Find("RCCController"));
        Assert.Equal(10, Find("PlayerCar").transform.position.x);
        Assert.NotNull(Find("EnemyCar1"));
        Assert.Null(Find("EnemyCar2"));
        Assert.Equal("3", TextOf("CarsLeft"));

        // Each destroyed car brings in the next and lowers CarsLeft; destroying the third ends the
        // game.
        Click("GameManager.EnemyCarDestroyed");
        Assert.NotNull(Find("EnemyCar2"));
        Assert.Equal("2", TextOf("CarsLeft"));
        Click("GameManager.EnemyCarDestroyed");
        Click("GameManager.EnemyCarDestroyed");
        Assert.True(GameConstants.isGameOver);

        Click("GameManager.SetController false");
        Assert.NotNull(Find("TPSController"));
        Assert.Null(Find("RCCController"));
    }

    [Fact]
    public void Job11_ThreeStarGunReward()
    {
        Play();
        // In a fresh save the reward is primary weapon 1, which becomes bought and selected in
        // place of weapon 0. It is saved in both the loadout and the inventory, and only picture 1
        // of the five is shown.
        Click("GameManager.GiveThreeStarReward");
        Weapon shotgun = InventoryManager.instance.primary_weapons[1];
        Assert.True(shotgun.isBought && shotgun.isSelected);
        Assert.False(InventoryManager.instance.primary_weapons[0].isSelected);
        Assert.True(GM.GunRewardPanel.activeSelf);
        Assert.Equal(new[] { false, true, false, false, false }, System.Array.ConvertAll(GM.GunImages, g => g.activeSelf));
        Assert.Equal(1, SaveGame.Load<WeaponLoadout>("LoadOut").primaryWeaponID);
        Assert.True(SaveGame.Load<Weapon[]>("inventoryStatsPrimary_db")[1].isBought);
    }

    [Fact]
    public void TheRewardOfTheLastGunShowsItsOwnPicture()
    {
        Play();
        // With weapons 0 to 3 already bought, the reward moves to weapon 4, which shows its own
        // picture and becomes the loadout's primary.
        for (int i = 0; i < 4; i++) InventoryManager.instance.primary_weapons[i].isBought = true;
        Click("GameManager.GiveThreeStarReward");
        Assert.True(GM.GunImages[4].activeSelf);
        Assert.Equal(4, WeaponLoadOutManager.instance.weaponLoadout.primaryWeaponID);
    }
}
