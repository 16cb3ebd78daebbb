/*
 * Checks movement, the item wheel, equipping, attacks, consumables, pickups, damage, energy and
 * experience. It drives the scene with axes, keys, wheel ticks and messages, then reads the stats,
 * animator parameters, sliders and played sounds. The asserted numbers fit a start of 150 life,
 * 125 energy, a free load of 100, three arrows, two torches and one potion of each kind. Each item
 * stocked takes one from the load, and each item spent gives one back.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    [Fact]
    public void Walk_moves_and_turns_the_player_and_gravity_pulls_it_down()
    {
        // One second at axis 1 moves the player about 3 units along x, turns it to face +x, sets
        // Iswalk and plays the step clip.
        Host.Axis("Horizontal", 1);
        Wait(1);
        Assert.InRange(Position("Player").x, 2.9f, 3.1f);
        Assert.InRange(Find("Player").transform.forward.x, 0.99f, 1.01f);
        Assert.Equal(true, Param("Player", "Iswalk"));
        Assert.Contains("StepClip", Sounds);

        Host.Axis("Horizontal", 0);
        // Lifted to y 2, the player is partway down after 0.1 s and at 0 within another second.
        Find("Player").transform.position = new Vector3(0, 2, 0);
        Wait(0.1f);
        Assert.InRange(Position("Player").y, 0.01f, 1.99f);
        Wait(1);
        Assert.Equal(0f, Position("Player").y);
        Assert.Equal(false, Param("Player", "Iswalk"));

        Find("Player").transform.position = new Vector3(0, 2, 0);
        // After a 500-point hit, gravity still acts: 0.1 s later the player is between 1.8 and 1.9
        // and still faces +x.
        Call("Player", "GetHit", 500);
        Wait(0.1f);
        Assert.InRange(Position("Player").y, 1.8f, 1.9f);
        Assert.InRange(Find("Player").transform.forward.x, 0.99f, 1.01f);
    }

    [Fact]
    public void The_wheel_picks_the_next_item_and_shows_its_icon_and_models()
    {
        Wheel(1);
        Wait(0.02f);
        // One tick goes from sword to bow, showing the bow icon and the stowed model but not the
        // held one.
        Assert.Equal(StateIcons.BOW, Get<SystemControlleArms>("WeaponWheel").iconsControlle);
        Assert.True(Active("IconBow"));
        Assert.False(Active("IconSword"));
        Assert.True(Active("StowedBowModel"));
        Assert.False(Active("HeldBowModel"));
        Assert.False(Active("StowedSword"));
    }

    [Fact]
    public void The_wheel_skips_items_not_owned_and_holds_at_both_ends()
    {
        Stats.isBow = false;
        Stats.isAxe = false;
        var wheel = Get<SystemControlleArms>("WeaponWheel");
        // Bow and axe are not owned. With SetweaponsPlayer given 1, a tick stays on the sword at
        // index 0. With 6, a tick skips straight to the pickaxe. Ticking back below the sword
        // keeps index 0, and eight forward ticks stop at the energy potion, index 6.
        Call("WeaponWheel", "SetweaponsPlayer", 1);
        Wheel(1);
        Assert.Equal(StateIcons.SWORD, wheel.iconsControlle);
        Assert.Equal(0, wheel.fov);
        Call("WeaponWheel", "SetweaponsPlayer", 6);
        Wheel(1);
        Assert.Equal(StateIcons.PICKAXE, wheel.iconsControlle);
        Wheel(-1);
        Assert.Equal(StateIcons.SWORD, wheel.iconsControlle);
        Wheel(-1);
        Assert.Equal(0, wheel.fov);
        Wheel(1, 8);
        Assert.Equal(StateIcons.ENERGY, wheel.iconsControlle);
        Assert.Equal(6, wheel.fov);
    }

    [Fact]
    public void Tab_draws_and_puts_away_the_sword_locking_input_while_the_clip_plays()
    {
        Host.Axis("Vertical", 1);
        // Tab is pressed while holding forward. One frame later z has not changed, because input
        // is locked until isEquipPlayer clears.
        Host.Press(KeyCode.Tab);
        Host.Frame();
        float z = Position("Player").z;
        Assert.True(Player.isEquipPlayer);
        Host.Frame();
        Assert.Equal(z, Position("Player").z);
        Host.Axis("Vertical", 0);
        Wait(0.1f);
        Assert.False(Player.isEquipPlayer);
        Assert.Equal(playerState.ARMED, Player.playState);
        // The sword sets StardPlayer 1. The loop below expects 2 to 4 for the bow, axe and
        // pickaxe.
        Assert.Equal(0, Param("Player", "StardEquip"));
        Assert.Equal(1, Param("Player", "StardPlayer"));
        Assert.True(Active("HeldSwordModel") && Active("HeldShield"));
        Assert.False(Active("StowedSwordModel") || Active("StowedShield"));
        Wheel(1);
        Assert.Equal(StateIcons.SWORD, Get<SystemControlleArms>("WeaponWheel").iconsControlle);

        Key(KeyCode.Tab);
        Assert.Equal(playerState.UNARMED, Player.playState);
        Assert.Equal(1, Param("Player", "StardEquip"));
        Assert.True(Active("StowedSwordModel") && Active("StowedShield"));
        Assert.False(Active("HeldSwordModel") || Active("HeldShield"));
    }

    [Fact]
    public void Bow_axe_and_pickaxe_each_show_their_own_held_model()
    {
        string[] models = { "HeldBowModel", "HeldAxeModel", "HeldPickaxeModel" };
        int[] types = { 2, 3, 4 };
        for (int i = 0; i < 3; i++)
        {
            Wheel(1);
            Key(KeyCode.Tab);
            Assert.True(Active(models[i]));
            Assert.Equal(types[i], Param("Player", "StardPlayer"));
            Key(KeyCode.Tab);
            Assert.False(Active(models[i]));
        }
    }

    [Fact]
    public void A_sword_hit_damages_what_is_in_reach()
    {
        // At (12, -1.5) the slime is in reach, and one swing leaves its HP at 5 and emits one
        // slash particle.
        Put("Player", 12, -1.5f);
        Key(KeyCode.Tab);
        Fire();
        Assert.Equal(5, Get<SlimeAI>("Slime").HP);
        Assert.Equal(1, Host.Emitted(Get<ParticleSystem>("SlashFx")));
        Assert.Contains("AttackClip", Sounds);
    }

    [Fact]
    public void The_bow_shoots_an_arrow_that_hits_and_spends_one()
    {
        Put("Player", 12, -5);
        Wheel(1);
        Key(KeyCode.Tab);
        // The arrow exists 0.1 s after the shot. By 0.5 s it has left the slime at 15 HP and
        // arrows at 2, with one load freed, and it is removed within three more seconds.
        Fire(0.1f);
        Assert.Equal(1, Count("Arrow(Clone)"));
        Wait(0.5f);
        Assert.Equal(2, Stats.numberArrows);
        Assert.Equal(101, Stats.maximumPlayerLoad);
        Assert.Equal(15, Get<SlimeAI>("Slime").HP);
        Wait(3);
        Assert.Equal(0, Count("Arrow(Clone)"));
    }

    [Fact]
    public void With_no_arrows_the_bow_does_not_fire()
    {
        Stats.numberArrows = 0;
        Wheel(1);
        Key(KeyCode.Tab);
        Fire();
        // Attack is never set, so Param finds no value and returns null.
        Assert.Null(Param("Player", "Attack"));
        Assert.Equal(0, Count("Arrow(Clone)"));
    }

    [Fact]
    public void The_torch_burns_for_its_lifetime_then_is_put_away_spending_one()
    {
        // Four ticks reach the torch. The player is still armed at 14.5 s and unarmed by 15.5 s,
        // with one of the two torches spent and one load freed.
        Wheel(1, 4);
        Key(KeyCode.Tab);
        Assert.Equal(playerState.ARMED, Player.playState);
        Assert.True(Active("HeldTorchModel"));
        Wait(14.5f);
        Assert.Equal(playerState.ARMED, Player.playState);
        Wait(1);
        Assert.Equal(playerState.UNARMED, Player.playState);
        Assert.False(Active("HeldTorchModel"));
        Assert.Equal(1, Stats.numberTorches);
        Assert.Equal(101, Stats.maximumPlayerLoad);

        // A night volume at full weight is enough for TorchLight to be active a frame later.
        Get<UnityEngine.Rendering.PostProcessing.PostProcessVolume>("NightVolume").weight = 1;
        Wait(0.02f);
        Assert.True(Active("TorchLight"));
    }

    [Fact]
    public void A_torch_put_away_by_hand_is_spent_once_and_none_left_means_nothing()
    {
        Wheel(1, 4);
        Key(KeyCode.Tab);
        // Putting the torch away by hand spends it once, and waiting past the burn time spends no
        // second torch.
        Key(KeyCode.Tab);
        Assert.Equal(playerState.UNARMED, Player.playState);
        Assert.Equal(1, Stats.numberTorches);
        Wait(16);
        Assert.Equal(1, Stats.numberTorches);

        Stats.numberTorches = 0;
        Key(KeyCode.Tab);
        Assert.Equal(playerState.UNARMED, Player.playState);
        Assert.False(Active("HeldTorchModel"));
    }

    [Fact]
    public void Drinking_a_health_potion_heals_a_quarter_once_per_potion()
    {
        // The hit leaves 50 of 150 life. The potion heals 37, a quarter of 150 rounded down,
        // giving 87; it uses the only potion and frees one load. A second Tab has nothing to
        // drink.
        Call("Player", "GetHit", 100);
        Wheel(1, 5);
        Key(KeyCode.Tab);
        Assert.Equal(87, Stats.lifePlayer);
        Assert.Equal(87, Slider("HealthSlider"));
        Assert.Equal(0, Stats.amountHealthPotions);
        Assert.Equal(101, Stats.maximumPlayerLoad);
        Key(KeyCode.Tab);
        Assert.Equal(87, Stats.lifePlayer);
    }

    [Fact]
    public void A_drink_spends_one_potion_of_the_kind_it_began_with()
    {
        Call("Player", "GetHit", 100);
        Wheel(1, 5);
        // A second Tab 0.02 s into the drink starts no new drink, so one potion goes.
        Key(KeyCode.Tab, 0.02f);
        Key(KeyCode.Tab);
        Assert.Equal(87, Stats.lifePlayer);
        Assert.Equal(0, Stats.amountHealthPotions);

        Stats.amountHealthPotions = 1;
        Stats.amountEnergyPotions = 0;
        // The wheel moves to the energy potion mid-drink, but the health potion is still the one
        // spent. Life rises by 37 to 124, and the load reaches 102 after two potions.
        Key(KeyCode.Tab, 0.02f);
        Wheel(1);
        Wait(0.1f);
        Assert.Equal(124, Stats.lifePlayer);
        Assert.Equal(0, Stats.amountHealthPotions);
        Assert.Equal(0, Stats.amountEnergyPotions);
        Assert.Equal(102, Stats.maximumPlayerLoad);
    }

    [Fact]
    public void An_energy_potion_is_capped_at_the_maximum()
    {
        // The energy potion leaves energy at 125, the starting maximum, rather than above it.
        Call("Player", "GetEnergyPlayer", 10);
        Wheel(1, 6);
        Key(KeyCode.Tab);
        Assert.Equal(125, Stats.energyPlayer);
        Assert.Equal(125, Slider("EnergySlider"));
        Assert.Equal(0, Stats.amountEnergyPotions);
    }

    [Fact]
    public void Pickups_fill_life_and_stock_up_then_vanish()
    {
        Call("Player", "GetHit", 100);
        // The cure pickup at (-8, 10) restores life from 50 to 150 and is removed. The pickup at
        // (-8, 13) raises potions from 1 to 3 and lowers the load from 100 to 98.
        Put("Player", -8, 10);
        Wait(0.1f);
        Assert.Equal(150, Stats.lifePlayer);
        Assert.Null(Find("CurePickup"));
        Assert.Contains("CureClip", Sounds);
        Put("Player", -8, 13);
        Wait(0.1f);
        Assert.Equal(3, Stats.amountHealthPotions);
        Assert.Equal(98, Stats.maximumPlayerLoad);
        // Five arrows take 3 to 8 and the load from 98 to 93. Two potions on 95 give 97, and the
        // load drops to 91.
        Call("Player", "SetPointArrowPlayed", 5);
        Assert.Equal(8, Stats.numberArrows);
        Assert.Equal(93, Stats.maximumPlayerLoad);
        Stats.amountHealthPotions = 95;
        Call("Player", "SetPointHealthPlayed", 2);
        Assert.Equal(97, Stats.amountHealthPotions);
        Assert.Equal(91, Stats.maximumPlayerLoad);
    }

    [Fact]
    public void A_pickup_adds_nothing_when_the_load_is_full()
    {
        // With one free slot, the energy potion pickup is removed but the count stays 1. The torch
        // and arrow grants add nothing, and the load stays 1.
        Stats.maximumPlayerLoad = 1;
        Put("Player", -11, 13);
        Wait(0.1f);
        Assert.Equal(1, Stats.amountEnergyPotions);
        Assert.Null(Find("EnergyPotion"));
        Call("Player", "SetPointTorchesPlayed", 3);
        Assert.Equal(2, Stats.numberTorches);
        Stats.numberArrows = 0;
        Call("Player", "SetPointArrowPlayed", 2);
        Assert.Equal(0, Stats.numberArrows);
        Assert.Equal(1, Stats.maximumPlayerLoad);
    }

    [Fact]
    public void Hits_hurt_and_kill_the_player_then_are_ignored_and_enemies_give_up()
    {
        Call("Player", "GetHit", 20);
        Assert.Equal(130, Stats.lifePlayer);
        Assert.Equal(130, Slider("HealthSlider"));
        Assert.Equal(true, Param("Player", "GetHit"));
        Call("Player", "PointHealThePlayed", 10);
        Assert.Equal(140, Slider("HealthSlider"));
        Call("Slime", "GetHit", 1);
        Assert.Equal(enemyState.FURY, Get<SlimeAI>("Slime").state);

        // The 200-point hit kills the player, flagging the player, its animator and the
        // GameManager. Life reads -70 afterward, so the extra 20-point hit is ignored, and within
        // 0.1 s the slime leaves FURY.
        Call("Player", "GetHit", 200);
        Assert.True(Player.isDead);
        Assert.Equal(true, Param("Player", "isDead"));
        Assert.True(Get<GameManager>("GameManager").playerIsDead);
        Call("Player", "GetHit", 20);
        Assert.Equal(-70, Stats.lifePlayer);
        Wait(0.1f);
        Assert.Contains(Get<SlimeAI>("Slime").state, new[] { enemyState.IDLE, enemyState.PATROL });
    }

    [Fact]
    public void K_spends_energy_which_locks_at_zero_until_a_refill()
    {
        // K spends 20 energy, taking 125 to 105. From 20, a press empties it and sets
        // isEnergyNull, and a further press leaves 0. After EnergyPlayedComplet, a press gives 105
        // again.
        Key(KeyCode.K);
        Assert.Equal(105, Stats.energyPlayer);
        Assert.Equal(105, Slider("EnergySlider"));
        Stats.energyPlayer = 20;
        Key(KeyCode.K);
        Assert.True(Player.isEnergyNull);
        Key(KeyCode.K);
        Assert.Equal(0, Stats.energyPlayer);
        Call("Player", "EnergyPlayedComplet");
        Key(KeyCode.K);
        Assert.Equal(105, Stats.energyPlayer);
    }

    [Fact]
    public void N_gives_experience_that_raises_levels_and_carries_the_rest()
    {
        Assert.Equal(150, Stats.maxLife);
        // One press reaches level 12, carrying 950 toward a 1200 threshold. Max life goes from 150
        // to 700 and max energy from 125 to 400, the sliders take the new maxima, and 12 skin
        // points show.
        Key(KeyCode.N);
        Assert.Equal(12, Stats.PlayerLevel);
        Assert.Equal(950, Stats.experience);
        Assert.Equal(1200, Stats.maxLevelExperience);
        Assert.Equal(700, Stats.maxLife);
        Assert.Equal(400, Stats.maxEnergy);
        Assert.Equal(12, Stats.skinPoints);
        Assert.Equal("12", Text("LevelText"));
        Assert.Equal("12", Text("SkinText"));
        Assert.Equal(950, Slider("ExperienceSlider"));
        Assert.Equal(1200, Get<UnityEngine.UI.Slider>("ExperienceSlider").maxValue);
        Assert.Equal(700, Get<UnityEngine.UI.Slider>("HealthSlider").maxValue);
        Assert.Equal(400, Slider("EnergySlider"));
    }

    [Fact]
    public void At_the_level_cap_experience_stops_at_the_threshold()
    {
        // At the level 3 cap, experience stops at the 300 threshold instead of carrying over.
        Stats.maxLevelPlayer = 3;
        Key(KeyCode.N);
        Assert.Equal(3, Stats.PlayerLevel);
        Assert.Equal(300, Stats.experience);
        Assert.Equal(300, Slider("ExperienceSlider"));
    }
}
