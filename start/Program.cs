// The start: loads the scene "game" (Scene), runs frames through the stand-in's player loop, does the
// player's part where the game waits for one (a click calls the method its button is wired to, the
// weapon calls GetHit, a trigger arrives through SendMessage) and prints what happens.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Maps each label to a getter that Run reads after every frame. Main adds entries, and removes
    /// the two wolf entries once the wolf scenes end.
    /// </summary>
    static readonly Dictionary<string, Func<object>> watched = new Dictionary<string, Func<object>>();
    /// <summary>
    /// Holds the last text printed for each label. A value is therefore printed on its first
    /// reading and afterwards only when its formatted text changes.
    /// </summary>
    static readonly Dictionary<string, string> shown = new Dictionary<string, string>();
    static GameController game;
    static Transform player;

    static void Say(string text) => Console.WriteLine($"[{Time.time:0.0}s] {text}");

    // Runs frames and prints each watched value that changes.
    static void Run(float seconds)
    {
        // Steps of 1/30 s give about 30 frames per simulated second, so Run(2) runs roughly 60
        // frames.
        for (float t = 0; t < seconds; t += 1f / 30)
        {
            StandInPlayerLoop.Frame();
            foreach (var watch in watched)
            {
                // The format "0.##" rounds floats to two decimals, so a change smaller than that
                // prints nothing. Bools ignore the format and print as True or False, and ints
                // print whole.
                string value = string.Format("{0:0.##}", watch.Value());
                if (shown.TryGetValue(watch.Key, out var last) && last == value) continue;
                shown[watch.Key] = value;
                Say($"  {watch.Key}: {value}");
            }
        }
    }

    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    /// <summary>
    /// Adds up every slot of the type. It gives 0 when there is none, and stays right even if one
    /// type sits in more than one slot.
    /// </summary>
    static int Count(ItemType type) => game.Slots.Where(s => s.Type == type).Sum(s => s.Count);
    static GameObject[] Crates() => GameObject.FindGameObjectsWithTag("Boxs");
    static string Where(GameObject go) => go.name + " at " + go.transform.position;

    /// <summary>
    /// Places the player 1 unit along x from the crate, then calls the opener's two steps in this
    /// order. The number of suit parts found is the difference in the inventory count before and
    /// after.
    /// </summary>
    static void OpenCrate(GameObject crate)
    {
        var opener = player.GetComponent<AddSurvivalSuitPart>();
        player.position = crate.transform.position + new Vector3(1, 0, 0);
        int parts = Count(ItemType.SurvivalSuitPart);
        opener.addSurvivalPart();
        opener.CheckCount();
        int found = Count(ItemType.SurvivalSuitPart) - parts;
        // The crate's name is "box" + n + n, so its fifth character is n. For example, "box33"[4]
        // is '3', which picks ST3D.
        Say($"Opened {crate.name}: {(game.msgBoxEmpty.activeSelf ? "empty" : found + " suit parts")}, progress {opener.progress}, " +
            $"exit open {game.isOpenExitDoor}, Count {game.Count}, ST{crate.name[4]}D {PlayerPrefs.GetInt("ST" + crate.name[4] + "D")}");
        // The empty message is hidden again so that the next crate's report does not read this
        // crate's message.
        game.msgBoxEmpty.SetActive(false);
        Run(0.1f);
    }

    /// <summary>
    /// Only crates whose PS key exists are listed. The item and build reads fall back to 0 and ""
    /// when nothing was saved.
    /// </summary>
    static void ShowSaved()
    {
        for (int n = 1; n <= 5; n++)
            if (PlayerPrefs.HasKey("PS" + n + "X"))
                Say($"  saved crate {n}: ({PlayerPrefs.GetInt("PS" + n + "X")}, {PlayerPrefs.GetInt("PS" + n + "Y")}, {PlayerPrefs.GetInt("PS" + n + "Z")})");
        Say($"  saved items: Jacket {PlayerPrefs.GetInt("ItemJacket")}, suit parts {PlayerPrefs.GetInt("ItemSurvivalSuitPart")}; build 0: {PlayerPrefs.GetString("Build0")}");
    }

    public static void Main()
    {
        Say("Loading the scene \"game\"");
        // Scene.Load builds every object before any frame runs, so the lookups below find them.
        Scene.Load();
        game = GameController.Instance;
        player = game.pltr;
        var saver = Find<ASaver>();
        var sparks = Find<REmitter>().GetComponent<ParticleSystem>();
        watched["save area shown"] = () => saver.savearea.activeSelf;
        watched["save bar"] = () => saver.fillArea.fillAmount;
        watched["sparks playing"] = () => sparks.isPlaying;
        watched["bots in the spawn list"] = () => BotSpawnPoint.Bots.Count;
        watched["player health"] = () => game.playerData.health;
        // Scene sets time to 0.49 with a 600 s day. This flag therefore turns true after 0.01 ×
        // 600 = 6 s, during the wolf's Run(7).
        watched["daytime"] = () => DayNightSurvival.Instance.time > 0.5f;
        // The first Run prints every watched value once, because shown starts empty.
        Run(0.1f);

        var queue = Find<SetRenderQueue>().GetComponent<Renderer>();
        Say($"Render queues: {string.Join(", ", queue.sharedMaterials.Select(m => m.renderQueue))}");
        Say($"Water displacement on: {Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON")}, off: {Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF")}");
        var water = GameObject.Find("Water");
        // Water is disabled and then enabled again, so the two lines compare the global keywords
        // with and without it active.
        water.SetActive(false);
        Say($"Water hidden: displacement on: {Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON")}, off: {Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF")}");
        water.SetActive(true);
        Say("Crates standing: " + string.Join("; ", Crates().Select(Where)));

        var shore = GameObject.Find("Shore").GetComponent<Collider>();
        player.gameObject.SendMessage("OnTriggerEnter", shore);
        Say($"Player at the shore: water loot button shown {GameObject.Find("BtnWaterLoot") != null}");
        player.gameObject.SendMessage("OnTriggerExit", shore);
        Say($"Player left the shore: water loot button shown {GameObject.Find("BtnWaterLoot") != null}");

        var armory = Find<ArmoryItemSprite>();
        // The same slot is clicked twice, so the report shows the jacket count and max health
        // after a first press and after a second one.
        for (int click = 1; click <= 2; click++)
        {
            armory.Onclick();
            Say($"Armory slot clicked: slot {armory.Type}, jackets in the inventory {Count(ItemType.Jacket)}, max health {game.playerData.maxHealth}");
        }

        Say("Animals: the wolf spawns and chases the player");
        // This relies on the spawn point having spawned during the earlier Run. Since maxBots is
        // 1, the list holds at most one bot.
        var wolf = BotSpawnPoint.Bots[0].GetComponent<BotController>();
        // The getter tests the wolf by Unity object truth, so once the wolf is destroyed the line
        // prints -1 instead of throwing.
        watched["wolf distance"] = () => wolf ? (int)wolf.CurrentDistance : -1;
        watched["wolf night vision"] = () => wolf && wolf.NightVision.activeSelf;
        Run(7);
        var deer = GameObject.Find("Deer").GetComponent<BotController>();
        var fish = GameObject.Find("Fish");
        Say($"The fish swims at height {fish.transform.position.y} (water at {fish.GetComponent<BotController>().WaterHeight})");

        // The heading is read before the water trigger, so the line below can show how far the
        // wolf turned.
        float heading = wolf.transform.rotation.eulerAngles.y;
        wolf.gameObject.SendMessage("OnTriggerEnter", shore);
        Say($"The wolf touches water and turns from {heading:0} to {wolf.transform.rotation.eulerAngles.y:0} degrees");
        wolf.GetHit(4);
        Run(0.1f);
        Say($"The player hits the wolf: health bar {wolf.GetComponentInChildren<BotHealthBar>().Percent:0.##}");
        wolf.GetHit(10);
        // Two seconds pass after the second hit before scores, experience and fried meat are read.
        Run(2);
        Say($"The wolf is dead: scores {game.scores}, experience {game.playerXP}, fried meat {Count(ItemType.FriedMeat)}");

        // The deer's distance before the hit, compared after Run(2) to show whether it moved away.
        float before = Vector3.Distance(deer.transform.position, player.position);
        deer.GetHit(1);
        Run(2);
        Say($"The weak deer is hit and flees: {before:0.0} -> {Vector3.Distance(deer.transform.position, player.position):0.0} from the player ({deer.BehaviourType})");

        Run(3);
        // The player jumps 500 units along z, far from every bot, before the spawn list is counted
        // again.
        player.position = new Vector3(0, 0, 500);
        Run(0.2f);
        Say($"The player went far away: bots in the spawn list {BotSpawnPoint.Bots.Count}");
        // The wolf watches are dropped here, so their getters stop being read.
        watched.Remove("wolf distance");
        watched.Remove("wolf night vision");

        Say("Crates: the player opens every crate standing");
        // Crates() returns an array made before the loop starts, so crates removed while they are
        // opened do not disturb the iteration.
        foreach (var crate in Crates()) OpenCrate(crate);
        Run(3);
        Say("Crates respawned: " + string.Join("; ", Crates().Select(Where)));
        Say("Map markers: " + string.Join("; ", Find<BoxNewGen>().mps.Select(m => m.transform.position)));
        // Only two of the respawned crates are opened, which leaves the rest standing for the save
        // that follows.
        foreach (var crate in Crates().Take(2)) OpenCrate(crate);
        player.position = new Vector3(0, 2, 0);
        // Five seconds pass, matching the timeToSave that Scene gives the saver, before the saved
        // keys are printed.
        Run(5);
        ShowSaved();
        Say($"Follower at {Find<SmoothFollowTarget>().transform.position}, player at {player.position}");
        // PlayerPrefs live in a file beside the program, so the next start reads back these keys.
        Say("Done; the next start begins from what was saved.");
    }
}
