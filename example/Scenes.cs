// The host's part: the two scenes (what the scene files and prefabs would hold) and the clip
// tables (the events that the animation clips send). Missing art is plain placeholder objects.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Layer numbers double as bit positions in the hit masks below: 1 &lt;&lt; 9 is 512 and 1
    /// &lt;&lt; 10 is 1024, so a mask of enemies and breakables is 1536.
    /// </summary>
    public const int PlayerLayer = 8, EnemyLayer = 9, BreakableLayer = 10, TreeLayer = 11;
    /// <summary>
    /// The order is relied on below: icons and held and stowed slots follow it by index, only the
    /// Sword icon starts active, and Take(4) and Take(5) pick the first four or five items.
    /// </summary>
    static readonly string[] Items = { "Sword", "Bow", "Axe", "Pickaxe", "Torch", "Healing", "Energy" };

    /// <summary>
    /// Program sets this as the host's scene builder: index 0 builds the main menu, and any other
    /// index builds the level.
    /// </summary>
    public static void Build(int index)
    {
        if (index == 0)
            Menu(new GameObject("MainMenu"), "Menu", ControlMenuFuntions.MENU);
        else
            Level();
    }

    /// <summary>
    /// The new object takes its parent's position at creation time plus x and z; for a parent at
    /// (0, 0, 20), x = -3 gives (-3, 0, 20). Passing false for active builds it switched off.
    /// </summary>
    static GameObject Make(string name, float x = 0, float z = 0, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.position = (parent == null ? new Vector3() : parent.transform.position) + new Vector3(x, 0, z);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// In the engine loop, only a trigger meeting another object's non-trigger collider sends
    /// messages, which is why objects that sense others get both kinds.
    /// </summary>
    static Collider Sphere(GameObject g, float radius, bool trigger = false)
    {
        var c = g.AddComponent<Collider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };
    static TextMeshProUGUI Text(string name, GameObject parent) => Make(name, parent: parent).AddComponent<TextMeshProUGUI>();
    static ParticleSystem Fx(string name, GameObject parent) => Make(name, parent: parent).AddComponent<ParticleSystem>();
    /// <summary>
    /// Red at 0 and green at 1, so a full bar shows green and an empty one red.
    /// </summary>
    static Gradient Fade() => new Gradient { colorKeys = new[] { new GradientColorKey(Color.red, 0), new GradientColorKey(Color.green, 1) } };

    /// <summary>
    /// The slider and the fill image share one object; callers deconstruct the pair straight into a
    /// script's slider and fill fields.
    /// </summary>
    static (Slider, Image) Bar(string name, GameObject parent)
    {
        var g = Make(name, parent: parent);
        return (g.AddComponent<Slider>(), g.AddComponent<Image>());
    }

    /// <summary>
    /// Sets a non-public instance field by its exact name; a misspelt name makes GetField return
    /// null and SetValue throw, which stops the scene build.
    /// </summary>
    static void SetPrivate(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>Rows "trigger|events" or "trigger|Param=1,2|events": the clip's events, by name.</summary>
    static Animator Clips(GameObject g, params string[] rows)
    {
        var anim = g.AddComponent<Animator>();
        var table = rows.Select(r => r.Split('|')).ToArray();
        // Each row splits on '|' into the clip name, an optional condition and the space-separated
        // events. A two-part row always matches its clip. A three-part row matches only when the
        // named parameter is set and its text equals one of the listed values, so with StardPlayer
        // at 4 the row "Attack|StardPlayer=3,4|..." matches. The events of every matching row are
        // sent in row order.
        Host.Clips(anim, (name, p) => table
            .Where(r => r[0] == name && (r.Length == 2 || p.TryGetValue(r[1].Split('=')[0], out var v) && r[1].Split('=')[1].Split(',').Contains(v.ToString())))
            .SelectMany(r => r[r.Length - 1].Split(' ')).ToArray());
        return anim;
    }

    /// <summary>A MenuControlle with its panels, and PauseOptionsControlle on its options panel.</summary>
    static MenuControlle Menu(GameObject root, string prefix, ControlMenuFuntions mode)
    {
        var menu = root.AddComponent<MenuControlle>();
        menu.controlleFuntions = mode;
        // The root is itself the menu object, so hiding menuPause also hides every panel below it.
        menu.menuPause = root;
        menu.menuControlleBase = Make(prefix + "Base", parent: root);
        // The quit, restart, extra and options panels start hidden; only the base panel and the
        // logo start shown.
        menu.menuQuitGame = Make(prefix + "Quit", parent: root, active: false);
        menu.menuRestartGame = Make(prefix + "Restart", parent: root, active: false);
        menu.menuExtra = Make(prefix + "Extra", parent: root, active: false);
        menu.logoGame = Make(prefix + "Logo", parent: root);
        menu.menuOptions = Make(prefix + "Options", parent: root, active: false);
        var options = menu.menuOptions.AddComponent<PauseOptionsControlle>();
        options.audioMixer = new AudioMixer { name = "MusicMixer" };
        options.audioMixerSFX = new AudioMixer { name = "SfxMixer" };
        var dropdown = Make(prefix + "Resolutions", parent: menu.menuOptions);
        options.resolutionsDropdown = dropdown.AddComponent<TMP_Dropdown>();
        options.resolutionsDropdown.captionText = dropdown.AddComponent<TextMeshProUGUI>();
        options.OptionsMenu = menu.menuOptions;
        options.PauseMenu = menu.menuControlleBase;
        return menu;
    }

    /// <summary>
    /// Every enemy gets a solid body of radius 0.5, a trigger of radius sight for noticing other
    /// colliders, a NavMeshAgent, a particle system that callers fetch with GetComponent, and a
    /// hit-box child placed reach units ahead along z.
    /// </summary>
    static GameObject Enemy(string name, float x, float z, float sight, string hitBox, float reach)
    {
        var g = Make(name, x, z);
        g.layer = EnemyLayer;
        Sphere(g, 0.5f);
        Sphere(g, sight, true);
        g.AddComponent<NavMeshAgent>();
        g.AddComponent<ParticleSystem>();
        // The hit-box name must be unique in the scene, since callers find it again by name with
        // GameObject.Find.
        Make(hitBox, 0, reach, g);
        return g;
    }

    static SlimeAI Slime(string name, float x, float z)
    {
        var g = Enemy(name, x, z, 3, name + "HitBox", 0.6f);
        Clips(g, "Attack|EventDamageSlime");
        var slime = g.AddComponent<SlimeAI>();
        slime.isStatePlay = true;
        slime.fxHit = g.GetComponent<ParticleSystem>();
        slime.hitBox = GameObject.Find(name + "HitBox").transform;
        return slime;
    }

    /// <summary>
    /// A cure kind makes a PlayerCure of that kind; null makes a potion of the given model, which
    /// defaults to a health drink and is ignored when a cure kind is given.
    /// </summary>
    static GameObject Pickup(string name, float x, float z, TipoPostions? cure, PotionsModelos potion = PotionsModelos.HEALTHDRINK)
    {
        var g = Make(name, x, z);
        Sphere(g, 0.5f, true);
        if (cure is TipoPostions kind)
        {
            var c = g.AddComponent<PlayerCure>();
            c.Tipodeelement = kind;
            c.AudioCure = Clip("CureClip");
        }
        else
        {
            var p = g.AddComponent<PotionsControlleGame>();
            p.tipodepotions = potion;
            p.AudioFire = Clip("PotionClip");
            p.postionsHealth = 2;
        }
        return g;
    }

    /// <summary>
    /// The sound carrier is built outside Make, so it has no parent or offset; it is handed to the
    /// host as a prefab, and the returned object is what callers store as gameSound.
    /// </summary>
    static GameObject Sound(string name)
    {
        var g = new GameObject(name);
        g.AddComponent<AudioSource>().clip = Clip(name + "Clip");
        return Host.Prefab(g);
    }

    static void Level()
    {
        // Prefabs, kept out of the scene.
        var arrow = new GameObject("Arrow");
        arrow.AddComponent<ArrowShotScript>();
        arrow.AddComponent<Rigidbody>();
        Sphere(arrow, 0.2f, true);
        Host.Prefab(arrow);
        // A complete slime is built, with its hit box and clip table, under a name distinct from
        // the scene slime's so the hit-box names don't clash, and only then turned into a prefab.
        var slimePrefab = Host.Prefab(Slime("SpawnedSlime", 0, 0).gameObject);
        var dropItems = new[] { Host.Prefab(Pickup("DropPotion", 0, 0, null)), Host.Prefab(Pickup("DropCure", 0, 0, TipoPostions.CURA)) };

        // Player.
        var player = Make("Player");
        player.tag = "Player";
        // Layer 8 is the single bit, 256, in the slime and orc hit masks.
        player.layer = PlayerLayer;
        player.AddComponent<CharacterController>();
        // The equip clip's events depend on StardEquip: at 0 it sends the sword, shield and
        // general equip events, and at 2, 4 or 6 it sends no shield event; 1, and 3 or 5, mirror
        // these for unequipping. The attack events depend on StardPlayer in the same way, and a
        // value matched by no row sends nothing.
        Clips(player,
            "isEquip|StardEquip=0|EventEquipPlayerSword EventEquipPlayerShilder EventEquipPlayer",
            "isEquip|StardEquip=2,4,6|EventEquipPlayerSword EventEquipPlayer",
            "isEquip|StardEquip=1|EventUnequipPlayerSword EventUnequipPlayerShilder EventUnequipPlayer",
            "isEquip|StardEquip=3,5|EventUnequipPlayerSword EventUnequipPlayer",
            "Attack|StardPlayer=1|AttackParticularEvents EventDanoPlayer AttackIsDone",
            "Attack|StardPlayer=2|EventEquipPlayerShilder EventUnequipPlayerShilder AttackIsDone",
            "Attack|StardPlayer=3,4|AttackParticularEvents02 EventDanoPlayer AttackIsDone",
            "Attack|StardPlayer=5|AttackTorchEvents EventDanoPlayer AttackIsDone",
            "isDrink|EventEquipPlayerSword DrinkPostions EventUnequipPlayerSword EventUnequipPlayer",
            "Iswalk|EventWalkPlayer");
        var control = player.AddComponent<Myplayercontrolle>();
        var equip = player.AddComponent<SetEquipment>();
        // A tagged child with its own solid sphere, so trigger zones can meet the player through
        // an object tagged "Can Trigger".
        var canTrigger = Make("CanTrigger", parent: player);
        canTrigger.tag = "Can Trigger";
        Sphere(canTrigger, 0.3f);
        control.hitBox = Make("PlayerHitBox", 0, 1, player).transform;
        control.arrowShotBridge = Make("ArrowBridge", 0, 0.8f, player).transform;
        control.particla = new[] { Fx("SlashFx", player), Fx("SlashFx02", player) };
        // 1536: the enemy and breakable layers; the player system gets the same value below.
        control.hitmask = (1 << EnemyLayer) | (1 << BreakableLayer);
        control.audioAttackPlayer = Clip("AttackClip");
        control.audioDanoPlayer = Clip("HurtClip");
        control.audioDeadPlayer = Clip("DeathClip");
        control.audioWalkPlayer = new[] { Clip("StepClip1"), Clip("StepClip2") };
        equip.audioEquipPlayer = Clip("EquipClip");
        equip.audioUnequipPlayer = Clip("UnequipClip");
        equip.audioShilderPlayer = Clip("ShieldClip");
        equip.audioUnshildePlayer = Clip("UnshieldClip");
        // Seven held groups, one per item in Items order, each with a model child; the shield
        // hangs under the sword group and the arrow under the bow group.
        equip.setgroupArmsEQ = Items.Select(i => Make("Held" + i, parent: player)).ToArray();
        equip.setSwordEQ = equip.setgroupArmsEQ.Select(g => Make(g.name + "Model", parent: g)).ToArray();
        equip.setShilderEQ = new[] { Make("HeldShield", parent: equip.setgroupArmsEQ[0]), Make("HeldArrow", parent: equip.setgroupArmsEQ[1]) };
        equip.setgroupArmsUE = Items.Select(i => Make("Stowed" + i, parent: player)).ToArray();
        // There are also seven stowed groups, but only the first four (Sword, Bow, Axe, Pickaxe)
        // get model children, and the stowed shield hangs under the stowed sword.
        equip.setSwordUE = equip.setgroupArmsUE.Take(4).Select(g => Make(g.name + "Model", parent: g)).ToArray();
        equip.setShilderUE = Make("StowedShield", parent: equip.setgroupArmsUE[0]);

        // Torch light and day and night.
        var dayNight = Make("DayNight").AddComponent<DayNightScript>();
        dayNight.timeDisplay = Text("ClockText", dayNight.gameObject);
        dayNight.ppv = Make("NightVolume", parent: dayNight.gameObject).AddComponent<PostProcessVolume>();
        dayNight.ppv02 = Make("DuskVolume", parent: dayNight.gameObject).AddComponent<PostProcessVolume>();
        dayNight.dayDisplay = new[] { Make("DayIcon", parent: dayNight.gameObject), Make("NightIcon", parent: dayNight.gameObject) };
        dayNight.tick = 60;
        dayNight.hours = 8;
        var fire = Make("Torchlight").AddComponent<NewFirelight>();
        // The torch light shares the night volume with the day and night script rather than having
        // its own.
        fire.ppv = dayNight.ppv;
        fire.player = player;
        fire.lights = Make("TorchLight", parent: fire.gameObject);
        control.fireLight = fire.gameObject;

        // HUD, inventory and pause menu.
        var hud = Make("HUD");
        var health = hud.AddComponent<HealthBar>();
        (health.slider, health.fill) = Bar("HealthSlider", hud);
        (health.sliderEnergy, health.fillEnergy) = Bar("EnergySlider", hud);
        health.gradient = Fade();
        health.gradientEnergy = Fade();
        var level = hud.AddComponent<NivelBarControlle>();
        (level.slider, level.fill) = Bar("ExperienceSlider", hud);
        level.gradient = Fade();
        level.nivelDisplay = Text("LevelText", hud);
        level.skinDisplay = Text("SkinText", hud);
        // One icon per item, with only the Sword icon active at first; the weapon wheel is given
        // this array.
        var icons = Items.Select(i => Make("Icon" + i, parent: hud, active: i == "Sword")).ToArray();

        // The inventory root starts hidden and is shared: the weapon script's private
        // menuInventario and the player system's menuInventario hold the same object.
        var inventory = Make("Inventory", active: false);
        var weapons = inventory.AddComponent<WeaponNivelControlle>();
        weapons.nivelDisplay = Text("WeaponLevelText", inventory);
        weapons.NomeDisplay = Text("WeaponNameText", inventory);
        weapons.nivelMaxDisplay = Text("WeaponMaxText", inventory);
        weapons.DamegaDisplay = Text("WeaponDamageText", inventory);
        (weapons.slider, weapons.fill) = Bar("WeaponSlider", inventory);
        weapons.gradient = Fade();
        SetPrivate(weapons, "objInventario", Make("InventoryModels", parent: inventory));
        SetPrivate(weapons, "menuInventario", inventory);
        SetPrivate(weapons, "objMaxControlle", Make("WeaponMax", parent: inventory));
        SetPrivate(weapons, "objControlleEQ", Items.Take(5).Select(i => Make("Show" + i, parent: inventory)).ToArray());
        // The pause menu is a second Menu in pause mode, built on a hidden root; that root is also
        // the player system's menuPause.
        var pause = Menu(Make("PauseMenu", active: false), "Pause", ControlMenuFuntions.PAUSE);

        var system = Make("PlayerSystem").AddComponent<SystemControllePlayer>();
        system.hitmask = control.hitmask;
        system.weaponsLevel = 6;
        system.isBow = system.isAxe = system.isPickaxe = system.isTorch = true;
        system.numberArrows = 3;
        system.numberTorches = 2;
        system.amountHealthPotions = 1;
        system.amountEnergyPotions = 1;
        system.arrowsObjects = arrow;
        system.menuInventario = inventory;
        system.menuPause = pause.gameObject;
        var wheel = Make("WeaponWheel").AddComponent<SystemControlleArms>();
        wheel.playerWeaponIcons = icons;

        var camera = Make("MainCamera", 0, -10);
        // The camera starts at (0, 10, -10), and CameraFollow is given a separate offset of (0, 8,
        // -6) from the player.
        camera.transform.position += new Vector3(0, 10, 0);
        wheel.mainCamera = camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraFollow>();
        follow.target = player.transform;
        follow.offset = new Vector3(0, 8, -6);

        var audio = Make("AudioControlle").AddComponent<audiocontrolle>();
        audio.audioSourcedefundo = audio.gameObject.AddComponent<AudioSource>();
        audio.audioSourceSFX = audio.gameObject.AddComponent<AudioSource>();
        audio.audioClipdefundo = Clip("ThemeClip");
        audio.LookControlle = true;

        // Shared settings.
        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.cores = new[] { new Color(1, 1, 1), Color.red };
        manager.player = player.transform;
        // Three waypoints near the scene slime at (12, 0): (12, 4), (15, 2) and (15, -2), as x and
        // z.
        manager.slimeWayPoint = new[] { Make("Waypoint1", 12, 4).transform, Make("Waypoint2", 15, 2).transform, Make("Waypoint3", 15, -2).transform };
        manager.distanceToAttackSlime = 1;
        manager.distanceToAttackOrc = 1;
        manager.distanceToAttackBoss = 1.5f;
        // The slime and orc masks hold only the player layer, 256; the boss mask adds the tree
        // layer, 256 + 2048 = 2304.
        manager.slimeHitmask = manager.orcHitmask = 1 << PlayerLayer;
        manager.bossHitmask = (1 << PlayerLayer) | (1 << TreeLayer);

        // Enemies.
        Slime("Slime", 12, 0);
        var orcObject = Enemy("Orc", -12, 0, 3, "OrcHitBox", 0.6f);
        Clips(orcObject, "Attack|EventDamageOrcNormal", "Swing Attack|EventDamageOrcBig");
        var orc = orcObject.AddComponent<OrcNormalAI>();
        orc.fxHit = orcObject.GetComponent<ParticleSystem>();
        orc.hitBox = GameObject.Find("OrcHitBox").transform;

        var bossObject = Enemy("RedOrcBoss", 0, -28, 3, "BossHitBox", 1);
        bossObject.tag = "Boss";
        // The boss attack events depend on TiposDeAtaque: 1 and 3 send their particle and damage
        // events, 2 or 4 send only the tree event, and any other value sends nothing. Both hit
        // clips send DAMAGE whatever the parameters.
        Clips(bossObject,
            "Attack|TiposDeAtaque=1|EventParticlesHitBoss EventDamageBoss",
            "Attack|TiposDeAtaque=3|EventParticlesHit02Boss EventParticlesExplosions EventDamageBossBig",
            "Attack|TiposDeAtaque=2,4|EventDamageTree",
            "Gethit|DAMAGE", "GetHitLeve|DAMAGE");
        var boss = bossObject.AddComponent<OrcRedBossAI>();
        boss.HP = 100;
        boss.fxHit = bossObject.GetComponent<ParticleSystem>();
        boss.hitBox = GameObject.Find("BossHitBox").transform;
        boss.hitRange = 3;
        boss.hitBox2 = Make("BossHitBox2", 0, 1.5f, bossObject).transform;
        boss.hitRange2 = 2;
        boss.fxHitAttack = Fx("BossAttackFx", bossObject);
        boss.fxHitAttack2 = Fx("BossAttackFx2", bossObject);
        boss.particlePosition = Make("BossExplosionPoint", 0, 2, bossObject).transform;
        var explosion = new GameObject("Explosion");
        explosion.AddComponent<ParticleSystem>();
        boss.particleSystemBoss = Host.Prefab(explosion);
        boss.bossBody = Make("BossBody", parent: bossObject);
        boss.bossBody.AddComponent<Renderer>();
        var bossValues = bossObject.AddComponent<SystemBoss>();
        bossValues.health = bossValues.healthMax = 100;

        var sentryObject = Enemy("Sentry", -12, -12, 3, "SentryDamagePoint", 1);
        Clips(sentryObject, "Attak01|EventAttackEnemy");
        var sentry = sentryObject.AddComponent<MyEnemyControlle>();
        sentry.vidaMax = 50;
        sentry.pointdano = GameObject.Find("SentryDamagePoint");
        sentry.zonadono = Host.Prefab(new GameObject("DamageZone"));

        // Boss room; the camera zone comes first, so that it hears of the player first.
        var cameras = Make("CameraZone", 0, 20).AddComponent<DymCameras>();
        Sphere(cameras.gameObject, 5, true);
        cameras.CamA = Make("CamA");
        cameras.CamB = Make("CamB", active: false);
        cameras.Camextras = new[] { Make("BossCam", active: false) };
        foreach (var cam in new[] { cameras.CamA, cameras.CamB, cameras.Camextras[0] })
            cam.AddComponent<Camera>();
        var room = Make("BossRoom", 0, 20).AddComponent<AxtiveBoss>();
        Sphere(room.gameObject, 2, true);
        room.bossIA = bossObject;
        room.sentyEnmey = new[] { Make("Guardian1", -3, 23), Make("Guardian2", 3, 23) };
        foreach (var guardian in room.sentyEnmey)
        {
            guardian.AddComponent<Animator>();
            // Each guardian's EnemySentry points back at its own object, which also carries its
            // Animator.
            guardian.AddComponent<EnemySentry>().enemyControlle = guardian;
        }
        var spawner = Make("Spawner", 0, 24).AddComponent<SpawnarEnemy>();
        // The spawner's only entry is the slime prefab, with spawn points at (-4, 27) and (4, 27).
        spawner.EnemyBoss = new[] { slimePrefab };
        spawner.positions = new[] { Make("SpawnPoint1", -4, 27).transform, Make("SpawnPoint2", 4, 27).transform };

        // Things to break, the door and the pickups.
        var grass = Make("Grass", 3, 3);
        grass.AddComponent<Grass>().fxHit = grass.AddComponent<ParticleSystem>();
        var grassNix = Make("GrassNix", -3, 3);
        grassNix.transform.localScale = new Vector3(1.2f, 1.6f, 1.2f);
        // ZendaNix.Grass is a different class from the global Grass above, though both get fxHit
        // set the same way.
        grassNix.AddComponent<ZendaNix.Grass>().fxHit = grassNix.AddComponent<ParticleSystem>();
        var drop = Make("Drop", 3, -3).AddComponent<SystemDrop>();
        drop.items = dropItems;
        drop.gameSound = Sound("DropSound");
        // All three breakables go on layer 10, inside the player's hit mask, each with a solid
        // sphere of radius 0.5.
        foreach (var breakable in new[] { grass, grassNix, drop.gameObject })
        {
            breakable.layer = BreakableLayer;
            Sphere(breakable, 0.5f);
        }
        var tree = Make("Tree", 0, -20);
        tree.layer = TreeLayer;
        // The tree is on layer 11, which only the boss mask includes, with a wide trigger of
        // radius 3.5 around a solid trunk of 0.5.
        Sphere(tree, 3.5f, true);
        Sphere(tree, 0.5f);
        var treeDamage = tree.AddComponent<TreeDamage>();
        treeDamage.Deadtree = Host.Prefab(new GameObject("DeadTree"));
        var door = Make("DoorTrigger", -5, -5).AddComponent<abrePlat>();
        Sphere(door.gameObject, 1.5f, true);
        // The door object sits two units beyond its trigger along z and is handed to the trigger
        // script as an Animator.
        door.Doors = Make("Door", -5, -7).AddComponent<Animator>();
        door.gameSound = Sound("DoorSound");
        Pickup("CurePickup", -8, 10, TipoPostions.CURA);
        Pickup("EnergyPickup", -11, 10, TipoPostions.ENERGY);
        Pickup("HealthPotion", -8, 13, null);
        Pickup("EnergyPotion", -11, 13, null, PotionsModelos.ENERGYDRINK);
    }
}
