// The host's part of loading the scene "game": creates the game's objects with their fields set as
// the scene's inspector sets them. It holds no game logic.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Crate n's generator type sits at index n - 1. Crate 1 uses BoxGenerator, and crates 2 to 5
    /// use the bGen classes.
    /// </summary>
    static readonly Type[] crateGenerators = { typeof(BoxGenerator), typeof(bGen2), typeof(bGen3), typeof(bGen4), typeof(bGen5) };

    public static void Load() => StandInPlayerLoop.LoadScene("game", Build);

    /// <summary>
    /// The position is set before the active flag. Objects are active unless the caller passes
    /// active: false.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The child is parented first, so z is then an offset in the parent's local space. The wolf's
    /// Mouth, for example, sits 0.5 along the wolf's local z.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(0, 0, z);
        return go;
    }

    /// <summary>
    /// The name "box" + n + n matches the generators' own fallback name and GameController's
    /// name[4] key. The "Boxs" tag lets Crates() and SaveAllItems find the crate.
    /// </summary>
    static GameObject Crate(int n, bool prefab)
    {
        var crate = prefab ? StandInPlayerLoop.Prefab("box" + n + n) : Make("box" + n + n);
        crate.tag = "Boxs";
        // Count picks the band of spots in CrateGenerator.Generate. For crate 3, Count 3 gives
        // first 6 and end 8, so spot 6 or 7 (x -10 or 0). For crate 5 it gives spots 12 to 14. The
        // generator's type is only known at run time, so Count is set by its field name.
        StandInPlayerLoop.SetField(crate.AddComponent(crateGenerators[n - 1]), "Count", n);
        return crate;
    }

    /// <summary>The analytics keys, as the inspector sets them: "iosFree-key" for _iosFreeApiKey.</summary>
    public static void SetApiKeys(LANRIDORFlurry analytics)
    {
        foreach (var key in new[] { "_iosFullApiKey", "_iosFreeApiKey", "_androidGooglePlayApiKey", "_androidAmazonApiKey" })
            StandInPlayerLoop.SetField(analytics, key, key.Substring(1).Replace("ApiKey", "-key"));
    }

    static BotController Bot(GameObject go, BotType type, BotAggressiveness behaviour)
    {
        // The Rigidbody is added before the BotController.
        go.AddComponent<Rigidbody>();
        var bot = go.AddComponent<BotController>();
        bot.Type = type;
        bot.BehaviourType = behaviour;
        // AnimationObject and AttackingPlace default to the bot itself. The wolf replaces both
        // with children.
        bot.AnimationObject = go;
        bot.AttackingPlace = go;
        return bot;
    }

    static void Build()
    {
        var player = Make("Player");
        player.tag = "Player";
        // The player gets the crate opener with countBox 2, and a water-loot button that starts
        // hidden.
        player.AddComponent<AddSurvivalSuitPart>().countBox = 2;
        player.AddComponent<AddWater>().btnWaterLoot = Make("BtnWaterLoot", active: false);
        // The MainCamera tag is what lets Camera.main find this camera.
        Make("Main Camera", 0, 2, -5).AddComponent<Camera>().tag = "MainCamera";
        var follower = Make("Follower").AddComponent<SmoothFollowTarget>();
        follower.target = player.transform;
        follower.height = 0.5f;

        var game = Make("GameController").AddComponent<GameController>();
        game.pltr = player.transform;
        game.boxs = new GameObject[15];
        // Fifteen spots at z 40, with x = 10i - 70, running from -70 to 70. The generators index
        // into these spots up to 14.
        for (int i = 0; i < 15; i++) game.boxs[i] = Make("Spot" + i, 10 * i - 70, 0, 40);
        game.exit = Make("Exit", active: false);
        game.btnBox = Make("BtnBox");
        game.msgBoxEmpty = Make("MsgBoxEmpty", active: false);
        // The same Slot object goes into the inventory and onto the armory slot, so a change made
        // through either one is seen by both.
        var jacket = new Slot { Type = ItemType.Jacket, Count = 1 };
        game.Slots.Add(jacket);
        // The Image is added first, so the ArmoryItemSprite sits beside it on the same object.
        var armory = Make("ArmorySlot").AddComponent<Image>().gameObject.AddComponent<ArmoryItemSprite>();
        armory.Type = ItemType.Jacket;
        armory.slot = jacket;
        Make("ItemsSetup").AddComponent<ItemsSetup>();

        var crates = new GameObject[5];
        var respawn = Make("BoxNewGen").AddComponent<BoxNewGen>();
        // BoxNewGen gets the crates array before it is filled. The array is shared by reference,
        // so the loop below fills the same one.
        respawn.boxes = crates;
        respawn.newBoxes = new GameObject[5];
        respawn.mps = new MapaPosition1[5];
        for (int n = 1; n <= 5; n++)
        {
            crates[n - 1] = Crate(n, false);
            respawn.newBoxes[n - 1] = Crate(n, true);
            // Markers start at y 100. MapaPosition1 keeps that height and follows its crate's x
            // and z.
            respawn.mps[n - 1] = Make("Marker" + n, 0, 100, 0).AddComponent<MapaPosition1>();
            // Each marker follows the crate placed in the scene, not its prefab copy.
            respawn.mps[n - 1].pltr = crates[n - 1].transform;
        }

        var saver = Make("ASaver").AddComponent<ASaver>();
        saver.Save = true;
        saver.timeToSave = 5;
        saver.needload = 1;
        saver.savearea = Make("SaveArea", active: false);
        saver.fillArea = Make("SaveBar").AddComponent<Image>();
        saver.savetext = Make("SaveText").AddComponent<Text>();
        // The Campfire at (3, 0, 3) is the one build, so it is what gets saved as Build0.
        Make("BuildSaver").AddComponent<BuildSaver>().builds.Add(Make("Campfire", 3, 0, 3));

        var analytics = Make("LANRIDORFlurry").AddComponent<LANRIDORFlurry>();
        analytics.appType = AppType.Free;
        SetApiKeys(analytics);

        var day = Make("DayNight").AddComponent<DayNightSurvival>();
        // Starting at 0.49 of the day puts the 0.5 mark 6 s into a 600 s day.
        day.time = 0.49f;

        // The wolf is a prefab. The spawn point instantiates copies of it, and those copies are
        // what land in BotSpawnPoint.Bots.
        var wolf = StandInPlayerLoop.Prefab("Wolf");
        var wolfBot = Bot(wolf, BotType.Ground, BotAggressiveness.Aggressive);
        wolf.AddComponent<AudioSource>();
        wolfBot.WithAnimation = true;
        wolfBot.AnimationObject = Child(wolf, "Model");
        wolfBot.AnimationObject.AddComponent<Animator>();
        wolfBot.AttackingPlace = Child(wolf, "Mouth", 0.5f);
        wolfBot.NightVision = Child(wolf, "NightEyes");
        wolfBot.SoundAttack = new AudioClip { name = "bite" };
        wolfBot.SoundGetHit = new AudioClip { name = "yelp" };
        wolfBot.SoundDeath = new AudioClip { name = "howl" };
        var bar = Child(wolf, "HealthBar").AddComponent<BotHealthBar>();
        bar.BarIndicatorTransform = Child(bar.gameObject, "Indicator").transform;
        bar.BarIndicatorTransform.gameObject.AddComponent<Renderer>();
        bar.BarBackTransform = Child(bar.gameObject, "Back").transform;
        var spawn = Make("WolfSpawn", 15, 0, 0).AddComponent<BotSpawnPoint>();
        spawn.botPrefab = wolf;
        // With maxBots 1 the spawn point keeps at most one wolf listed.
        spawn.maxBots = 1;

        Bot(Make("Deer", -10, 0, 10), BotType.Ground, BotAggressiveness.Weak);
        // The fish's WaterHeight of -1 matches the Water object, which is placed at y -1.
        Bot(Make("Fish", -30, 0, 0), BotType.Fish, BotAggressiveness.Aggressive).WaterHeight = -1;

        // In the stub's layer table, NameToLayer("Water") gives 4.
        Make("Water", 0, -1, 0).AddComponent<GerstnerDisplace>().gameObject.layer = LayerMask.NameToLayer("Water");
        var shore = Make("Shore").AddComponent<Collider>();
        // The shore is tagged botBorder and sits on the Water layer. Program sends it as the
        // trigger for both the player and the wolf.
        shore.tag = "botBorder";
        shore.gameObject.layer = LayerMask.NameToLayer("Water");

        Make("Sparks").AddComponent<ParticleSystem>().gameObject.AddComponent<REmitter>();
        var glass = Make("Glass").AddComponent<Renderer>();
        // The two materials start at the stub's renderQueue of 2000, so Program's printout shows
        // whatever SetRenderQueue changed.
        glass.sharedMaterials = new[] { new Material(), new Material() };
        var queue = glass.gameObject.AddComponent<SetRenderQueue>();
        queue.queue = 3000;
        queue.queues = new[] { 3001, 3002 };
    }
}
