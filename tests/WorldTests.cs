/*
 * Checks the world objects that react to the player's position or to hits. The boss room and
 * camera zone switch among CamA, CamB and BossCam, and the follow camera eases after the player.
 * Grass, drops, trees and the door each react to the player, and the audio controller plays its
 * music and effects. Put moves the player, and waits let the triggers and timed switches run.
 */
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
    [Fact]
    public void The_boss_room_shows_its_camera_then_spawns_enemies_and_wakes_the_guardians_once()
    {
        // Entering at z 20 shows the boss camera, and the guardians are awake by 2 s. By 5 s, CamB
        // has taken over and two slimes have spawned, the first found at SpawnPoint1.
        Put("Player", 0, 20);
        Wait(0.1f);
        Assert.True(Active("BossCam"));
        Assert.False(Active("CamA") || Active("CamB"));
        Wait(2);
        Assert.Equal(true, Param("Guardian1", "Active"));
        Assert.Equal(true, Param("Guardian2", "Active"));
        Assert.Equal(0, Count("SpawnedSlime(Clone)"));
        Wait(3);
        Assert.False(Active("BossCam"));
        Assert.True(Active("CamB"));
        Assert.Equal(2, Count("SpawnedSlime(Clone)"));
        Assert.Equal(Position("SpawnPoint1"), Position("SpawnedSlime(Clone)"));

        // Leaving and re-entering replays nothing: no boss camera, still two slimes.
        Put("Player", 0, 10);
        Wait(0.1f);
        Put("Player", 0, 20);
        Wait(6);
        Assert.False(Active("BossCam"));
        Assert.Equal(2, Count("SpawnedSlime(Clone)"));
    }

    [Fact]
    public void The_camera_zone_turns_CamB_on_inside_and_CamA_comes_back_when_left_during_the_boss_camera()
    {
        var zone = Get<DymCameras>("CameraZone");
        Put("Player", 0, 16);
        Wait(0.1f);
        // Stepping out to z 10 during the boss camera clears CanTrigger, so CamA rather than CamB
        // returns when it ends.
        Assert.True(Active("CamB") && zone.CanTrigger);
        Put("Player", 0, 20);
        Wait(0.1f);
        Assert.True(Active("BossCam"));
        Assert.False(Active("CamB") || Active("CamA"));
        Put("Player", 0, 10);
        Wait(0.1f);
        Assert.False(Active("CamB") || zone.CanTrigger);
        Assert.True(Active("BossCam"));
        Wait(5);
        Assert.False(Active("BossCam"));
        Assert.True(Active("CamA"));
        Assert.False(Active("CamB"));
    }

    [Fact]
    public void The_camera_eases_toward_the_player_and_its_offset()
    {
        Wait(1);
        // The camera settles at the player plus (0, 8, -6). With the player moved to x 8, it
        // covers an eighth of the gap in one frame.
        Assert.InRange((Position("MainCamera") - new Vector3(0, 8, -6)).magnitude, 0, 0.01f);
        Put("Player", 8, 0);
        Host.Frame();
        Assert.InRange(Position("MainCamera").x, 0.99f, 1.01f);
        Wait(1);
        Assert.InRange(Position("MainCamera").x, 7.99f, 8.01f);
    }

    [Fact]
    public void Grass_flattens_once_and_a_drop_leaves_one_item_and_a_sound()
    {
        Put("Player", 3, 1.5f);
        Key(KeyCode.Tab);
        Fire();
        // The first swing squashes the grass, and the second emits 30 particles.
        Assert.Equal("(1.10, 0.55, 1.28)", Find("Grass").transform.localScale.ToString());
        Fire();
        Assert.Equal(30, Host.Emitted(Get<ParticleSystem>("Grass")));

        Put("Player", -3, 1.5f);
        Wait(0.1f);
        Fire();
        Assert.Equal("(1.00, 1.00, 1.00)", Find("GrassNix").transform.localScale.ToString());
        Assert.Equal(10, Host.Emitted(Get<ParticleSystem>("GrassNix")));

        Put("Player", 3, -4.5f);
        Wait(0.1f);
        Fire();
        Assert.Null(Find("Drop"));
        // Exactly one of the two drop kinds appears, so the test holds whichever one it is. The
        // sound object is gone within nine seconds.
        Assert.Equal(1, Count("DropPotion(Clone)") + Count("DropCure(Clone)"));
        Assert.Equal(new[] { "DropSoundClip" }, Host.Played(Get<AudioSource>("DropSound(Clone)")));
        Wait(9);
        Assert.Equal(0, Count("DropSound(Clone)"));
    }

    [Fact]
    public void A_tree_is_replaced_by_its_dead_tree_only_once()
    {
        // Two hits in a row still leave only one dead tree.
        Call("Tree", "GetHitTree", 1);
        Call("Tree", "GetHitTree", 1);
        Wait(0.02f);
        Assert.Null(Find("Tree"));
        Assert.Equal(1, Count("DeadTree(Clone)"));
    }

    [Fact]
    public void The_door_opens_and_closes_with_a_sound_each_time()
    {
        Put("Player", -5, -5);
        Wait(0.1f);
        Assert.Equal(true, Param("Door", "Open"));
        Assert.Equal(new[] { "DoorSoundClip" }, Host.Played(Get<AudioSource>("DoorSound(Clone)")));
        Put("Player", 0, 0);
        Wait(0.1f);
        Assert.Equal(false, Param("Door", "Open"));
        // Opening and closing each create their own sound object, which plays the clip once.
        Assert.Equal(2, Count("DoorSound(Clone)"));
        Assert.All(Host.Objects, g => Assert.True(g.name != "DoorSound(Clone)" || Host.Played(g.GetComponent<AudioSource>()).Count == 1));
    }

    [Fact]
    public void Background_music_loops_and_effects_play_as_one_shots()
    {
        var audio = Get<audiocontrolle>("AudioControlle");
        Assert.Equal(new[] { "ThemeClip" }, Host.Played(audio.audioSourcedefundo));
        Assert.True(audio.audioSourcedefundo.loop);
        Key(KeyCode.Tab);
        Key(KeyCode.Tab);
        // Equip and shield clips play first, then unequip and unshield, all on the effects source.
        Assert.Equal("EquipClip,ShieldClip,UnequipClip,UnshieldClip", Sounds);
    }
}
