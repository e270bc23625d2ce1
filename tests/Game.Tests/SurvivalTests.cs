/*
 * Builds small survival scenes by hand and runs them frame by frame through EngineHost to check
 * the opening, rounds, zombies, nukes, pickups, purchases and doors. The private builders create
 * the objects that the game scripts find by name or tag. Player wires one Inventory into every
 * component that holds one. Wall puts colliders on the layer that Grid uses as its obstacle mask.
 * Zombie, MysteryBox and BuyableDoor nest their children in the order the tests read them back.
 * The tests then press or hold keys, lay tagged triggers on targets, and assert on sprites, Image
 * flags, inventory counts and positions.
 */
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SurvivalTests : EngineTest
{
    /// <summary>
    /// Wall assigns this layer, and Grid shifts 1 by it to build the obstacle bitmask, so walls
    /// only block grid nodes if the two agree.
    /// </summary>
    private static readonly int Walls = LayerMask.NameToLayer("Walls");

    /// <summary>The survival "Player" with the camera, HUD and game-over objects its scripts look up; weapons off until bought.</summary>
    private static GameObject Player(float x, float y)
    {
        // The camera gets an AudioSource with a clip, and the mood test later expects a music
        // change to show up in EngineHost.Played.
        Make("Main Camera", "MainCamera", x, y, typeof(Camera)).AddComponent<AudioSource>().clip = new AudioClip("music");
        foreach (string n in new[] { "Game_Over_Text", "Select Heart" })
            Make(n, "Untagged", 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = false;
        Make("Game_Over_Screen", "Untagged", 0, 0, typeof(MeshRenderer)).GetComponent<MeshRenderer>().enabled = false;
        // All cheat and item HUD images start hidden; tests enable single ones (Potion UI, Sword1
        // UI) or read them with Shows to see what was granted.
        foreach (string n in "Health_Cheat,Bomb UI,Bomb Selector,Bow UI,Bow Selector,Boomerang UI,Boomerang Selector,Potion UI,Potion Selector,Sword1 UI,Sword2 UI,Sword3 UI".Split(','))
            Make(n, "Untagged", 0, 0, typeof(Image)).GetComponent<Image>().enabled = false;
        GameObject p = Make("Player", "Player", x, y, typeof(Rigidbody), typeof(BoxCollider), typeof(Animator), typeof(SpriteRenderer),
            typeof(Inventory), typeof(ArrowKeyMovement), typeof(ZombieCollector), typeof(Health), typeof(ZombieCheats), typeof(RoundManager),
            typeof(Potion), typeof(Sword), typeof(Bomb), typeof(Bow), typeof(Boomerang));
        var inv = p.GetComponent<Inventory>();
        // One Inventory instance is shared by Health, Potion, Bomb, Bow and Boomerang here and by
        // the three text displayers below, so a pickup, purchase or cheat that changes it is seen
        // by every reader.
        p.GetComponent<Health>().inventory = p.GetComponent<Potion>().inv = p.GetComponent<Bomb>().inventory = p.GetComponent<Bow>().inventory = p.GetComponent<Boomerang>().inv = inv;
        Make("Health_Text", "Untagged", 0, 0, typeof(Text), typeof(Health_Displayer)).GetComponent<Health_Displayer>().inventory = inv;
        Make("Rupee_Text", "Untagged", 0, 0, typeof(Text), typeof(RupeeDisplayer)).GetComponent<RupeeDisplayer>().inventory = inv;
        Make("Bomb_Text", "Untagged", 0, 0, typeof(Text), typeof(BombDisplayer)).GetComponent<BombDisplayer>().inventory = inv;
        // Sword, Bomb, Bow and Boomerang start disabled while Potion stays enabled; purchases and
        // cheats are then checked by whether these become enabled.
        p.GetComponent<Sword>().enabled = p.GetComponent<Bomb>().enabled = p.GetComponent<Bow>().enabled = p.GetComponent<Boomerang>().enabled = false;
        return p;
    }

    /// <summary>A solid [wall] on the "Walls" layer, the grid's obstacle layer.</summary>
    private static GameObject Wall(string name, float x, float y, float w = 1, float h = 1)
    {
        GameObject g = Box(name, "wall", x, y, false);
        // Size stretches the collider around its centre: w 5 at x 0 covers x -2.5 to 2.5, and that
        // is the span the zombie test must walk around.
        g.GetComponent<BoxCollider>().size = new Vector3(w, h, 1);
        g.layer = Walls;
        return g;
    }

    /// <summary>The scene's pathfinder over 1-unit nodes, scanned (as the opening does) unless told not to.</summary>
    private static GridGraph Grid(float x, float y, int width, int depth, bool scan = true)
    {
        // The grid is centred on (x, y): for example, Grid(0, 3, 11, 9) spans x -5.5 to 5.5 and y
        // -1.5 to 7.5 in 1-unit nodes.
        var graph = new GridGraph { center = new Vector3(x, y, 0), width = width, depth = depth, obstacleLayers = 1 << Walls };
        var astar = Make("A*").AddComponent<AstarPath>();
        astar.data.gridGraph = graph;
        // The opening test passes scan: false so that it can check that ZombieGameStart performs
        // the scan on its first frame.
        if (scan) astar.Scan(graph);
        return graph;
    }

    /// <summary>"Zombie" [Keese] with AIPath and a trigger; its first child has the sprite, a trigger and ZombieDrops.</summary>
    private static GameObject Zombie()
    {
        GameObject z = EngineHost.Prefab("Zombie");
        z.tag = "Keese";
        // Speed 2 is the baseline that the hit test measures against: a sword hit lowers it to 1.5
        // and a boomerang to 0.
        z.AddComponent<AIPath>().speed = 2;
        z.AddComponent<BoxCollider>().isTrigger = true;
        var body = new GameObject("Zombie Sprite");
        body.transform.parent = z.transform;
        body.AddComponent<SpriteRenderer>();
        // Hits are aimed at this child: Hit is laid on the body, and the nuke test reads the
        // child's tag and sprite.
        body.AddComponent<BoxCollider>().isTrigger = true;
        var drops = body.AddComponent<ZombieDrops>();
        drops.rupee = Tagged("rupee"); drops.blue_rupee = Tagged("blue_rupee"); drops.heart = Tagged("heart"); drops.nuke = Tagged("nuke");
        return z;
    }

    /// <summary>A prefab tagged with its name (the drops, the blast).</summary>
    private static Transform Tagged(string name)
    {
        GameObject g = EngineHost.Prefab(name);
        g.tag = name;
        return g.transform;
    }

    /// <summary>The box: its sprite, "MysteryBoxPrice" and "Animation" above, and a trigger with Purchase below.</summary>
    private static GameObject MysteryBox(float x, float y, Inventory inv)
    {
        GameObject box = Make("Mystery Box", "Untagged", x, y, typeof(SpriteRenderer));
        GameObject price = Make("MysteryBoxPrice", "Untagged", x, y + 1, typeof(SpriteRenderer), typeof(Rigidbody));
        GameObject item = Make("Animation", "Untagged", x, y + 0.5f, typeof(SpriteRenderer), typeof(Rigidbody));
        var buy = Box("Box Trigger", "Untagged", x, y - 1, true, typeof(Purchase)).GetComponent<Purchase>();
        foreach (GameObject g in new[] { price, item, buy.gameObject }) g.transform.parent = box.transform;
        price.GetComponent<SpriteRenderer>().enabled = item.GetComponent<SpriteRenderer>().enabled = false;
        buy.inv = inv;
        buy.blast = Tagged("blast");
        // Every Sprite field of Purchase gets a sprite named after that field, so assertions can
        // compare names such as "openChest" or "teddyBear" directly.
        foreach (var f in typeof(Purchase).GetFields().Where(f => f.FieldType == typeof(Sprite))) f.SetValue(buy, new Sprite(f.Name));
        return box;
    }

    /// <summary>A solid door on the obstacle layer; child 0 "Tile_BUYABLE_DOOR" (a wide trigger with Unlock), child 1 its price.</summary>
    private static GameObject BuyableDoor(float x, float y, Inventory inv)
    {
        GameObject door = Wall("Buyable Door", x, y);
        var unlock = Box("Tile_BUYABLE_DOOR", "Untagged", x, y, true, typeof(Unlock)).GetComponent<Unlock>();
        // The 3-unit-wide trigger spans x 3.5 to 6.5 for a door at x 5, so it reaches a player
        // standing at x 4.
        unlock.GetComponent<BoxCollider>().size = new Vector3(3, 1, 1);
        unlock.inv = inv;
        GameObject price = Make("Door Price", "Untagged", x, y + 1, typeof(SpriteRenderer), typeof(Rigidbody));
        price.GetComponent<SpriteRenderer>().enabled = false;
        // Child order matters: the price is the second child, and tests fetch it with GetChild(1).
        unlock.transform.parent = door.transform;
        price.transform.parent = door.transform;
        return door;
    }

    private static void Walk(KeyCode key, float seconds)
    {
        EngineHost.Hold(key);
        EngineHost.Run(seconds);
        EngineHost.Release(key);
        EngineHost.Step();
    }

    /// <summary>A weapon of that tag (a body with a trigger) laid on the target for a frame.</summary>
    private static void Hit(string tag, GameObject target)
    {
        // The weapon is a trigger body tagged with the weapon name and placed on the target's
        // position; it stays for one Step and is then destroyed, so each call is one hit.
        GameObject w = Box(tag, tag, target.transform.position.x, target.transform.position.y, true, typeof(Rigidbody));
        EngineHost.Step();
        Object.Destroy(w);
    }

    /// <summary>
    /// GetComponent on a null Find result would throw, so the named HUD object must exist; Player
    /// creates all of them.
    /// </summary>
    private static bool Shows(string name) => GameObject.Find(name).GetComponent<Image>().enabled;

    [Fact]
    public void SurvivalOpeningWalksInSealsTheEntranceAndScansTheGrid()
    {
        GameObject player = Player(0, -5);
        player.GetComponent<Collider>().enabled = false;
        player.GetComponent<ArrowKeyMovement>().enabled = false;
        GameObject entrance = Make("Tile_ENTRANCE", "wall", 0, -6, typeof(SpriteRenderer));
        Wall("Wall", 2, 0);
        GridGraph grid = Grid(0, 0, 8, 16, scan: false);
        Make("Game Start").AddComponent<ZombieGameStart>().crumbledWall = new Sprite("crumbledWall");
        // The unscanned grid has no walkable node at the origin; after one Step the screen width
        // is 450, the grid has been scanned, and (2, 0) is blocked by the wall.
        Assert.False(grid.Walkable(Vector3.zero));

        EngineHost.Step();
        Assert.Equal(450, Screen.width);
        Assert.True(grid.Walkable(Vector3.zero));
        Assert.False(grid.Walkable(new Vector3(2, 0, 0)));
        EngineHost.Run(1f);
        AssertOpeningHandsOver(player, entrance);
    }

    [Fact]
    public void RoundsSpawnAtTheOpenSpawnPointsChaseCountDownAndBringNukes()
    {
        GameObject player = Player(5, 16);
        player.GetComponent<Inventory>().add_Life(94); // outlasts the zombies' hits
        var rounds = player.GetComponent<RoundManager>();
        // Round one holds two zombies; once round 2 is reached, zombiesInRound is expected to be
        // 12.
        rounds.zombiesInRound = 2;
        rounds.zombie = Zombie();
        var mood = Box("Mood Trigger", "Untagged", 5, 16, true, typeof(ZombieChangeMood)).GetComponent<ZombieChangeMood>();
        mood.blast = Tagged("blast");
        mood.new_music = new AudioClip("survival music");
        mood.hole1 = new Sprite("hole1");
        // The three spawn tiles are looked up by name; the mood sequence swaps Tile_SPAWN1's
        // sprite to hole1.
        for (int i = 1; i <= 3; i++) Make("Tile_SPAWN" + i, "Untagged", 0, 0, typeof(SpriteRenderer));
        var timer = Make("Timer_Text", "Untagged", 0, 0, typeof(Text), typeof(TimerDisplayer)).GetComponent<Text>();
        GameObject[] nukes = { Box("Nuke Pair 1", "Untagged", 22, 26, true, typeof(SpriteRenderer), typeof(Nuke)), Box("Nuke Pair 2", "Untagged", 23, 26, true, typeof(SpriteRenderer), typeof(Nuke)) };
        // Both nuke pair objects start hidden and non-colliding; the end of the test expects both
        // to be shown and colliding.
        foreach (GameObject n in nukes) n.GetComponent<SpriteRenderer>().enabled = n.GetComponent<BoxCollider>().enabled = false;
        Grid(12, 16, 24, 24);

        var spawned = new List<(GameObject zombie, Vector3 at)>();
        // Steps at most seconds / FrameTime frames, stopping early once done is true. After each
        // frame it records every Keese not seen before, with the position where it first appeared.
        // It returns done() after the loop, so a predicate of false simply runs the full time.
        bool RunUntil(System.Func<bool> done, float seconds)
        {
            for (int f = 0; f < seconds / EngineHost.FrameTime && !done(); f++)
            {
                EngineHost.Step();
                foreach (GameObject z in GameObject.FindGameObjectsWithTag("Keese"))
                    if (!spawned.Exists(s => ReferenceEquals(s.zombie, z))) spawned.Add((z, z.transform.position));
            }
            return done();
        }

        // The player stands on the mood trigger: 0.88 s later the spawn tiles blow, then door 1 opens.
        RunUntil(() => false, 1.1f);
        Assert.Contains("survival music", EngineHost.Played);
        Assert.Equal("hole1", GameObject.Find("Tile_SPAWN1").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(12, GameObject.FindGameObjectsWithTag("blast").Length);
        Assert.True(rounds.door1unlocked);

        // Within 10 s roundNumber reaches 2, and by then exactly the two round-one zombies have
        // been seen.
        Assert.True(RunUntil(() => rounds.roundNumber == 2, 10));
        Assert.Equal(2, spawned.Count);
        Assert.Equal(12, rounds.zombiesInRound);
        RunUntil(() => false, 5);
        foreach (var (z, at) in spawned)
            Assert.True(Vector3.Distance(z.transform.position, player.transform.position) < Vector3.Distance(at, player.transform.position) - 2, "zombies chase the player");

        // A nuke clears the round; the 30 s count to round 2 starts.
        Box("Nuke", "Untagged", player.transform.position.x, player.transform.position.y, true, typeof(Nuke));
        // The timer text becoming non-empty within 1 s marks the countdown, and no Keese is left.
        Assert.True(RunUntil(() => timer.text != "", 1));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Keese"));
        EngineHost.Run(10);
        // 10 s into the 30 s count, 30 - 10 leaves the text at 0:20.0.
        Assert.Equal("Round 2 starts in 0:20.0", timer.text);
        // Within 40 more seconds the nukes appear and the timer text is cleared. By then seven
        // more zombies have been seen, and every spawn in the run is on one of the three door-one
        // points.
        Assert.True(RunUntil(() => nukes[0].GetComponent<SpriteRenderer>().enabled, 40));
        Assert.Equal("", timer.text);
        Assert.Equal(2 + 7, spawned.Count);
        Vector3[] doorOneSpawns = { new Vector3(19, 12, 0), new Vector3(17, 15, 0), new Vector3(18, 20, 0) };
        Assert.All(spawned, s => Assert.Contains(s.at, doorOneSpawns));
        Assert.All(nukes, n => Assert.True(n.GetComponent<SpriteRenderer>().enabled && n.GetComponent<BoxCollider>().enabled));
    }

    [Fact]
    public void ZombieWalksAroundAWallTakesHitsFreezesAndDropsByRoll()
    {
        Make("Main Camera", "MainCamera", 0, 0, typeof(Camera));
        Make("Sword2 UI", "Untagged", 0, 0, typeof(Image)).GetComponent<Image>().enabled = false;
        var sword3 = Make("Sword3 UI", "Untagged", 0, 0, typeof(Image)).GetComponent<Image>();
        sword3.enabled = false;
        GameObject player = Make("Player", "Player", 0, 6);
        Wall("Wall", 0, 3, 5, 1);
        Grid(0, 3, 11, 9);
        GameObject zombie = Object.Instantiate(Zombie(), Vector3.zero, Quaternion.identity);
        var ai = zombie.GetComponent<AIPath>();
        ai.target = player.transform;

        float widest = 0;
        // Runs up to 400 frames until the zombie stands exactly on the player, tracking the
        // largest |x| reached; since the wall spans x -2.5 to 2.5, a widest value over 2.9 shows a
        // detour.
        for (int f = 0; f < 400 && zombie.transform.position != player.transform.position; f++)
        {
            EngineHost.Step();
            widest = System.Math.Max(widest, System.Math.Abs(zombie.transform.position.x));
        }
        AssertAt(0, 6, zombie);
        Assert.True(widest > 2.9f, "the zombie goes round the wall");

        GameObject body = zombie.transform.GetChild(0).gameObject;
        Hit("Sword", body);
        // The sword hit turns the material black and slows the zombie from 2 to 1.5. The boomerang
        // then stops it: it is still stopped 3.9 s later, and by 4.0 s it is back to 1.5 and
        // white.
        Assert.Equal(Color.black, body.GetComponent<SpriteRenderer>().material.color);
        Assert.Equal(1.5f, ai.speed);
        Hit("Boomerang", body);
        Assert.Equal(0f, ai.speed);
        EngineHost.Run(3.9f);
        Assert.Equal(0f, ai.speed);
        EngineHost.Run(0.1f);
        Assert.Equal(1.5f, ai.speed);
        Assert.Equal(Color.white, body.GetComponent<SpriteRenderer>().material.color);

        // With Sword3 one hit takes 4 of the 3 health left; the seeded roll is below 80: a rupee.
        sword3.enabled = true;
        // Seeding Random makes the drop roll repeatable, and the drop appears where the zombie
        // died, at (0, 6).
        Random.InitState(1);
        Hit("Sword", body);
        Assert.True(zombie == null);
        AssertAt(0, 6, GameObject.Find("rupee(Clone)"));
    }

    [Fact]
    public void NukeBurnsEveryZombieATenthOfASecondApart()
    {
        Player(0, 0);
        var nuke = Box("Nuke", "Untagged", 0, 0, true, typeof(Nuke)).GetComponent<Nuke>();
        nuke.fire = new Sprite("fire");
        nuke.fire_sound_clip = new AudioClip("fire");
        GameObject prefab = Zombie();
        // Three zombies at x 4, 6 and 8, plus a Stalfo-tagged object that must survive the nuke.
        GameObject[] zombies = new[] { 4, 6, 8 }.Select(x => Object.Instantiate(prefab, new Vector3(x, 4, 0), Quaternion.identity)).ToArray();
        GameObject stalfo = Make("Stalfo", "Stalfo", -4, 4);

        // On the first frame only the first zombie burns: its sprite becomes fire, its child is
        // retagged "Sword" and its speed is 0. The others follow 0.1 s apart, so one is gone after
        // 0.1 s and all three, plus the nuke, after 0.3 s. The fire clip plays once per zombie.
        EngineHost.Step();
        Assert.Equal("fire", zombies[0].GetComponentInChildren<SpriteRenderer>().sprite.name);
        Assert.Equal("Sword", zombies[0].transform.GetChild(0).tag);
        Assert.Equal(0f, zombies[0].GetComponent<AIPath>().speed);
        Assert.Null(zombies[1].GetComponentInChildren<SpriteRenderer>().sprite);
        EngineHost.Run(0.1f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Keese").Length);
        EngineHost.Run(0.2f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Keese"));
        Assert.True(nuke == null);
        Assert.True(stalfo != null);
        Assert.Equal(3, EngineHost.Played.Count(n => n == "fire"));
    }

    [Fact]
    public void PickupsPotionAndCheatsChangeTheStock()
    {
        GameObject player = Player(0, 0);
        var inv = player.GetComponent<Inventory>();
        // Taking one life first leaves room for the heart pickup to add to it.
        inv.add_Life(-1);
        Box("Rupee", "rupee", 1, 0, true);
        Box("Blue Rupee", "blue_rupee", 2, 0, true);
        Box("Heart", "heart", 3, 0, true);
        // Walking right for 0.75 s from x 0 crosses the pickups at x 1, 2 and 3, and each one is
        // removed once collected.
        Walk(KeyCode.RightArrow, 0.75f);
        Assert.Equal(6, inv.return_Rupees());
        Assert.Equal(6, inv.return_Life()); // 5 + 1: a heart stops at maxHealth
        Assert.All(new[] { "Rupee", "Blue Rupee", "Heart" }, n => Assert.Null(GameObject.Find(n)));

        GameObject.Find("Potion UI").GetComponent<Image>().enabled = GameObject.Find("Potion Selector").GetComponent<Image>().enabled = true;
        // Life drops by 4 to 2; Z drinks the potion, which brings life back to 6, hides both
        // potion images and disables Potion.
        inv.add_Life(-4);
        EngineHost.Press(KeyCode.Z);
        EngineHost.Step();
        Assert.Equal(6, inv.return_Life());
        Assert.False(Shows("Potion UI") || Shows("Potion Selector") || player.GetComponent<Potion>().enabled);

        var rupeeText = GameObject.Find("Rupee_Text").GetComponent<Text>();
        EngineHost.Press(KeyCode.Alpha1);
        EngineHost.Step();
        // The first Alpha1 adds 10 bombs, 1000 rupees and 10 life (6 becomes 1006 and 16), shows
        // "A" as the rupee text and enables Health_Cheat, Bomb UI and Bomb. The second press
        // restores (0, 6, 6) and hides them again, checked after two frames.
        Assert.Equal((10, 1006, 16), (inv.return_bombs(), inv.return_Rupees(), inv.return_Life()));
        Assert.Equal("A", rupeeText.text);
        Assert.True(Shows("Health_Cheat") && Shows("Bomb UI") && player.GetComponent<Bomb>().enabled);
        EngineHost.Press(KeyCode.Alpha1);
        EngineHost.Step(2);
        Assert.Equal((0, 6, 6), (inv.return_bombs(), inv.return_Rupees(), inv.return_Life()));
        Assert.Equal("6", rupeeText.text);
        Assert.False(Shows("Health_Cheat") || Shows("Bomb UI") || player.GetComponent<Bomb>().enabled);
    }

    [Fact]
    public void MysteryBoxBobsChargesSpinsGrantsAndMovesOnTheFourth()
    {
        GameObject player = Player(0, -3);
        var inv = player.GetComponent<Inventory>();
        GameObject box = MysteryBox(0, 0, inv);
        GameObject price = GameObject.Find("MysteryBoxPrice"), item = GameObject.Find("Animation");

        // Walking up for 0.3 s reaches the trigger below the box and shows the price, which starts
        // at y 1, then rises above 1.15 and falls below 1.1.
        Walk(KeyCode.UpArrow, 0.3f);
        Assert.True(price.GetComponent<SpriteRenderer>().enabled);
        EngineHost.Run(0.4f);
        Assert.True(price.transform.position.y > 1.15f, "the price bobs up");
        EngineHost.Run(0.5f);
        Assert.True(price.transform.position.y < 1.1f, "and down");

        // 40 rupees pay for four spins at 10 each, so the balance after spin i is 30 - 10 * i: 30,
        // 20, 10, 0.
        inv.add_Rupee(40);
        string[] items = { "sword1", "bow", "potion", "teddyBear" }, granted = { "Sword1 UI", "Bow Selector", "Potion Selector" };
        for (int i = 0; i < 4; i++)
        {
            // Before each later spin the player leaves the trigger and walks back in.
            if (i > 0) { Walk(KeyCode.DownArrow, 0.3f); Walk(KeyCode.UpArrow, 0.3f); }
            EngineHost.Press(KeyCode.LeftShift);
            EngineHost.Step();
            Assert.Equal(30 - 10 * i, inv.return_Rupees());
            Assert.False(price.GetComponent<SpriteRenderer>().enabled);
            Assert.Equal("openChest", box.GetComponent<SpriteRenderer>().sprite.name);
            // 3.4 s after paying, the item sprite shows the spun item. RightShift takes it, which
            // shows its HUD image and closes the chest; the fourth spin's teddyBear is not taken.
            EngineHost.Run(3.4f);
            Assert.Equal(items[i], item.GetComponent<SpriteRenderer>().sprite.name);
            if (i == 3) break;
            EngineHost.Press(KeyCode.RightShift);
            EngineHost.Step();
            Assert.True(Shows(granted[i]));
            Assert.Equal("closedChest", box.GetComponent<SpriteRenderer>().sprite.name);
        }
        // The sword1 grant enabled Sword. 5.6 s after the teddyBear, the item is hidden, four
        // blasts exist and the box has moved to (7.25, 52).
        Assert.True(player.GetComponent<Sword>().enabled);
        EngineHost.Run(5.6f);
        Assert.False(item.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("blast").Length);
        AssertAt(7.25f, 52, box);
    }

    [Fact]
    public void BuyingTheDoorLetsTheZombieThroughAndTheSwordClearsRubble()
    {
        GameObject player = Player(4, 0);
        var inv = player.GetComponent<Inventory>();
        // Walls at x 5 with height 3, centred on y 2 and y -2, cover y 0.5 to 3.5 and -3.5 to
        // -0.5, so the door at y 0 closes the only gap.
        Wall("Wall", 5, 2, 1, 3);
        Wall("Wall", 5, -2, 1, 3);
        GameObject door = BuyableDoor(5, 0, inv), price = door.transform.GetChild(1).gameObject;
        GameObject rubble = Wall("Rubble", 8, 3);
        rubble.AddComponent<SpriteRenderer>();
        rubble.AddComponent<RemoveRubble>().regularTile = new Sprite("regularTile");
        GridGraph grid = Grid(5, 0, 11, 7);
        GameObject zombie = Object.Instantiate(Zombie(), new Vector3(8, 0, 0), Quaternion.identity);
        zombie.GetComponent<AIPath>().target = player.transform;

        EngineHost.Run(1f);
        AssertAt(8, 0, zombie); // no way through the closed door
        Assert.True(price.GetComponent<SpriteRenderer>().enabled);
        // Exactly 10 rupees buy the door: the balance becomes 0, and the door is deactivated,
        // untagged, moved to layer 0 and marked with door2unlocked.
        inv.add_Rupee(10);
        EngineHost.Press(KeyCode.RightShift);
        EngineHost.Step();
        Assert.Equal(0, inv.return_Rupees());
        Assert.False(door.activeSelf);
        Assert.Equal(("Untagged", 0), (door.tag, door.layer));
        Assert.True(player.GetComponent<RoundManager>().door2unlocked);
        EngineHost.Run(3f);
        Assert.True(zombie.transform.position.x < 5, "the zombie comes through the door");

        // The rubble stays an obstacle until Sword1 UI is enabled. One frame later its node is
        // walkable, its sprite is regularTile, and its collider and RemoveRubble are off.
        Assert.False(grid.Walkable(new Vector3(8, 3, 0)));
        GameObject.Find("Sword1 UI").GetComponent<Image>().enabled = true;
        EngineHost.Step();
        Assert.True(grid.Walkable(new Vector3(8, 3, 0)));
        Assert.Equal("regularTile", rubble.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(rubble.GetComponent<BoxCollider>().enabled || rubble.GetComponent<RemoveRubble>().enabled);
    }

    [Fact]
    public void ShiftWithFewerThanTenRupeesBuysNothing()
    {
        GameObject player = Player(4, 0);
        var inv = player.GetComponent<Inventory>();
        inv.add_Rupee(9);
        GameObject door = BuyableDoor(5, 0, inv);
        MysteryBox(4, 1.5f, inv); // its trigger reaches the player too
        EngineHost.Step();
        Assert.True(door.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled && GameObject.Find("MysteryBoxPrice").GetComponent<SpriteRenderer>().enabled);
        // With 9 rupees, one short of the 10 that both the door and a spin cost, LeftShift over
        // two frames buys nothing: the balance stays 9, the door stays active and no item shows.
        EngineHost.Press(KeyCode.LeftShift);
        EngineHost.Step(2);
        Assert.Equal(9, inv.return_Rupees());
        Assert.True(door.activeSelf);
        Assert.False(GameObject.Find("Animation").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void SurvivalDoorsPanTheCameraAndWalkThePlayerThrough()
    {
        GameObject player = Player(0, 0);
        GameObject cam = GameObject.Find("Main Camera");
        // The door triggers sit 20 units apart along x, so only one meets the player at a time.
        // pan is the expected camera offset (11 vertically, 16 horizontally) and way is the
        // direction the player is walked.
        var doors = new (System.Type script, float x, Vector3 way, Vector3 pan)[]
        {
            (typeof(ZombieEnterDoorFromBottom), 0, Vector3.up, new Vector3(0, 11, 0)),
            (typeof(ZombieEnterDoorFromTop), 20, Vector3.down, new Vector3(0, -11, 0)),
            (typeof(ZombieEnterDoorFromLeft), 40, Vector3.right, new Vector3(16, 0, 0)),
            (typeof(ZombieEnterDoorFromRight), 60, Vector3.left, new Vector3(-16, 0, 0)),
        };
        foreach (var d in doors) Box(d.script.Name, "Untagged", d.x, 0, true, d.script);
        foreach (var d in doors)
        {
            // Placing the player on the trigger starts the transition. At 0.5 s the player is
            // untagged with movement off, and the camera is more than 1 unit from both its start
            // and its end.
            player.transform.position = new Vector3(d.x, 0, 0);
            Vector3 from = cam.transform.position, to = from + d.pan;
            EngineHost.Step();
            EngineHost.Run(0.5f);
            Assert.Equal("Untagged", player.tag);
            Assert.False(player.GetComponent<ArrowKeyMovement>().enabled);
            Assert.True(Vector3.Distance(cam.transform.position, from) > 1 && Vector3.Distance(cam.transform.position, to) > 1, "the camera eases");
            // At 0.9 s in total the camera sits at from + pan, the player has moved 3.52 units
            // along way, and its tag, collider and movement are restored.
            EngineHost.Run(0.4f);
            AssertAt(to.x, to.y, cam);
            AssertAt(d.x + 3.52f * d.way.x, 3.52f * d.way.y, player, 0.05f);
            Assert.Equal("Player", player.tag);
            Assert.True(player.GetComponent<Collider>().enabled && player.GetComponent<ArrowKeyMovement>().enabled);
        }
    }
}
