/*
 * Tests for the player's movement, sword, bow, boomerang, bombs and pickups, each run by pressing
 * or holding keys through EngineHost and stepping frames. StoryPlayer builds one Player carrying
 * every weapon script, with Bow, Bomb and Boomerang sharing the player's Inventory and starting
 * disabled, so a test enables only the weapon it drives. Hud adds named HUD images whose enabled
 * flag the tests read through ImageShown. The timings fit one Step being 0.02 s, so Run durations
 * translate into frame counts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerWeaponTests : EngineTest
{
    /// <summary>The story Player with the parts these tests use; Bow, Bomb and Boomerang wait to be equipped.</summary>
    private static GameObject StoryPlayer(float x, float y)
    {
        Make("Main Camera", "MainCamera", 0, 0, typeof(Camera), typeof(AudioSource));
        GameObject player = Make("Player", "Player", x, y, typeof(Rigidbody), typeof(Animator), typeof(SpriteRenderer),
            typeof(Inventory), typeof(ArrowKeyMovement), typeof(Collector), typeof(Sword), typeof(Bow), typeof(Bomb), typeof(Boomerang));
        // A half-unit collider, so the player's reach into a pickup or wall starts a quarter unit
        // from its centre.
        player.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1);
        var inventory = player.GetComponent<Inventory>();
        // One Inventory object is shared by all three weapons and the player, so rupees, bombs and
        // life changed here are the ones the weapons spend and the pickups fill.
        player.GetComponent<Bow>().inventory = player.GetComponent<Bomb>().inventory = player.GetComponent<Boomerang>().inv = inventory;
        // Kept off until a test or a pickup enables them; the pickup test checks that picking up
        // the bow turns Bow on while Bomb stays off.
        player.GetComponent<Bow>().enabled = player.GetComponent<Bomb>().enabled = player.GetComponent<Boomerang>().enabled = false;
        return player;
    }

    /// <summary>HUD images under "Canvas", shown or hidden.</summary>
    private static void Hud(bool shown, params string[] names)
    {
        // Reuses a Canvas already in the scene, so the two Hud calls in the pickup test put all
        // their images under the same parent.
        GameObject canvas = GameObject.Find("Canvas") ?? Make("Canvas", "Untagged", 0, 0, typeof(Canvas));
        foreach (string name in names)
            Make(name, "Untagged", 0, 0, typeof(RectTransform)).AddComponent<Image>().enabled = shown;
        // The second pass finds each image by name, so names must be unique in the scene, or Find
        // may return a different object.
        foreach (string name in names) GameObject.Find(name).transform.parent = canvas.transform;
    }

    /// <summary>
    /// The tests treat the Image's enabled flag as whether the HUD item is shown.
    /// </summary>
    private static bool ImageShown(string name) => GameObject.Find(name).GetComponent<Image>().enabled;

    [Fact]
    public void ArrowKeysMoveAtFourUnitsASecondOnHalfTiles()
    {
        GameObject player = StoryPlayer(2.3f, 3.45f);
        var move = player.GetComponent<ArrowKeyMovement>();
        EngineHost.Hold(KeyCode.RightArrow);
        // Of the 26 frames, 25 move x by 2 units at 4 units/s, which makes one Step 0.02 s: 2.3 +
        // 25 × 0.08 = 4.3.
        EngineHost.Step(26);
        AssertAt(4.3f, 3.5f, player); // y snapped to the half tile, then 25 frames at 4 units/s
        Assert.True(move.isFacingRight && !move.isFacingUp);

        EngineHost.Release(KeyCode.RightArrow);
        // x is 4.3, off the half-tile grid, so turning up first finishes the move to the grid
        // line.
        EngineHost.Hold(KeyCode.UpArrow);
        EngineHost.Step(2); // x at .38 still steers right; at .46 it snaps to 4.5
        AssertAt(4.5f, 3.5f, player);
        // 25 frames × 0.08 units carry y from 3.5 to 5.5.
        EngineHost.Step(25);
        AssertAt(4.5f, 5.5f, player);
        Assert.True(move.isFacingUp && !move.isFacingRight);
        // The Animator records triggers in order: the latest facing trigger must be Facing_Up,
        // while Facing_Right stays in the history from the first leg.
        Assert.Equal("Facing_Up", player.GetComponent<Animator>().triggered.Last(t => t.StartsWith("Facing")));
        Assert.Contains("Facing_Right", player.GetComponent<Animator>().triggered);

        EngineHost.Release(KeyCode.UpArrow);
        EngineHost.Step(2);
        // Two frames after release let any last movement settle; the position must then stay fixed
        // for five more.
        Vector3 stopped = player.transform.position;
        EngineHost.Step(5);
        AssertAt(stopped.x, stopped.y, player);
    }

    [Fact]
    public void SwordBeamAtFullLifeExplodesOnAWallBelowItTheBladeIsRemoved()
    {
        GameObject player = StoryPlayer(0, 0);
        var sword = player.GetComponent<Sword>();
        // The blade gets a trigger collider and Wall_Hit so it can meet the wall; the checks below
        // expect it removed and the explosion prefab spawned when it does.
        sword.sword = EngineHost.Prefab("Sword");
        sword.sword.tag = "Sword";
        sword.sword.AddComponent<Rigidbody>();
        sword.sword.AddComponent<BoxCollider>().isTrigger = true;
        sword.sword.AddComponent<Animator>();
        sword.sword.AddComponent<Wall_Hit>();
        sword.sword_explosion = EngineHost.Prefab("Sword Explosion");
        // Four fragments fly out diagonally for 0.5 s each, and the explosion is expected gone
        // once their paths end.
        foreach (var d in new[] { new Vector3(1, 1, 0), new Vector3(-1, 1, 0), new Vector3(1, -1, 0), new Vector3(-1, -1, 0) })
        {
            var fragment = new GameObject("Fragment");
            fragment.transform.parent = sword.sword_explosion.transform;
            fragment.AddComponent<Rigidbody>();
            var flight = fragment.AddComponent<Sword_Explosion>();
            flight.direction = d;
            flight.path_time = 0.5f;
        }
        sword.sword_sound_clip = new AudioClip("swing");
        sword.projectile_sound_clip = new AudioClip("beam");
        // The wall sits at y 3, ahead of the beam's path up from the player.
        Box("Wall", "wall", 0, 3, false);

        EngineHost.Press(KeyCode.X);
        EngineHost.Step();
        GameObject blade = GameObject.Find("Sword(Clone)");
        // The blade appears half a unit above the player, who has not moved and so faces up.
        AssertAt(0, 0.5f, blade);
        Assert.True(sword.firing && blade.GetComponent<Animator>().GetBool("firing"));
        // The swing sound comes before the beam sound, each played once.
        Assert.Equal(new[] { "swing", "beam" }, EngineHost.Played);
        EngineHost.Run(0.5f);
        // 0.5 s moves the blade from 0.5 to 1.5, so the beam flies at 2 units/s.
        AssertAt(0, 1.5f, blade, 0.05f);

        // By 0.8 s in all, the beam has met the wall: the blade is gone, firing is cleared and the
        // explosion is centred at y 2.0.
        EngineHost.Run(0.3f);
        Assert.Null(GameObject.Find("Sword(Clone)"));
        Assert.False(sword.firing);
        GameObject explosion = GameObject.Find("Sword Explosion(Clone)");
        AssertAt(0, 2.0f, explosion, 0.05f);
        EngineHost.Run(0.3f);
        // Child 0 flies along (1, 1); 0.3 s into its 0.5 s path its x must be past 0.8.
        Assert.True(explosion.transform.GetChild(0).position.x > 0.8f);
        EngineHost.Run(0.3f);
        // 0.6 s is past path_time 0.5, so the explosion and every fragment are gone.
        Assert.Null(GameObject.Find("Sword Explosion(Clone)"));
        Assert.Null(GameObject.Find("Fragment"));

        // Below six life the blade stays put and is removed 0.1 s later.
        player.GetComponent<Inventory>().add_Life(-1);
        EngineHost.Press(KeyCode.X);
        EngineHost.Step();
        blade = GameObject.Find("Sword(Clone)");
        AssertAt(0, 0.5f, blade);
        // At five life nothing fires: firing and the Animator flag stay false, and movement is off
        // while the blade is out.
        Assert.False(sword.firing || blade.GetComponent<Animator>().GetBool("firing") || player.GetComponent<ArrowKeyMovement>().enabled);
        EngineHost.Run(0.1f);
        Assert.Null(GameObject.Find("Sword(Clone)"));
        EngineHost.Run(0.1f);
        // Movement returns 0.2 s after the swing, 0.1 s after the blade is removed.
        Assert.True(player.GetComponent<ArrowKeyMovement>().enabled);
    }

    [Fact]
    public void BowShootsForOneRupeeAtMostOnceASecond()
    {
        GameObject player = StoryPlayer(0, 0);
        var inventory = player.GetComponent<Inventory>();
        player.GetComponent<Bow>().enabled = true;
        player.GetComponent<Bow>().fired_sound_clip = new AudioClip("arrow");
        // Two rupees pay for exactly two arrows at one rupee each.
        inventory.add_Rupee(2);
        Box("Wall", "wall", 0, 3, false);

        EngineHost.Press(KeyCode.Z);
        EngineHost.Step();
        GameObject arrow = GameObject.FindGameObjectWithTag("Bow");
        AssertAt(0, 0.5f, arrow);
        Assert.Equal(1, inventory.return_Rupees());
        // A second press at once is refused: still one arrow and no rupee spent, so the wait, not
        // the arrow count, blocks it.
        EngineHost.Press(KeyCode.Z);
        EngineHost.Step();
        Assert.Single(GameObject.FindGameObjectsWithTag("Bow"));
        Assert.Equal(1, inventory.return_Rupees());

        EngineHost.Run(0.76f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bow")); // the wall ends it
        // 0.76 + 0.26 = 1.02 s since the first shot, just past the one-second wait.
        EngineHost.Run(0.26f);
        EngineHost.Press(KeyCode.Z);
        EngineHost.Step();
        Assert.Single(GameObject.FindGameObjectsWithTag("Bow"));
        Assert.Equal(0, inventory.return_Rupees());
        // With no rupees left, a press after the wait fires nothing and plays no sound, leaving
        // two arrow sounds in all.
        EngineHost.Run(1.1f);
        EngineHost.Press(KeyCode.Z);
        EngineHost.Step();
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bow"));
        Assert.Equal(new[] { "arrow", "arrow" }, EngineHost.Played);
    }

    [Fact]
    public void BoomerangCollectsOnTheWayTurnsAndComesBack()
    {
        GameObject player = StoryPlayer(0, 0);
        var boomerang = player.GetComponent<Boomerang>();
        boomerang.enabled = true;
        // The boomerang flies out for one second before turning, unless something stops it first.
        boomerang.boomerang_time = 1;
        var inventory = player.GetComponent<Inventory>();
        // Life lowered by two, so the heart picked up on the way has room to raise it.
        inventory.add_Life(-2);
        Box("Rupee", "rupee", 0, 1, true);
        Box("Heart", "heart", 0, 1.8f, true);
        Box("Bombs", "bomb", 0, 2.6f, true);

        EngineHost.Press(KeyCode.Z);
        EngineHost.Step(2);
        GameObject thrown = GameObject.FindGameObjectWithTag("Boomerang");
        // The thrown boomerang is parented to the player.
        Assert.Same(player.transform, thrown.transform.parent);
        AssertAt(0, 0.54f, thrown); // half a unit ahead, then one frame at 2 units/s
        EngineHost.Run(1f);
        // The player stays at the origin, so the boomerang itself collects all three: rupees 1,
        // life back to 6 and bombs 4.
        Assert.Equal((1, 6, 4), (inventory.return_Rupees(), inventory.return_Life(), inventory.return_bombs()));
        Assert.Null(GameObject.Find("Rupee") ?? GameObject.Find("Heart") ?? GameObject.Find("Bombs"));
        Assert.True(thrown.GetComponent<Boomerang_Path>().following);
        // After its second out it follows back toward the player from near y 2.5.
        AssertAt(0, 2.5f, thrown, 0.05f);
        EngineHost.Run(1.1f);
        Assert.Null(GameObject.FindGameObjectWithTag("Boomerang"));
        // firing clears only once the boomerang has come back and been destroyed.
        Assert.False(boomerang.firing);

        // Thrown again, it turns at a wall before its time is up.
        Box("Wall", "wall", 0, 2, false);
        EngineHost.Press(KeyCode.Z);
        EngineHost.Step(2);
        // 0.4 s is well short of boomerang_time, so following here comes from meeting the wall at
        // y 2.
        EngineHost.Run(0.4f);
        Assert.True(GameObject.FindGameObjectWithTag("Boomerang").GetComponent<Boomerang_Path>().following);
        EngineHost.Run(0.6f);
        Assert.Null(GameObject.FindGameObjectWithTag("Boomerang"));
    }

    [Fact]
    public void BombBlastsOpenCrackedWallsAndTheLastBombUnequips()
    {
        GameObject player = StoryPlayer(0, 0);
        var bombs = player.GetComponent<Bomb>();
        bombs.enabled = true;
        // Two bombs: one to test the blast, one to be the last.
        player.GetComponent<Inventory>().add_bomb(2);
        Hud(true, "Bomb UI");
        GameObject blast = EngineHost.Prefab("Blast");
        blast.tag = "blast";
        blast.AddComponent<BoxCollider>().isTrigger = true;
        blast.AddComponent<SpriteRenderer>();
        blast.AddComponent<Flash>();
        GameObject bomb = EngineHost.Prefab("Bomb");
        var explode = bomb.AddComponent<Explode>();
        explode.blast = blast.transform;
        explode.place_sound_clip = new AudioClip("place");
        explode.explode_sound_clip = new AudioClip("boom");
        bombs.bomb = bomb.transform;
        Box("Cracked Wall 1", "wall", -1.5f, 0.5f, false, typeof(Rigidbody), typeof(Crumble));
        Box("Cracked Wall 2", "wall", 1.5f, 0.5f, false, typeof(Rigidbody), typeof(Crumble2));
        // The blast's effects are checked on these objects by name.
        foreach (string n in new[] { "Hole Jam 1", "Hole Jam 2" }) Make(n);
        foreach (string n in new[] { "Tile_HOLE_1", "Tile_HOLE_1.5", "Tile_HOLE_2", "Tile_HOLE_2.5" })
            Make(n, "Untagged", 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = false;

        EngineHost.Press(KeyCode.Z);
        EngineHost.Step();
        AssertAt(0, 0.5f, GameObject.Find("Bomb(Clone)"));
        Assert.Equal(1, player.GetComponent<Inventory>().return_bombs());
        // By 1.04 s the placed bomb is gone and its blast pieces are in the scene.
        EngineHost.Run(1.04f);
        Assert.Null(GameObject.Find("Bomb(Clone)"));
        GameObject[] blasts = GameObject.FindGameObjectsWithTag("blast");
        // Seven blast pieces, and the first one's material colour reads as Color.clear at this
        // moment.
        Assert.Equal(7, blasts.Length);
        Assert.Equal(Color.clear, blasts[0].GetComponent<SpriteRenderer>().material.color);
        Assert.Equal(new[] { "place", "boom" }, EngineHost.Played);
        Assert.Equal(LayerMask.NameToLayer("DoorJams"), GameObject.Find("Hole Jam 1").layer);
        Assert.Equal(LayerMask.NameToLayer("DoorJams"), GameObject.Find("Hole Jam 2").layer);
        Assert.True(GameObject.Find("Tile_HOLE_1.5").GetComponent<SpriteRenderer>().enabled);
        Assert.True(GameObject.Find("Tile_HOLE_2").GetComponent<SpriteRenderer>().enabled);
        Assert.False(GameObject.Find("Cracked Wall 1").GetComponent<Crumble>().enabled);
        // 0.3 s later every blast piece is removed.
        EngineHost.Run(0.3f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("blast"));

        // Placing the last bomb still works; then the HUD icon hides and Bomb disables itself.
        EngineHost.Press(KeyCode.Z);
        EngineHost.Step();
        Assert.NotNull(GameObject.Find("Bomb(Clone)"));
        Assert.False(ImageShown("Bomb UI") || bombs.enabled);
    }

    [Fact]
    public void PickupsOnTheWayFillTheInventory()
    {
        GameObject player = StoryPlayer(0, 0);
        var inventory = player.GetComponent<Inventory>();
        var collector = player.GetComponent<Collector>();
        collector.bowPose = new Sprite("bowPose");
        inventory.add_Life(-3);
        // Everything the pickups reveal starts hidden, so each check sees a change.
        Hud(false, "Bomb UI", "Bow UI", "Boomerang UI", "Bow In Inventory", "Boomerang In Inventory");
        // Arrow UI starts shown, so the test can see the bow pickup hide it.
        Hud(true, "Arrow UI");
        string[] tags = { "rupee", "blue_rupee", "key", "heart", "BowWeapon", "bomb", "Boomerang_Pickup" };
        // Pickups lie one unit apart on the player's path to the right, x 1 to 7 in tag order,
        // with the health container at 8.
        for (int i = 0; i < tags.Length; i++) Box("Pickup " + tags[i], tags[i], i + 1, 0, true);
        Box("Health Increase", "Untagged", 8, 0, true, typeof(Pickup)).GetComponent<Pickup>().inventory = inventory;

        EngineHost.Hold(KeyCode.RightArrow);
        EngineHost.Run(1.2f); // the bow at 5 is touched from 4.25
        // These totals fit a rupee worth 1, a blue rupee 5, and, with life starting at 6, a heart
        // worth 2: 6 − 3 + 2 = 5.
        Assert.Equal((6, 1, 5), (inventory.return_Rupees(), inventory.return_keys(), inventory.return_Life()));
        Assert.Equal("bowPose", player.GetComponent<SpriteRenderer>().sprite.name);
        Vector3 posed = player.transform.position;
        // While posing, the bow is held 1 unit above and 0.2 left of the player.
        AssertAt(posed.x - 0.2f, posed.y + 1, GameObject.FindGameObjectWithTag("BowWeapon"));
        Assert.True(collector.hasBow && ImageShown("Bow In Inventory") && !ImageShown("Arrow UI"));
        Assert.True(ImageShown("Bow UI") && player.GetComponent<Bow>().enabled);
        EngineHost.Run(0.8f);
        // The right arrow is still held, yet the player has not moved 0.8 s into the pose.
        AssertAt(posed.x, posed.y, player);

        EngineHost.Run(1.4f);
        Assert.Null(GameObject.FindGameObjectWithTag("BowWeapon"));
        Assert.Equal(4, inventory.return_bombs());
        Assert.False(ImageShown("Bomb UI") || player.GetComponent<Bomb>().enabled); // the bow stays equipped
        // The boomerang goes into the inventory without being equipped, so its HUD slot stays
        // hidden.
        Assert.True(collector.hasBoomerang && ImageShown("Boomerang In Inventory") && !ImageShown("Boomerang UI"));
        Assert.Null(GameObject.Find("Health Increase"));
        // The container raises max health to 8 and fills life to match, from 5.
        Assert.Equal(8, collector.maxHealth);
        Assert.Equal(8, inventory.return_Life());
    }

    [Fact]
    public void AHeartStopsAtTheMaxHealthTheHeartContainerRaised()
    {
        GameObject player = StoryPlayer(0, 0);
        var inventory = player.GetComponent<Inventory>();
        Box("Health Increase", "Untagged", 1, 0, true, typeof(Pickup)).GetComponent<Pickup>().inventory = inventory;
        Box("Pickup heart", "heart", 3, 0, true);
        // An enemy tagged Stalfo stands on the container for one frame.
        GameObject stalfos = Box("Stalfo", "Stalfo", 1, 0, true, typeof(Rigidbody));
        EngineHost.Step(); // an enemy on the heart container leaves it for the player
        UnityEngine.Object.Destroy(stalfos);
        Assert.NotNull(GameObject.Find("Health Increase"));
        EngineHost.Hold(KeyCode.RightArrow);
        EngineHost.Run(0.3f);
        inventory.add_Life(-1); // 7 of 8
        EngineHost.Run(0.6f);
        // The heart at x 3 is taken, yet life stops at the new maximum of 8 rather than going to
        // 9.
        Assert.Null(GameObject.FindGameObjectWithTag("heart"));
        Assert.Equal(8, inventory.return_Life());
    }
}
