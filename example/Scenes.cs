// The host's scenes, built in code in place of Unity's scene files: each holds only the objects and
// fields that its scripts look up or bind, and the buttons wired to them as the Inspector would.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Holds the click sound of the scene being built. Scene clears it before each build and only
    /// MainMenu sets it, so only buttons that Button makes in MainMenu after that point also play
    /// it.
    /// </summary>
    private static ClickSoundManager clickSound;

    /// <summary>
    /// Registers a builder under each level name with Engine; Program.Start calls this before
    /// loading MainMenu. HelpMenu builds an empty scene, and Chapters adds the game scenes.
    /// </summary>
    public static void Register()
    {
        Scene("MainMenu", MainMenu);
        Scene("SettingsMenu", SettingsMenu);
        Scene("HelpMenu", () => { });
        Scene("PlayMenu", PlayMenu);
        Scene("UnlockMenu", UnlockMenu);
        Scene("ScoresMenu", ScoresMenu);
        Scene("MoreMenu", () => Buttons(Add<MoreScreen>("MoreScreen"), null, "BackButtonPressed", "BoTButtonPressed", "FfGButtonPressed", "TTButtonPressed", "FCButtonPressed"));
        Scene("GameOver", () => Add<GameOverScreen>("GameOverScreen"));
        Chapters();
    }

    private static void Scene(string name, Action build)
    {
        // Clearing first keeps a previous scene's click sound out of this scene's buttons.
        Engine.RegisterScene(name, () => { clickSound = null; build(); });
    }

    private static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        // With no parent, the object stays at the root.
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    private static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        // Returns the component; callers reach the object through its gameObject.
        return Obj(name, parent).AddComponent<T>();
    }

    // A button named after the method it is wired to; in a scene with a click sound it also plays it.
    private static Button Button(MonoBehaviour target, string method, GameObject parent = null)
    {
        Button button = Add<Button>(method, parent);
        // The host's click command finds a button by the method its listener calls. So the method
        // name serves as the object name and as the command word.
        button.onClick.AddPersistentListener(target, method);
        if (clickSound != null) button.onClick.AddPersistentListener(clickSound, "PlayClickSound");
        return button;
    }

    private static void Buttons(MonoBehaviour target, GameObject parent, params string[] methods)
    {
        // Makes one button per method, all with the same target and parent; a null parent leaves
        // them at the root.
        foreach (string method in methods) Button(target, method, parent);
    }

    /// <summary>
    /// T must declare a public onValueChanged field holding a UnityEvent. The host's set command
    /// invokes it after changing a value, which runs the screen's handler.
    /// </summary>
    private static T Control<T>(string name, MonoBehaviour target, string method) where T : Selectable, new()
    {
        T control = Add<T>(name);
        ((UnityEvent)typeof(T).GetField("onValueChanged").GetValue(control)).AddPersistentListener(target, method);
        return control;
    }

    private static RectTransform Panel(string name, RectTransform parent, UnlockScreen screen = null, string method = null)
    {
        // The parent may be null, as it is for the two frames. A button is made only when a method
        // is given, and screen is used only for that button.
        RectTransform panel = new GameObject(name).AddComponent<RectTransform>();
        panel.parent = parent;
        if (method != null) Button(screen, method, panel.gameObject);
        return panel;
    }

    // The OK dialog of a screen, hidden; its OK button hides it again.
    private static void Dialog(GenericScreen screen)
    {
        GameObject dialog = Obj("OKDialog");
        screen.okDialog = dialog.transform;
        screen.okDialogTitle = Add<Text>("OKDialogTitle", dialog);
        screen.okDialogMessage = Add<Text>("OKDialogMessage", dialog);
        // The listener calls SetActive(false) on the dialog object itself, so OK hides the whole
        // dialog, with its texts and button.
        Add<Button>("OKButton", dialog).onClick.AddPersistentListener(dialog, "SetActive", false);
        // Hidden only after its parts are built; ShowOKDialog fills in the texts and shows it.
        dialog.SetActive(false);
    }

    private static EnemySoundManager Sound(string name, GameObject parent)
    {
        // Creates a child AudioSource object with an EnemySoundManager on the same object.
        return Add<AudioSource>(name, parent).gameObject.AddComponent<EnemySoundManager>();
    }

    private static void MainMenu()
    {
        // Set first, so every button that Button makes below in this scene also plays the click
        // sound.
        clickSound = Add<AudioSource>("ClickSound").gameObject.AddComponent<ClickSoundManager>();
        Add<AudioSource>("MenuMusic").gameObject.AddComponent<SoundManager>();
        MainMenuScreen screen = Add<MainMenuScreen>("MainMenuScreen");
        Buttons(screen, null, "SettingsButtonPressed", "HelpButtonPressed", "PlayButtonPressed", "UnlockButtonPressed",
            "ScoresButtonPressed", "MoreButtonPressed", "FBButtonPressed", "TwitterButtonPressed", "GooglePlusButtonPressed");
        GameObject rater = Obj("AppRaterDialog");
        screen.appRaterDialog = rater.transform;
        Buttons(screen, rater, "AppRaterYesPressed", "AppRaterNoPressed");
        // Hidden only after its buttons exist. As its children, they leave the active set with it,
        // so the click command cannot reach them until the dialog is shown.
        rater.SetActive(false);
        Dialog(screen);
        // The menu dragon gets a Flame child and three sound children, bound to its fields.
        DrachenMainMenu dragon = Add<Animator>("DrachenMainMenu").gameObject.AddComponent<DrachenMainMenu>();
        Add<ParticleSystem>("Flame", dragon.gameObject);
        dragon.attackSound = Sound("AttackSound", dragon.gameObject);
        dragon.wingsSound = Sound("WingsSound", dragon.gameObject);
        dragon.screamSound = Sound("ScreamSound", dragon.gameObject);
    }

    private static void SettingsMenu()
    {
        SettingsScreen screen = Add<SettingsScreen>("SettingsScreen");
        screen.musicValue = Control<Toggle>("MusicToggle", screen, "MusicValueChanged");
        screen.fxValue = Control<Toggle>("FXToggle", screen, "FXValueChanged");
        screen.volumeValue = Control<Slider>("VolumeSlider", screen, "VolumeValueChanged");
        screen.vibrateValue = Control<Toggle>("VibrateToggle", screen, "VibrateValueChanged");
        screen.volumeLabel = Add<Text>("VolumeLabel");
        Button(screen, "BackButtonPressed");
        // SoundManager keeps its AudioSource in a static field, so this scene's music object
        // replaces the main menu's.
        Add<AudioSource>("MenuMusic").gameObject.AddComponent<SoundManager>();
    }

    private static void PlayMenu()
    {
        PlayMenuScreen screen = Add<PlayMenuScreen>("PlayMenuScreen");
        // The screen keeps the chapter buttons' transforms, while their click events call the
        // screen by method name.
        screen.chapter1Button = Button(screen, "Chapter1Pressed").transform;
        screen.chapter2Button = Button(screen, "Chapter2Pressed").transform;
        screen.chapter3Button = Button(screen, "Chapter3Pressed").transform;
        screen.chapter4Button = Button(screen, "Chapter4Pressed").transform;
        Buttons(screen, null, "UnlockButtonPressed", "BackButtonPressed");
        screen.controlsImage = Add<Image>("ControlsImage");
        Button(screen, "ControlsImagePressed", screen.controlsImage.gameObject);
        // The image and its button are hidden together; the button becomes clickable once the
        // image is shown.
        screen.controlsImage.gameObject.SetActive(false);
    }

    private static void UnlockMenu()
    {
        UnlockScreen screen = Add<UnlockScreen>("UnlockScreen");
        screen.weaponsButton = Button(screen, "WeaponsButtonPressed");
        screen.combosButton = Button(screen, "CombosButtonPressed");
        Button(screen, "BackButtonClicked");
        // Makes two root frames, each with four item buttons and four panels. Each panel holds one
        // unlock button; for example, SpearPanel holds UnlockLethalSpearClicked.
        screen.weaponsFrame = Panel("WeaponsFrame", null);
        Buttons(screen, screen.weaponsFrame.gameObject, "LethalSpearClicked", "ArcaneBowClicked", "CelestialShieldClicked", "DualCrossBowClicked");
        screen.spearPanel = Panel("SpearPanel", screen.weaponsFrame, screen, "UnlockLethalSpearClicked");
        screen.arcaneBowPanel = Panel("ArcaneBowPanel", screen.weaponsFrame, screen, "UnlockArcaneBowClicked");
        screen.celestialShieldPanel = Panel("CelestialShieldPanel", screen.weaponsFrame, screen, "UnlockCelestialShieldClicked");
        screen.dualCrossBowPanel = Panel("DualCrossBowPanel", screen.weaponsFrame, screen, "UnlockDualCrossBowClicked");
        screen.combosFrame = Panel("CombosFrame", null);
        Buttons(screen, screen.combosFrame.gameObject, "ArrowsClicked", "ComboSaver1Clicked", "ComboSaver2Clicked", "MegaSaverClicked");
        screen.arrowsPanel = Panel("ArrowsPanel", screen.combosFrame, screen, "UnlockArrowsClicked");
        screen.combo1Panel = Panel("Combo1Panel", screen.combosFrame, screen, "UnlockComboSaver1Clicked");
        screen.combo2Panel = Panel("Combo2Panel", screen.combosFrame, screen, "UnlockComboSaver2Clicked");
        screen.combo3Panel = Panel("Combo3Panel", screen.combosFrame, screen, "UnlockMegaSaverClicked");
        Dialog(screen);
    }

    private static void ScoresMenu()
    {
        ScoresScreen screen = Add<ScoresScreen>("ScoresScreen");
        screen.signInButton = Button(screen, "SignInPressed");
        Add<Text>("SignInLabel", screen.signInButton.gameObject);
        // Only the sign-in button is kept on the screen; these three get no field.
        Buttons(screen, null, "AchievementsPressed", "LeaderboardsPressed", "BackButtonPressed");
        Dialog(screen);
    }
}
