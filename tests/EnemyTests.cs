/*
 * These tests drive the enemy AIs (slime, orc, red orc boss and sentry) through the helpers they
 * inherit from Play. Each test places the player, advances game time and then checks the enemy's
 * state, its animator parameters, the clones it spawned and the player's life in Stats. The
 * asserted positions, time windows and life totals depend on the scene the tests start from and on
 * the GameManager's settings. Most tests change those settings in place or feed input through
 * Host.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
    /// <summary>
    /// Looked up again on every access, so each read shows the slime's state after the frames run
    /// so far.
    /// </summary>
    SlimeAI Slime => Get<SlimeAI>("Slime");

    [Fact]
    public void A_slime_that_sees_the_player_chases_winds_up_and_hurts_it()
    {
        Put("Player", 12, -2.5f);
        Wait(0.1f);
        Assert.Equal(enemyState.ALERT, Slime.state);
        Wait(5);
        Assert.Equal(enemyState.FOLLOW, Slime.state);
        Wait(1);
        // With the player at z = -2.5, a slime z between -1.6 and -1.4 shows that it closed in and
        // stopped about one unit short.
        Assert.InRange(Position("Slime").z, -1.6f, -1.4f);
        // Still 150: being in reach does not hurt the player by itself. The first 10 points are
        // lost only once the wind-up ends in the Attack trigger, bringing life to 140.
        Assert.Equal(150, Stats.lifePlayer);
        Wait(5);
        Assert.Equal(true, Param("Slime", "Attack"));
        Assert.Equal(140, Stats.lifePlayer);
    }

    [Fact]
    public void A_wind_up_cut_short_by_a_hit_or_by_the_player_stepping_away_is_wound_up_again()
    {
        Put("Player", 12, -2.5f);
        Wait(7);
        Call("Slime", "GetHit", 1);
        Wait(6);
        // Only one 10-point hit so far, although the slime had been close for 7 s before the hit;
        // the hit restarted its wind-up.
        Assert.Equal(140, Stats.lifePlayer);
        Wait(2);
        // Axis values stay set from frame to frame until changed, unlike pressed keys, so the
        // player keeps walking for the whole 5 s and the axis has to be set back to 0.
        Host.Axis("Vertical", -1);
        Wait(5);
        Host.Axis("Vertical", 0);
        Wait(6);
        // 150 - 10 - 10 = 130: a second full wind-up was needed after the player stepped away and
        // came back.
        Assert.Equal(130, Stats.lifePlayer);
    }

    [Fact]
    public void A_calm_slime_idles_then_patrols_over_the_waypoints()
    {
        var seen = new HashSet<enemyState>();
        // The loop is capped at 1000 frames, 20 s of game time at 0.02 s a frame, and stops as
        // soon as PATROL appears.
        for (int i = 0; i < 1000 && !seen.Contains(enemyState.PATROL); i++)
        {
            Host.Frame();
            seen.Add(Slime.state);
        }
        Assert.Contains(enemyState.IDLE, seen);
        Assert.Contains(enemyState.PATROL, seen);
        var target = Get<UnityEngine.AI.NavMeshAgent>("Slime").destination;
        // Vector3 does not override Equals, so this compares x, y and z exactly; the destination
        // must be a waypoint's position copied unchanged.
        Assert.Contains(target, System.Array.ConvertAll(Get<GameManager>("GameManager").slimeWayPoint, w => w.position));
        Wait(3);
        Assert.NotEqual(12f, Position("Slime").x);
    }

    [Fact]
    public void A_slime_explores_where_the_player_left_is_furious_when_hit_and_dies_once()
    {
        Put("Player", 12, -2.5f);
        Wait(0.1f);
        // Moving the player to z = -8 after the slime saw it; the slime should then head to that
        // last place rather than keep following.
        Put("Player", 12, -8);
        Wait(5);
        Assert.Equal(enemyState.EXPLORE, Slime.state);
        Assert.Equal(-8f, Get<UnityEngine.AI.NavMeshAgent>("Slime").destination.z);

        Call("Slime", "GetHit", 10);
        Assert.Equal(enemyState.FURY, Slime.state);
        Assert.Equal(true, Param("Slime", "Gethit"));
        // 10 + 20 points of damage kill the slime. The third hit, after death, must leave HP at 0
        // and not start another death.
        Call("Slime", "GetHit", 20);
        Assert.Equal(true, Param("Slime", "Die"));
        Call("Slime", "GetHit", 20);
        Assert.Equal(0, Slime.HP);
        // Checking at 2.4 s and again at 2.6 s after the death brackets the moment the slime is
        // removed.
        Wait(2.4f);
        Assert.NotNull(Find("Slime"));
        Wait(0.2f);
        Assert.Null(Find("Slime"));
    }

    [Fact]
    public void A_furious_orc_chases_and_hits_with_its_normal_then_its_swing_attack()
    {
        Call("Orc", "OrcControlMethod", true);
        Assert.Equal(enemyState.FURY, Get<OrcNormalAI>("Orc").state);
        Put("Player", -12, -5);
        Wait(7);
        Assert.Equal(true, Param("Orc", "Attack"));
        Assert.Null(Param("Orc", "Swing Attack"));
        // After the first normal attack: 150 - 10 = 140.
        Assert.Equal(140, Stats.lifePlayer);
        Wait(21);
        Assert.Null(Param("Orc", "Swing Attack"));
        // Two more normal hits: 140 - 20 = 120, and still no swing attack.
        Assert.Equal(120, Stats.lifePlayer);
        Wait(1);
        Assert.Equal(true, Param("Orc", "Swing Attack"));
        // The swing attack takes 30 points: 120 - 30 = 90.
        Assert.Equal(90, Stats.lifePlayer);
    }

    [Fact]
    public void With_a_single_waypoint_the_orc_and_the_boss_patrol_to_it_again()
    {
        var waypoint = Find("Waypoint1").transform;
        // With only one waypoint, the next patrol target can only be the one already chosen.
        // Running each control method twice checks that both enemies still patrol and keep that
        // waypoint as their destination.
        Get<GameManager>("GameManager").slimeWayPoint = new[] { waypoint };
        var orc = Get<OrcNormalAI>("Orc");
        var boss = Get<OrcRedBossAI>("RedOrcBoss");
        orc.isStatePlay = boss.isStatePlay = true;
        orc.state = boss.state = enemyState.PATROL;
        for (int i = 0; i < 2; i++)
        {
            Call("Orc", "OrcControlMethod", false);
            Call("RedOrcBoss", "BossControlMethod", false);
        }
        Assert.Equal(enemyState.PATROL, orc.state);
        Assert.Equal(enemyState.PATROL, boss.state);
        Assert.Equal(waypoint.position, Get<UnityEngine.AI.NavMeshAgent>("Orc").destination);
        Assert.Equal(waypoint.position, Get<UnityEngine.AI.NavMeshAgent>("RedOrcBoss").destination);
    }

    [Fact]
    public void The_boss_chases_to_its_stopping_distance_and_strikes_with_attack_type_three_then_one()
    {
        Put("Player", 0, -15);
        Host.Axis("Vertical", -1);
        Host.Frame();
        Host.Axis("Vertical", 0);
        Call("RedOrcBoss", "BossControlMethod", true);
        Wait(11.5f);
        // The player's z minus the boss's z must fall between 1.4 and 1.5, where the boss stops
        // short of the player.
        Assert.InRange(Position("Player").z - Position("RedOrcBoss").z, 1.4f, 1.5f);
        Assert.Equal(3, Param("RedOrcBoss", "TiposDeAtaque"));
        Assert.Equal(1, Count("Explosion(Clone)"));
        Assert.Equal(0, Host.Emitted(Get<ParticleSystem>("BossAttackFx")));
        // Attack type 3 takes 40 points (150 - 40 = 110), and spawns one Explosion clone without
        // emitting BossAttackFx.
        Assert.Equal(110, Stats.lifePlayer);
        Wait(7);
        Assert.Equal(1, Param("RedOrcBoss", "TiposDeAtaque"));
        Assert.Equal(1, Host.Emitted(Get<ParticleSystem>("BossAttackFx")));
        // Attack type 1 then takes 20 points (110 - 20 = 90) and emits BossAttackFx once.
        Assert.Equal(90, Stats.lifePlayer);
    }

    [Fact]
    public void Every_third_hit_is_heavy_and_each_flashes_the_body()
    {
        var body = Get<Renderer>("BossBody").material;
        Call("RedOrcBoss", "GetHit", 1);
        // 0.04 s is two frames of 0.02 s, within the red flash.
        Wait(0.04f);
        Assert.Equal(Color.red, body.color);
        Assert.Equal(true, Param("RedOrcBoss", "GetHitLeve"));
        Assert.Null(Param("RedOrcBoss", "Gethit"));
        Wait(1);
        // The colour comes back to opaque white within a second; the Color constructor's alpha
        // defaults to 1.
        Assert.Equal(new Color(1, 1, 1), body.color);
        Call("RedOrcBoss", "GetHit", 1);
        Assert.Null(Param("RedOrcBoss", "Gethit"));
        Call("RedOrcBoss", "GetHit", 1);
        // Hits 1 and 2 set only GetHitLeve; hit 3 sets Gethit and makes the boss furious.
        Assert.Equal(true, Param("RedOrcBoss", "Gethit"));
        Assert.Equal(enemyState.FURY, Get<OrcRedBossAI>("RedOrcBoss").state);
    }

    [Fact]
    public void The_boss_walking_into_a_tree_attacks_it_and_leaves_a_dead_tree()
    {
        Put("Player", 0, -12);
        Call("RedOrcBoss", "BossControlMethod", true);
        Wait(2);
        Assert.Null(Find("Tree"));
        Assert.Equal(1, Count("DeadTree(Clone)"));
        // Either attack type 2 or 4 is accepted for the attack on the tree.
        Assert.Contains((int)Param("RedOrcBoss", "TiposDeAtaque"), new[] { 2, 4 });
    }

    [Fact]
    public void The_orc_and_the_boss_read_their_own_settings()
    {
        var settings = Get<GameManager>("GameManager");
        settings.bossWaitAlert = 1;
        settings.slimeLookAtSpeed = 50;
        // A look-at speed of 0 for the orc and the boss, while the slime's is 50, shows whether
        // each enemy reads its own setting.
        settings.orcLookAtSpeed = settings.bossLookAtSpeed = 0;
        Put("Player", -12, -2.5f);
        Wait(0.5f);
        Assert.Equal(enemyState.ALERT, Get<OrcNormalAI>("Orc").state);
        // A forward.z of exactly 1 means the orc still faces +z: with speed 0 it has not turned
        // toward the player.
        Assert.Equal(1f, Find("Orc").transform.forward.z);
        Put("Player", 0, -30.5f);
        Wait(0.5f);
        Assert.Equal(1f, Find("RedOrcBoss").transform.forward.z);
        Wait(0.6f);
        // 0.5 + 0.6 = 1.1 s since the boss saw the player, past bossWaitAlert of 1 s, so the alert
        // is over and the boss follows.
        Assert.Equal(enemyState.FOLLOW, Get<OrcRedBossAI>("RedOrcBoss").state);
    }

    [Fact]
    public void The_sentry_alerts_then_attacks_spawning_its_damage_zone()
    {
        Put("Player", -12, -10);
        Wait(0.1f);
        Assert.Equal(enemyState.ALERT, Get<MyEnemyControlle>("Sentry").states);
        Wait(6);
        // The sentry has reached the player's z of -10.
        Assert.InRange(Position("Sentry").z, -10.01f, -9.99f);
        Wait(5);
        Assert.Equal(true, Param("Sentry", "Attak01"));
        Assert.Equal(1, Count("DamageZone(Clone)"));
        // The damage zone is spawned exactly at the SentryDamagePoint object.
        Assert.Equal(Position("SentryDamagePoint"), Position("DamageZone(Clone)"));
    }

    [Fact]
    public void A_sentry_that_sees_the_player_come_back_keeps_following_and_attacks_again()
    {
        Put("Player", -12, -10);
        Wait(10);
        Put("Player", -12, -6);
        Wait(1.5f);
        // 1.5 s after the player returns to z = -6, still only the first damage zone exists.
        Assert.Equal(1, Count("DamageZone(Clone)"));
        Wait(9.5f);
        Assert.Equal(enemyState.FOLLOW, Get<MyEnemyControlle>("Sentry").states);
        // 21 s in, the sentry is still following and has attacked a second time.
        Assert.Equal(2, Count("DamageZone(Clone)"));
    }

    [Fact]
    public void A_calm_sentry_patrols_to_a_waypoint()
    {
        var sentry = Get<MyEnemyControlle>("Sentry");
        // The loop is capped at 2000 frames, 40 s of game time.
        for (int i = 0; i < 2000 && sentry.states != enemyState.PATROL; i++)
            Host.Frame();
        var target = Get<UnityEngine.AI.NavMeshAgent>("Sentry").destination;
        Assert.Contains(target, System.Array.ConvertAll(Get<GameManager>("GameManager").slimeWayPoint, w => w.position));
        Wait(1);
        Assert.NotEqual(-12f, Position("Sentry").x);
    }

    [Fact]
    public void The_player_kills_the_sentry_and_later_hits_do_not_delay_its_removal()
    {
        Put("Player", -12, -13.5f);
        Key(KeyCode.Tab);
        Fire();
        // The first shot sets Dano, the hurt parameter; the second sets Dead.
        Assert.Equal(true, Param("Sentry", "Dano"));
        Fire();
        Assert.Equal(true, Param("Sentry", "Dead"));
        Wait(3);
        Fire();
        // A shot 3 s after the death must not push back the removal, so the sentry is gone 4.6 s
        // after it died.
        Wait(1.6f);
        Assert.Null(Find("Sentry"));
    }
}
