/*
 * These xUnit tests drive the example's menus through text commands ("click", "set", "show",
 * "scene") and check the captured console text and the values stored in PlayerPrefs. Each test
 * begins from the reset done by the HostTest constructor. Start relaunches the program, and
 * anything stored earlier in the same test survives the relaunch. Run carries on in whatever scene
 * the previous call left open, so the order of Start and Run calls decides which menu a command
 * reaches.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void MainMenuOpensWithSettingsGamesAdsRaterAndBilling()
    {
        // A stored 0 is set before launch so the test proves the launch reads saved settings
        // instead of defaults.
        PlayerPrefs.SetInt("VibrateSetting", 0);
        string output = Start();
        // The menu load must be the very first output, and the banner ad must follow it with
        // nothing in between.
        Assert.StartsWith("level loaded: MainMenu\nbanner ad shown\n", output);
        Assert.False(PrefManager.GetVibrateSetting());
        Assert.Same(PlayGamesPlatform.Instance, Social.Active);
        // The constructor clears all prefs, so a single launch leaves the launch counter at
        // exactly 1.
        Assert.Equal(1, PlayerPrefs.GetInt("AppRaterLaunches"));
        Assert.True(BillingService.started);
    }

    [Fact]
    public void MainMenuButtonsVibrateAndLoadTheirScene()
    {
        Start();
        string[] buttons = { "Settings", "Help", "Play", "Unlock", "Scores", "More" };
        string[] scenes = { "SettingsMenu", "HelpMenu", "PlayMenu", "UnlockMenu", "ScoresMenu", "MoreMenu" };
        // The two arrays are paired by index. "scene MainMenu" returns to the main menu after each
        // click, so the next button is looked up there and not in the scene just loaded.
        for (int i = 0; i < buttons.Length; i++)
        {
            Assert.StartsWith("vibration\nlevel loaded: " + scenes[i] + "\n", Run("click " + buttons[i] + "ButtonPressed"));
            Run("scene MainMenu");
        }
    }

    [Fact]
    public void RatingPromptShowsEveryFifthLaunchUntilRated()
    {
        // Launches 1 to 4 stay silent and launch 5 prompts. Answering No hides the prompt, and it
        // comes back on launch 10. After Yes opens the mobile store page, launch 15 shows nothing,
        // so rating ends the prompts.
        for (int launch = 1; launch < 5; launch++) Assert.DoesNotContain("AppRaterDialog", Start("show"));
        Assert.Contains("AppRaterDialog", Start("show"));
        Assert.DoesNotContain("AppRaterDialog", Run("click AppRaterNoPressed", "show"));
        for (int launch = 6; launch < 10; launch++) Start();
        Assert.Contains("AppRaterDialog", Start("show"));
        string output = Run("click AppRaterYesPressed", "show");
        Assert.Contains("URL opened: " + Constants.GetMobileDSURL(), output);
        Assert.DoesNotContain("AppRaterDialog", output);
        for (int launch = 11; launch < 15; launch++) Start();
        Assert.DoesNotContain("AppRaterDialog", Start("show"));
    }

    [Fact]
    public void ShareButtonsOpenLinksCarryingTheStorePage()
    {
        // Share links are expected to carry the escaped non-mobile store URL, while the rater
        // opens the mobile one.
        string store = WWW.EscapeURL(Constants.GetNonMobileDSURL());
        string output = Start("click FBButtonPressed", "click TwitterButtonPressed", "click GooglePlusButtonPressed");
        Assert.Contains("URL opened: https://www.facebook.com/dialog/share?app_id=YOUR_FACEBOOK_APP_ID&href=" + store + "&", output);
        Assert.Contains("URL opened: http://twitter.com/intent/tweet?text=", output);
        // The tweet text itself is not checked, only the url and the parameters that follow it.
        Assert.Contains("&url=" + store + "&related=zenderen&lang=en\n", output);
        Assert.Contains("URL opened: https://plus.google.com/share?url=" + store + "\n", output);
    }

    [Fact]
    public void SettingsShowSaveAndApplyEachControl()
    {
        Start("click SettingsButtonPressed");
        string output = Run("show");
        // A new player gets every toggle on and full volume, shown as "100%".
        Assert.Contains("MusicToggle Toggle on\nFXToggle Toggle on\nVolumeSlider Slider 1\nVibrateToggle Toggle on\nVolumeLabel \"100%\"", output);
        Assert.Contains("MenuMusic sound playing at volume 1 ", output);

        output = Run("set VolumeSlider Slider.value 0.756", "show");
        // 0.756 shows as 76%, so the label rounds 75.6 to the nearest whole percent instead of
        // truncating it.
        Assert.Contains("VolumeLabel \"76%\"", output);
        Assert.Contains("MenuMusic sound playing at volume 0.756 ", output);
        // An exact float comparison: the slider value is stored unchanged.
        Assert.Equal(0.756f, PlayerPrefs.GetFloat("VolumeSetting"));

        output = Run("set MusicToggle Toggle.isOn false", "show");
        // Vibrate is still on, so the toggle vibrates. "MenuMusic SoundManager" without "playing"
        // means the music stopped.
        Assert.StartsWith("vibration\n", output);
        Assert.Contains("MenuMusic SoundManager", output);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicSetting"));
        Run("set FXToggle Toggle.isOn false");
        Assert.Equal(0, PlayerPrefs.GetInt("FXSetting"));
        // Turning vibrate off gives no output, and turning it on vibrates, so the feedback follows
        // the new value.
        Assert.Equal("", Run("set VibrateToggle Toggle.isOn false"));
        Assert.Equal("vibration\n", Run("set VibrateToggle Toggle.isOn true"));

        // The relaunch shows that every change above was persisted and is restored into the
        // controls.
        Start("click SettingsButtonPressed");
        output = Run("show", "click BackButtonPressed");
        Assert.Contains("MusicToggle Toggle off\nFXToggle Toggle off\nVolumeSlider Slider 0.756\nVibrateToggle Toggle on\nVolumeLabel \"76%\"", output);
        Assert.Contains("level loaded: MainMenu", output);
    }

    [Fact]
    public void PlayMenuShowsControlsOnceAndStartsAChapter()
    {
        string output = Start("click PlayButtonPressed", "show");
        // With no CurrentChapter stored, only chapter 1 is enabled.
        Assert.Contains("Chapter1Pressed Button\nChapter2Pressed Button (greyed out)\nChapter3Pressed Button (greyed out)\nChapter4Pressed Button (greyed out)", output);
        Assert.Contains("ControlsImage", output);
        Assert.DoesNotContain("ControlsImage", Run("click ControlsImagePressed", "show"));
        // A greyed-out button only prints a message: no vibration and no scene load.
        Assert.Equal("Chapter2Pressed is greyed out\n", Run("click Chapter2Pressed"));

        output = Run("click BackButtonPressed", "click PlayButtonPressed", "show", "click Chapter1Pressed");
        Assert.DoesNotContain("ControlsImage", output);
        // Starting a chapter vibrates, shows the fullscreen ad, then loads the chapter scene, in
        // that order.
        Assert.EndsWith("vibration\nfullscreen ad shown\nlevel loaded: DeathArena\n", output);
        Assert.Equal(1, GameOverScreen.currentChapter);
    }

    [Fact]
    public void ChaptersPastThePlayersChapterAreGreyedOut()
    {
        // A stored CurrentChapter of 3 enables chapters 1 to 3. At 4, nothing is greyed out.
        PlayerPrefs.SetInt("CurrentChapter", 3);
        string output = Start("click PlayButtonPressed", "show");
        Assert.Contains("Chapter3Pressed Button\nChapter4Pressed Button (greyed out)", output);
        Assert.Contains("level loaded: DragonoidArmy", Run("click Chapter3Pressed"));
        Assert.Equal(3, GameOverScreen.currentChapter);

        PlayerPrefs.SetInt("CurrentChapter", 4);
        output = Start("click PlayButtonPressed", "show", "click Chapter4Pressed");
        Assert.DoesNotContain("greyed out", output);
        Assert.Contains("level loaded: RedSky", output);
    }

    [Fact]
    public void ShopSwitchesTabsAndAnUnpaidPurchaseFails()
    {
        // The shop opens on the weapons tab with the Spear panel selected.
        string output = Start("click UnlockButtonPressed", "show");
        Assert.Contains("WeaponsFrame\n", output);
        Assert.Contains("SpearPanel\n", output);
        Assert.DoesNotContain("ArcaneBowPanel", output);
        Assert.DoesNotContain("CombosFrame", output);

        // The combos tab replaces the weapons frame, and selecting an item shows only its panel.
        output = Run("click CombosButtonPressed", "click ComboSaver2Clicked", "show");
        Assert.Contains("Combo2Panel\n", output);
        Assert.DoesNotContain("ArrowsPanel", output);
        Assert.DoesNotContain("WeaponsFrame", output);

        // Billing does not pay, so the purchase fails and CelesteShield stays ungranted.
        output = Run("click UnlockComboSaver2Clicked", "show");
        Assert.Contains("OKDialogTitle \"Purchase Failure\"", output);
        Assert.Equal(0, PlayerPrefs.GetInt("CelesteShield"));
        // "SetActive" is the command that closes the OK dialog.
        Assert.DoesNotContain("OKDialog", Run("click SetActive", "show"));
        Assert.Contains("level loaded: MainMenu", Run("click BackButtonClicked"));
    }

    [Fact]
    public void APaidPurchaseGrantsSavesAndHidesTheBanner()
    {
        BillingService.paysPurchases = true;
        // A paid MegaSaver grants four weapons but not ArcaneArrows, and it hides the banner ad.
        string output = Start("click PlayButtonPressed", "click UnlockButtonPressed", "click CombosButtonPressed", "click MegaSaverClicked", "click UnlockMegaSaverClicked", "show");
        Assert.Contains("banner ad hidden", output);
        Assert.Contains("OKDialogTitle \"Purchase Success\"", output);
        foreach (string weapon in new[] { "Spear", "ArcaneBow", "CelesteShield", "DualCrossBow" }) Assert.Equal(1, PlayerPrefs.GetInt(weapon));
        Assert.Equal(0, PlayerPrefs.GetInt("ArcaneArrows"));
        Assert.Contains("level loaded: PlayMenu", Run("click BackButtonClicked"));
    }

    [Fact]
    public void ShopRefusesWhatItsRulesForbid()
    {
        PlayerPrefs.SetInt("Spear", 1);
        Start("click UnlockButtonPressed");
        // Owning Spear blocks buying it again. An unpaid ArcaneBow fails at billing. Arrows are
        // refused without ArcaneBow.
        Assert.Contains("OKDialogTitle \"Item Already Owned\"", Run("click UnlockLethalSpearClicked", "show"));
        Assert.Contains("OKDialogTitle \"Purchase Failure\"", Run("click ArcaneBowClicked", "click UnlockArcaneBowClicked", "show"));
        Run("click CombosButtonPressed");
        Assert.Contains("OKDialogTitle \"Arcane Bow Not Owned\"", Run("click UnlockArrowsClicked", "show"));
        // With only Spear owned, ComboSaver1 is refused, while ComboSaver2 and MegaSaver still
        // reach billing and fail unpaid.
        Assert.Contains("OKDialogTitle \"Combo Item Already Owned\"", Run("click ComboSaver1Clicked", "click UnlockComboSaver1Clicked", "show"));
        Assert.Contains("OKDialogTitle \"Purchase Failure\"", Run("click ComboSaver2Clicked", "click UnlockComboSaver2Clicked", "show"));
        Assert.Contains("OKDialogTitle \"Purchase Failure\"", Run("click MegaSaverClicked", "click UnlockMegaSaverClicked", "show"));

        // Once Spear and ArcaneBow are both owned, arrows reach billing and MegaSaver is refused
        // for having more than one of its items.
        PlayerPrefs.SetInt("ArcaneBow", 1);
        Start("click UnlockButtonPressed", "click CombosButtonPressed");
        Assert.Contains("OKDialogTitle \"Purchase Failure\"", Run("click UnlockArrowsClicked", "show"));
        Assert.Contains("\"More than one of the combo items owned. \n Try unlocking a different one.\"", Run("click MegaSaverClicked", "click UnlockMegaSaverClicked", "show"));
    }

    [Fact]
    public void ScoresSignInReportsWhatIsNotYetSentOnce()
    {
        // DRAGONSLAYER already has a status of 1, so it is not resent. DEMOLISHER and the chapter
        // 2 score have no status and are the only items reported at sign-in.
        PlayerPrefs.SetInt("NewScoreOrAchievement", 1);
        PlayerPrefs.SetInt("DEMOLISHER", 1);
        PlayerPrefs.SetInt("DRAGONSLAYER", 1);
        PlayerPrefs.SetInt("DRAGONSLAYER_STATUS", 1);
        PlayerPrefs.SetInt("CHAPTER2HIGHESTSCORE", 4200);
        // Before sign-in, the achievements view is refused with a dialog and nothing is reported.
        string output = Start("click ScoresButtonPressed", "show", "click AchievementsPressed", "show");
        Assert.Contains("SignInLabel \"Sign In\"", output);
        Assert.Contains("OKDialogTitle \"Not Signed In\"", output);
        Assert.DoesNotContain("reported", output);

        output = Run("click SignInPressed", "show", "click AchievementsPressed", "click LeaderboardsPressed");
        // Sign-in comes first, then the single unsent achievement, then the score, each followed
        // by setting its status to 1.
        Assert.Contains("signed in to Play Games\nachievement reported: CgkIyLzv_JICEAIQAQ\nscore reported: 4200 to CgkIyLzv_JICEAIQBg\n", output);
        Assert.Contains("SignInLabel \"Sign Out\"", output);
        Assert.Contains("achievements view: CgkIyLzv_JICEAIQAQ", output);
        Assert.Contains("leaderboard view: [CgkIyLzv_JICEAIQBg, 4200]", output);
        Assert.Equal(1, PlayerPrefs.GetInt("DEMOLISHER_STATUS"));
        Assert.Equal(1, PlayerPrefs.GetInt("CHAPTER2HIGHESTSCORE_STATUS"));

        // A second click on the sign-in button signs out, and nothing is reported again.
        output = Run("click BackButtonPressed", "click ScoresButtonPressed", "click SignInPressed", "show");
        Assert.DoesNotContain("reported", output);
        Assert.Contains("SignInLabel \"Sign In\"", output);
    }

    [Fact]
    public void MoreOpensFourStoreLinksEachAfterAVibration()
    {
        string output = Start("click MoreButtonPressed", "click BoTButtonPressed", "click FfGButtonPressed", "click TTButtonPressed", "click FCButtonPressed", "click BackButtonPressed");
        // Splitting on the full marker and subtracting one counts four links, each preceded by a
        // vibration.
        Assert.Equal(4, output.Split("vibration\nURL opened: https://play.google.com/store/apps/details?id=com.zenderen.").Length - 1);
        // Returning to the main menu shows the banner ad again.
        Assert.EndsWith("vibration\nlevel loaded: MainMenu\nbanner ad shown\n", output);
    }

    [Fact]
    public void ClickSoundPlaysAtTheStoredVolumeOnlyWithFX()
    {
        PlayerPrefs.SetInt("FXSetting", 0);
        // With FX off, the click sound is listed but not playing. With FX on, it plays at the
        // stored 0.3 volume.
        Assert.Contains("ClickSound ClickSoundManager", Start("click FBButtonPressed", "show"));
        PlayerPrefs.SetInt("FXSetting", 1);
        PlayerPrefs.SetFloat("VolumeSetting", 0.3f);
        Assert.Contains("ClickSound sound playing at volume 0.3 ClickSoundManager", Start("click FBButtonPressed", "show"));
    }

    [Fact]
    public void AdsShowOnlyWhileTheProfileShowsAds()
    {
        // Ads show on every chapter start, including a second start in the same launch.
        Assert.Contains("fullscreen ad shown", Start("click PlayButtonPressed", "click Chapter1Pressed"));
        Assert.Contains("fullscreen ad shown", Run("scene PlayMenu", "click Chapter1Pressed"));
        // ShowAds is stored as 0 before launch, so no ad line may appear during the chapter start
        // or the paid purchase. " ad " matches every ad line.
        PlayerPrefs.SetInt("ShowAds", 0);
        BillingService.paysPurchases = true;
        string output = Start("click PlayButtonPressed", "click Chapter1Pressed", "scene UnlockMenu", "click UnlockLethalSpearClicked");
        Assert.Contains("Purchase Success", Run("show"));
        Assert.DoesNotContain(" ad ", output);
    }
}
