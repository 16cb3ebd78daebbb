/*
 * Drives the inventory, pause menu, main menu, options and day-night objects through the shared
 * Play helpers, and checks their panels, texts, sliders and stored values. xUnit builds a new
 * instance for each test, so the constructor starts a fresh scene every time: scene 1 for
 * MenuTests and scene 0 for MainMenuTests. Input arrives as key presses and as SendMessage calls
 * by object and method name. Time moves only through Wait, so the asserted clock minutes and
 * volume weights follow from the seconds passed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void I_toggles_the_inventory_and_Escape_the_pause_each_ignored_while_the_other_is_open()
    {
        // The first half shows that Escape does nothing while the inventory is open. The second
        // half shows the reverse, and that the pause menu holds timeScale at 0 until it closes.
        Key(KeyCode.I);
        Assert.True(Active("Inventory"));
        Key(KeyCode.Escape);
        Assert.False(Active("PauseMenu"));
        Key(KeyCode.I);
        Assert.False(Active("Inventory"));

        Key(KeyCode.Escape);
        Assert.True(Active("PauseMenu"));
        Assert.Equal(0f, Time.timeScale);
        Key(KeyCode.I);
        Assert.False(Active("Inventory"));
        Key(KeyCode.Escape);
        Assert.False(Active("PauseMenu"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void The_upgrade_screen_shows_a_weapon_and_upgrades_it_with_a_skin_point()
    {
        Key(KeyCode.I);
        Assert.Equal("Long Sword", Text("WeaponNameText"));
        // Index 4 selects the torch. The screen then reads level 01 of a 06 maximum and damage 10,
        // and only the torch preview shows.
        Call("Inventory", "ActivateWeaponFunction", 4);
        Assert.Equal("Torch", Text("WeaponNameText"));
        Assert.Equal("01", Text("WeaponLevelText"));
        Assert.Equal("/ 06", Text("WeaponMaxText"));
        Assert.Equal("10", Text("WeaponDamageText"));
        Assert.True(Active("ShowTorch"));
        Assert.False(Active("ShowSword"));

        // One upgrade takes the torch from level 01 to 02 and damage from 10 to 20. It moves the
        // slider to 2, stores damage 20 and lifetime 30 in the stats, and spends the skin point,
        // so the count and SkinText both read 0.
        Call("Inventory", "SetNivelWeopon", 1);
        Assert.Equal("02", Text("WeaponLevelText"));
        Assert.Equal("20", Text("WeaponDamageText"));
        Assert.Equal(2, Slider("WeaponSlider"));
        Assert.Equal(20, Stats.torchDamaga);
        Assert.Equal(30, Stats.torchLifetime);
        Assert.Equal(0, Stats.skinPoints);
        Assert.Equal("0", Text("SkinText"));
        // With no skin points left, the same call changes nothing.
        Call("Inventory", "SetNivelWeopon", 1);
        Assert.Equal("02", Text("WeaponLevelText"));
        Assert.Equal(0, Stats.skinPoints);

        Call("Inventory", "SetCloseFunction");
        Assert.False(Active("Inventory"));
    }

    [Fact]
    public void A_weapon_at_level_six_is_not_upgraded()
    {
        // The sword starts at 6, the maximum the screen shows, so the upgrade call leaves its
        // level and its damage of 25 untouched.
        Stats.swordNivel = 6;
        Key(KeyCode.I);
        Call("Inventory", "ActivateWeaponFunction", 0);
        Call("Inventory", "SetNivelWeopon", 1);
        Assert.Equal(6, Stats.swordNivel);
        Assert.Equal(25, Stats.swordDamage);
        Assert.Equal("06", Text("WeaponLevelText"));
    }

    [Fact]
    public void The_pause_menu_resumes_restarts_and_quits_to_the_main_menu()
    {
        Key(KeyCode.Escape);
        Call("PauseMenu", "SetActiveGame");
        Assert.False(Active("PauseMenu"));
        Assert.Equal(1f, Time.timeScale);

        Key(KeyCode.Escape);
        // Restart first swaps the base panel for a confirmation panel. A false answer returns to
        // the base. A true answer, given after moving the player to (5, 5), reloads the scene: the
        // player is back at x 0 and time runs.
        Call("PauseMenu", "SetRealoadGame");
        Assert.True(Active("PauseRestart"));
        Assert.False(Active("PauseBase"));
        Call("PauseMenu", "SetROptionsRestartGame", false);
        Assert.True(Active("PauseBase"));
        Put("Player", 5, 5);
        Call("PauseMenu", "SetROptionsRestartGame", true);
        Wait(0.1f);
        Assert.Equal(0f, Position("Player").x);
        Assert.Equal(1f, Time.timeScale);

        Key(KeyCode.Escape);
        Call("PauseMenu", "SetQuitGame");
        Call("PauseMenu", "SetROptionsQuitGame", true);
        Wait(0.1f);
        Assert.Null(Find("Player"));
        Assert.True(Active("MainMenu"));
    }

    [Fact]
    public void Pause_buttons_whose_panel_is_not_open_do_nothing()
    {
        Key(KeyCode.Escape);
        // Both answers are sent before their panels open, and SetActiveOptionsGame is sent twice.
        // Repeating it leaves the options panel showing rather than toggling it off.
        Call("PauseMenu", "SetROptionsQuitGame", false);
        Call("PauseMenu", "SetROptionsRestartGame", false);
        Call("PauseMenu", "SetActiveOptionsGame");
        Call("PauseMenu", "SetActiveOptionsGame");
        Assert.True(Active("PauseOptions"));
        Call("PauseMenu", "SetExtraGame");
        Assert.True(Active("PauseExtra"));
        Assert.False(Active("PauseLogo"));
        // With the extra panel showing, a false quit answer still leaves the base hidden. A false
        // restart answer brings back the base and logo and hides the extra panel.
        Call("PauseMenu", "SetROptionsQuitGame", false);
        Assert.False(Active("PauseBase"));
        Call("PauseMenu", "SetROptionsRestartGame", false);
        Assert.True(Active("PauseBase") && Active("PauseLogo"));
        Assert.False(Active("PauseExtra"));
    }

    [Fact]
    public void Options_list_the_resolutions_and_take_every_value()
    {
        Key(KeyCode.Escape);
        Call("PauseMenu", "SetActiveOptionsGame");
        Wait(0.02f);
        var dropdown = Get<TMPro.TMP_Dropdown>("PauseResolutions");
        // Three resolutions are listed, and the dropdown starts on index 2, whose entry is also
        // the caption text.
        Assert.Equal(new[] { "1280 X 720", "1600 X 900", "1920 X 1080" }, dropdown.options.Select(o => o.text));
        Assert.Equal(2, dropdown.value);
        Assert.Equal("1920 X 1080", Text("PauseResolutions"));

        Call("PauseOptions", "SetResolution", 0);
        Assert.Equal(1280, Screen.currentResolution.width);
        // The two volumes land in the Volume parameter of two separate mixers, read back through
        // Host.Mixer.
        Call("PauseOptions", "SetVolume", -20f);
        Call("PauseOptions", "SetVolumeSFX", -5f);
        var options = Get<PauseOptionsControlle>("PauseOptions");
        Assert.Equal(-20f, Host.Mixer(options.audioMixer, "Volume"));
        Assert.Equal(-5f, Host.Mixer(options.audioMixerSFX, "Volume"));
        Call("PauseOptions", "SetQuality", 2);
        Assert.Equal(2, Host.QualityLevel);
        Call("PauseOptions", "SetControlleFullscreen", false);
        Assert.False(Screen.fullScreen);
        Call("PauseOptions", "SetControlleFullscreen", true);

        Call("PauseOptions", "SetActiveMenuPause");
        Assert.True(Active("PauseBase"));
        Assert.False(Active("PauseOptions"));
    }

    [Fact]
    public void The_clock_advances_and_the_volumes_fade_in_at_dusk()
    {
        // One second of Wait adds one minute to the 08:00 start.
        Assert.Equal("08:00", Text("ClockText"));
        Wait(1);
        Assert.Equal("08:01", Text("ClockText"));
        Assert.True(Active("DayIcon"));
        Assert.False(Active("NightIcon"));

        var day = Get<DayNightScript>("DayNight");
        // Jumping to 17 with tick 600 brings dusk in to about half weight after 3 s. Six more
        // seconds bring night to about half, and three more switch the icon.
        day.hours = 17;
        day.tick = 600;
        Wait(3);
        Assert.InRange(Get<UnityEngine.Rendering.PostProcessing.PostProcessVolume>("DuskVolume").weight, 0.4f, 0.6f);
        Wait(6);
        Assert.InRange(Get<UnityEngine.Rendering.PostProcessing.PostProcessVolume>("NightVolume").weight, 0.4f, 0.6f);
        Wait(3);
        Assert.True(Active("NightIcon"));
        Assert.False(Active("DayIcon"));

        // Hour 4 runs the fade the other way, ending with dusk almost gone and the day icon back.
        day.hours = 4;
        Wait(3);
        Assert.InRange(Get<UnityEngine.Rendering.PostProcessing.PostProcessVolume>("NightVolume").weight, 0.4f, 0.6f);
        Wait(9);
        Assert.InRange(Get<UnityEngine.Rendering.PostProcessing.PostProcessVolume>("DuskVolume").weight, 0, 0.05f);
        Assert.True(Active("DayIcon"));
    }

    [Fact]
    public void The_start_hour_sets_the_weights_and_indicator_by_night_and_by_day()
    {
        var day = Get<DayNightScript>("DayNight");
        float Night() => day.ppv.weight;
        float Dusk() => day.ppv02.weight;
        // The weights come from the hour alone: 22 gives full night and dusk, 5 and 18 give dusk
        // only, and 10 gives neither.
        day.hours = 22;
        day.StartControlPPV();
        Assert.Equal((1f, 1f), (Night(), Dusk()));
        Assert.True(Active("NightIcon"));
        day.hours = 5;
        day.StartControlPPV();
        Assert.Equal((0f, 1f), (Night(), Dusk()));
        day.hours = 18;
        day.StartControlPPV();
        Assert.Equal((0f, 1f), (Night(), Dusk()));
        Assert.True(Active("DayIcon"));
        day.hours = 10;
        day.StartControlPPV();
        Assert.Equal((0f, 0f), (Night(), Dusk()));
    }
}

public class MainMenuTests : Play
{
    /// <summary>
    /// Scene 0 holds the MainMenu object, so these tests start outside the game.
    /// </summary>
    public MainMenuTests() : base(0) { }

    [Fact]
    public void The_main_menu_swaps_panels_plays_and_quits()
    {
        Call("MainMenu", "SetActiveOptionsGame");
        Assert.True(Active("MenuOptions"));
        Assert.False(Active("MenuBase"));
        Wait(0.02f);
        Call("MenuOptions", "SetActiveMenuPause");
        Assert.True(Active("MenuBase"));
        Call("MainMenu", "SetQuitGame");
        Call("MainMenu", "SetROptionsQuitGame", false);
        Assert.True(Active("MenuBase"));
        Assert.False(Active("MenuQuit"));

        // Starting the game loads the play scene, so Player exists and MainMenu is gone.
        Call("MainMenu", "SetActiveGame");
        Wait(0.1f);
        Assert.NotNull(Find("Player"));
        Assert.Null(Find("MainMenu"));
    }

    [Fact]
    public void Quit_from_the_main_menu_ends_the_program()
    {
        Call("MainMenu", "SetQuitGame");
        Call("MainMenu", "SetROptionsQuitGame", true);
        // Confirming quit here sets Host.Quit instead of loading another scene.
        Assert.True(Host.Quit);
    }
}
