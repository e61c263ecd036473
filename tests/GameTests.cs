// Each feature through the game's own classes, joined as the start joins them (Scene), then the
// rules that the features rest on. The scene and the singletons are one per process: tests run one
// after another, each from a fresh scene.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Loop = UnityEngine.StandInPlayerLoop;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// PlayerPrefs, BotSpawnPoint.Bots, the loop's object list, its exception count and Time.time all
/// outlive a test, so every test begins with Fresh and compares counters as differences.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Seeds handed to Random.InitState just before a crate opens: by the crate theory, seed 1
    /// gives 10 survival suit parts and seed 0 gives none.
    /// </summary>
    const int WinningRoll = 1, LosingRoll = 0;
    GameController game;

    /// <summary>
    /// Order matters. Saved keys are deleted before Load, so crates go into their bands rather than
    /// saved spots. The static bot list is emptied because unloading the scene leaves it filled.
    /// The seed makes placement repeatable. The one Frame sends Start, which LoadScene does not.
    /// </summary>
    void Fresh()
    {
        PlayerPrefs.DeleteAll();
        BotSpawnPoint.Bots.Clear();
        Random.InitState(1);
        Scene.Load();
        game = GameController.Instance;
        Loop.Frame();
    }

    /// <summary>
    /// Searches components of active scene objects only, so prefabs and inactive objects are never
    /// found.
    /// </summary>
    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    static BotController Bot(string name) => GameObject.Find(name).GetComponent<BotController>();
    /// <summary>
    /// Sums every slot of the type, so a stack split over several slots still counts once in total.
    /// </summary>
    int Count(ItemType type) => game.Slots.Where(s => s.Type == type).Sum(s => s.Count);

    static string Output(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    // The player walks to the crate and clicks its button, with the roll seeded.
    void Open(GameObject crate, int roll)
    {
        // One unit along x from the crate, so that crate is the nearest one to the player.
        game.pltr.position = crate.transform.position + new Vector3(1, 0, 0);
        // Seeded right before the roll, so draws made earlier in the scene cannot shift it.
        Random.InitState(roll);
        var opener = game.pltr.GetComponent<AddSurvivalSuitPart>();
        opener.addSurvivalPart();
        opener.CheckCount();
        // Destroy takes effect only at the end of a frame, so this frame must pass before the
        // crate reads as gone.
        Loop.Frame();
    }

    [Fact]
    public void Autosave_ShowsTheBarFillingInSteps_AndWritesItemsCratesAndBuilds()
    {
        Fresh();
        var saver = Find<ASaver>();
        // Five seconds at the default 1/30 s step is 150 frames. The bar is checked while it
        // shows, then after three more seconds, when it is hidden again.
        Loop.Run(5);
        Assert.True(saver.savearea.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("ItemJacket"));
        // The saved coordinate is an int, so the crate's x is cut the same way before comparing.
        Assert.Equal((int)GameObject.Find("box33").transform.position.x, PlayerPrefs.GetInt("PS3X"));
        Assert.Equal("Campfire", PlayerPrefs.GetString("Build0"));
        Loop.Run(3);
        Assert.False(saver.savearea.activeSelf);
        Assert.InRange(saver.fillArea.fillAmount, 0.2f, 0.99f);
    }

    [Theory]
    [InlineData(WinningRoll, 10)]
    [InlineData(LosingRoll, 0)]
    public void OpeningACrate_DestroysTheNearest_SetsItsFlag_AndLowersCount(int roll, int suitParts)
    {
        Fresh();
        var crate = GameObject.Find("box33");
        Open(crate, roll);
        // A destroyed object converts to false, so this passes once the end-of-frame Destroy has
        // run.
        Assert.False(crate);
        Assert.Equal(1, PlayerPrefs.GetInt("ST3D"));
        // Five crates start the scene, so opening one leaves 4.
        Assert.Equal(4, game.Count);
        Assert.Equal(suitParts, Count(ItemType.SurvivalSuitPart));
        Assert.Equal(suitParts == 0, game.msgBoxEmpty.activeSelf);
        // Suit parts stack: winning adds them to at most one slot.
        Assert.True(game.Slots.Count(s => s.Type == ItemType.SurvivalSuitPart) <= 1);
    }

    [Fact]
    public void TheExitOpens_WhenWonCratesReachCountBox()
    {
        Fresh();
        // One won crate is not enough, and the second opens the exit.
        Open(GameObject.Find("box11"), WinningRoll);
        Assert.False(game.exit.activeSelf);
        Open(GameObject.Find("box22"), WinningRoll);
        Assert.True(game.exit.activeSelf);
        Assert.True(game.isOpenExitDoor);
    }

    [Fact]
    public void AfterFiveCratesAreOpened_CheckCountRegeneratesThem()
    {
        Fresh();
        // The tag search returns an array built once, so crates destroyed inside the loop do not
        // change what is iterated. Each Open runs its own frame.
        foreach (var crate in GameObject.FindGameObjectsWithTag("Boxs")) Open(crate, LosingRoll);
        // After the fifth crate, the count is back at 5 and the opened flag of the first crate is
        // cleared.
        Assert.Equal(5, game.Count);
        Assert.False(PlayerPrefs.HasKey("ST1D"));
        Assert.True(BoxGenerator.Instance);
        Assert.True(bGen5.Instance);
    }

    [Fact]
    public void CratesArePlacedInTheirBand_OrAtTheirSavedPosition_AndAnOpenedOneIsGone()
    {
        Fresh();
        for (int n = 1; n <= 5; n++)
        {
            // Maps x into 10-unit spots from -70. For example, x = -55 gives (15)/10 = 1, inside
            // crate 1's band 0..1. Crate n's band is 3(n-1)..3n-2, except crate 5, which has
            // 12..14.
            int spot = ((int)GameObject.Find("box" + n + n).transform.position.x + 70) / 10;
            Assert.InRange(spot, 3 * (n - 1), n == 5 ? 14 : 3 * n - 2);
        }
        // Saved position keys for crate 3 and the opened flag for crate 2 are set, and PlayerPrefs
        // is not cleared before reloading.
        PlayerPrefs.SetInt("PS3X", 7);
        PlayerPrefs.SetInt("PS3Y", 1);
        PlayerPrefs.SetInt("PS3Z", 2);
        PlayerPrefs.SetInt("ST2D", 1);
        Scene.Load();
        Loop.Frame();
        Assert.Equal(new Vector3(7, 1, 2), GameObject.Find("box33").transform.position);
        Assert.Null(GameObject.Find("box22"));
    }

    [Fact]
    public void WhenEveryCrateIsGone_NewCratesSpawn_AndTheMarkersFollowThem()
    {
        Fresh();
        // The Destroy calls are only queued. The 2.5 s run (75 frames) lets them happen and gives
        // the spawner time to copy new crates.
        foreach (var crate in GameObject.FindGameObjectsWithTag("Boxs")) UnityEngine.Object.Destroy(crate);
        Loop.Run(2.5f);
        var crates = GameObject.FindGameObjectsWithTag("Boxs");
        // Root copies get "(Clone)" appended. The tag search follows creation order, which the zip
        // with the markers relies on.
        Assert.Equal(new[] { "box11(Clone)", "box22(Clone)", "box33(Clone)", "box44(Clone)", "box55(Clone)" }, crates.Select(c => c.name));
        foreach (var (marker, crate) in Find<BoxNewGen>().mps.Zip(crates))
        {
            Assert.Equal(crate.transform.position.x, marker.transform.position.x);
            Assert.Equal(crate.transform.position.z, marker.transform.position.z);
        }
    }

    [Fact]
    public void TheWaterLootButton_ShowsOnlyWhileABotBorderIsInside()
    {
        Fresh();
        var button = game.pltr.GetComponent<AddWater>().btnWaterLoot;
        // SendMessage calls a method only when its parameter count matches, so the collider
        // reaches the player's OnTriggerEnter. An untagged Rock leaves the button hidden.
        game.pltr.gameObject.SendMessage("OnTriggerEnter", new GameObject("Rock").AddComponent<Collider>());
        Assert.False(button.activeSelf);
        var shore = GameObject.Find("Shore").GetComponent<Collider>();
        game.pltr.gameObject.SendMessage("OnTriggerEnter", shore);
        Assert.True(button.activeSelf);
        game.pltr.gameObject.SendMessage("OnTriggerExit", shore);
        Assert.False(button.activeSelf);
    }

    [Fact]
    public void TakingClothingOff_ReturnsIt_LowersTheMaxima_AndEmptiesTheSlot()
    {
        Fresh();
        var armory = Find<ArmoryItemSprite>();
        // The first click takes the clothing off and empties the slot. The second click finds the
        // slot empty and changes nothing, so the maximum stays at 90 and only one jacket returns.
        armory.Onclick();
        Assert.Equal(ItemType.None, armory.Type);
        Assert.Equal(90, game.playerData.maxHealth);
        armory.Onclick();
        Assert.Equal(90, game.playerData.maxHealth);
        Assert.Equal(1, Count(ItemType.Jacket));
    }

    [Fact]
    public void TheWolfSpawns_ChasesAndBitesThePlayer_UpToTheSpawnMaximum()
    {
        Fresh();
        // Seven seconds (210 frames) gives the wolf time to spawn and close in. Single also proves
        // that no second bot spawned.
        Loop.Run(7);
        var wolf = Assert.Single(BotSpawnPoint.Bots).GetComponent<BotController>();
        Assert.True(wolf.CurrentDistance < wolf.DistanceToAttack);
        Assert.True(game.playerData.health < 100);
    }

    [Fact]
    public void ABiteThatTakesTheLastHealth_EndsTheGame()
    {
        Fresh();
        // With 1 health, the bite must stop health at 0 rather than below it.
        game.playerData.health = 1;
        Loop.Run(7);
        Assert.Equal(0, game.playerData.health);
        Assert.Equal(GameState.GameOver, game.playerData.gameState);
    }

    [Fact]
    public void AKilledBot_GivesLootScoreExperienceAndAnEvent_ThenLeavesTheSpawnList()
    {
        Fresh();
        var wolf = BotSpawnPoint.Bots[0];
        string output = Output(() =>
        {
            // 100 damage kills. The frame lets the death handling run inside the captured output.
            wolf.GetComponent<BotController>().GetHit(100);
            Loop.Frame();
        });
        Assert.Contains("KillAnimal {KillAnimal: Wolf(Clone)}", output);
        Assert.Equal(50, game.scores);
        Assert.Equal(50, game.playerXP);
        Assert.Equal(1, Count(ItemType.FriedMeat));
        // Two more seconds let the dead bot leave the spawn list and be destroyed.
        Loop.Run(2);
        Assert.Empty(BotSpawnPoint.Bots);
        Assert.False(wolf);
    }

    [Theory]
    [InlineData(BotAggressiveness.Calm, BotAggressiveness.Aggressive)]
    [InlineData(BotAggressiveness.Weak, BotAggressiveness.Flee)]
    public void AHitTurnsACalmBotAggressive_AndAWeakOneToFlight(BotAggressiveness before, BotAggressiveness after)
    {
        Fresh();
        var deer = Bot("Deer");
        deer.BehaviourType = before;
        float distance = Vector3.Distance(deer.transform.position, game.pltr.position);
        deer.GetHit(1);
        // Two seconds of frames. A fleeing deer must end more than 3 units further away than
        // before the hit.
        Loop.Run(2);
        Assert.Equal(after, deer.BehaviourType);
        if (after == BotAggressiveness.Flee)
            Assert.True(Vector3.Distance(deer.transform.position, game.pltr.position) > distance + 3);
    }

    [Fact]
    public void ABotWithoutSounds_IsHitAndAttacksWithoutAnError()
    {
        Fresh();
        var deer = Bot("Deer");
        deer.BehaviourType = BotAggressiveness.Aggressive;
        deer.transform.position = game.pltr.position + new Vector3(0, 0, 1);
        // Exceptions counts for the whole process, so only the change during this test is
        // compared.
        int exceptions = Loop.Exceptions;
        deer.GetHit(1);
        // About six frames at 1/30 s: enough to react to the hit and start attacking.
        Loop.Run(0.2f);
        Assert.Equal(exceptions, Loop.Exceptions);
        Assert.Equal(BotState.Attack, deer.State);
    }

    [Fact]
    public void ALandBotTurnsAroundAtWater_AndTheFishStaysAtTheWaterHeight()
    {
        Fresh();
        var wolf = BotSpawnPoint.Bots[0].transform;
        float heading = wolf.rotation.eulerAngles.y;
        wolf.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("Shore").GetComponent<Collider>());
        // The heading is compared modulo 360 to two decimal places, so a turn past 360 still
        // matches.
        Assert.Equal((heading + 180) % 360, wolf.rotation.eulerAngles.y, 2);
        Assert.Equal(-1, GameObject.Find("Fish").transform.position.y);
    }

    [Fact]
    public void ABotFarFromThePlayer_IsRemoved()
    {
        Fresh();
        // The player is moved 500 units away, and two frames let the removal and its end-of-frame
        // Destroy complete.
        game.pltr.position = new Vector3(0, 0, 500);
        Loop.Frame();
        Loop.Frame();
        Assert.Empty(BotSpawnPoint.Bots);
        Assert.Null(GameObject.Find("Deer"));
    }

    [Fact]
    public void NightVisionIsOnAtNight_AndOffByDay()
    {
        Fresh();
        var eyes = BotSpawnPoint.Bots[0].GetComponent<BotController>().NightVision;
        // By this test, 0.6 is day and 0.2 is night. A frame after each change lets Update read
        // the new time.
        DayNightSurvival.Instance.time = 0.6f;
        Loop.Frame();
        Assert.False(eyes.activeSelf);
        DayNightSurvival.Instance.time = 0.2f;
        Loop.Frame();
        Assert.True(eyes.activeSelf);
    }

    [Fact]
    public void TheHealthBarShowsTheBotsHealth()
    {
        Fresh();
        var bot = BotSpawnPoint.Bots[0].GetComponent<BotController>();
        bot.GetHit(3);
        Loop.Frame();
        var bar = bot.GetComponentInChildren<BotHealthBar>();
        // After a hit of 3, the indicator is at 0.7 and the back shows the remaining 0.3, so the
        // two scales sum to 1.
        Assert.Equal(0.7f, bar.BarIndicatorTransform.localScale.x, 3);
        Assert.Equal(0.3f, bar.BarBackTransform.localScale.x, 3);
    }

    [Theory]
    [InlineData(AppType.Free, "'iosFree-key', Android key 'androidGooglePlay-key'")]
    [InlineData(AppType.Full, "'iosFull-key', Android key 'androidAmazon-key'")]
    public void AnalyticsStartsTheSessionWithTheKeysOfItsAppType_AndTheTimedEventInTheGame(AppType type, string keys)
    {
        // The timed event begins during scene start, so Fresh itself runs inside the capture.
        Assert.Contains("timed event begins: timed-event", Output(Fresh));
        // A prefab is outside the scene, so its analytics component does not wake until
        // Instantiate copies it. The keys set here are carried over by the field copy, and the
        // copy wakes inside the captured call.
        var prefab = Loop.Prefab("LANRIDORFlurry");
        var analytics = prefab.AddComponent<LANRIDORFlurry>();
        analytics.appType = type;
        Scene.SetApiKeys(analytics);
        Assert.Contains("Flurry session: iOS key " + keys, Output(() => UnityEngine.Object.Instantiate(prefab, Vector3.one, Quaternion.identity)));
    }

    [Fact]
    public void WaterDisplacementKeywords_FollowTheWatersState()
    {
        Fresh();
        Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
        // SetActive(false) sends OnDisable, which must switch the keyword pair to OFF.
        GameObject.Find("Water").SetActive(false);
        Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
        Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
    }

    [Fact]
    public void TheEmitterPlays_Stops_AndStartsAgain()
    {
        Fresh();
        var sparks = Find<REmitter>().GetComponent<ParticleSystem>();
        Assert.True(sparks.isPlaying);
        // 750 frames are 25 seconds at 30 per second. The first stop must come within 330 frames
        // (11 s), and playing must resume after it.
        var states = Enumerable.Range(0, 30 * 25).Select(_ => { Loop.Frame(); return sparks.isPlaying; }).ToList();
        int stop = states.IndexOf(false);
        Assert.InRange(stop, 0, 30 * 11);
        Assert.Contains(true, states.Skip(stop));
    }

    [Theory]
    [InlineData(new[] { 3001, 3002 }, new[] { 3001, 3002 })]
    [InlineData(new int[0], new[] { 3000, 2000 })]
    [InlineData(null, new[] { 2000, 2000 })]
    public void RenderQueues_GoToTheMaterials_UnlessTheArrayIsNull(int[] queues, int[] expected)
    {
        Fresh();
        // Created after loading, so AddComponent wakes it at once, and its Start comes on the next
        // frame.
        var glass = new GameObject("Glass").AddComponent<Renderer>();
        glass.sharedMaterials = new[] { new Material(), new Material() };
        var setter = glass.gameObject.AddComponent<SetRenderQueue>();
        setter.queue = 3000;
        setter.queues = queues;
        Loop.Frame();
        Assert.Equal(expected, glass.sharedMaterials.Select(m => m.renderQueue));
    }

    [Fact]
    public void TheFollowerKeepsToTheTarget_ItsHeightAboveIt()
    {
        Fresh();
        game.pltr.position = new Vector3(3, 0, 5);
        Loop.Frame();
        // The follower takes the target's x and z after one frame and sits 0.5 above it.
        Assert.Equal(new Vector3(3, 0.5f, 5), Find<SmoothFollowTarget>().transform.position);
    }
}
