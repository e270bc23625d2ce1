/*
 * Runs the enemy scripts frame by frame through EngineHost. Each test lays out boxes at chosen
 * world coordinates, advances the host one frame with EngineHost.Step or by seconds with
 * EngineHost.Run, and then checks velocities, positions, the sounds recorded in EngineHost.Played
 * and the items dropped, counted by tag. A hit is made the way the game sees one: a weapon-tagged
 * trigger box is laid on the target for a single frame. Random choices are steered by reseeding
 * Random just before the draw a test depends on. Every test first calls Scene, which builds the
 * main camera and the Player that the scripts read.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class EnemyTests : EngineTest
{
    /// <summary>The camera the sounds play at, and the story Player with the parts the enemies read.</summary>
    private static GameObject Scene(float px, float py)
    {
        // Tagged MainCamera and given an enabled Camera, which is what Camera.main looks for; the
        // AudioSource sits on the same object.
        Make("Main Camera", "MainCamera", 0, 0, typeof(Camera), typeof(AudioSource));
        // A solid box tagged Player at (px, py); the false is the trigger flag, as Wall shows.
        // Tests set Sword's direction flags on it to choose which way a hit pushes an enemy.
        return Box("Player", "Player", px, py, false, typeof(Rigidbody), typeof(Animator), typeof(SpriteRenderer),
            typeof(Inventory), typeof(Sword), typeof(Bow));
    }

    /// <summary>
    /// Enemies are trigger boxes whose name and tag are the same. The script is added last, after
    /// the Rigidbody, SpriteRenderer and Animator, and AddComponent's Component result is cast back
    /// to T.
    /// </summary>
    private static T Enemy<T>(string tag, float x, float y) where T : Component =>
        (T)Box(tag, tag, x, y, true, typeof(Rigidbody), typeof(SpriteRenderer), typeof(Animator)).AddComponent(typeof(T));

    private static Transform Prefab(string name, string tag)
    {
        // The tag is set on the prefab because the cloner copies tags to every copy a script
        // instantiates. Count and FindGameObjectWithTag find the drops by that tag.
        GameObject p = EngineHost.Prefab(name);
        p.tag = tag;
        return p.transform;
    }

    private static MoveRandomly Stalfos(float x, float y)
    {
        var s = Enemy<MoveRandomly>("Stalfo", x, y);
        (s.heart, s.rupee, s.blue_rupee, s.key) = (Prefab("Heart", "heart"), Prefab("Rupee", "rupee"), Prefab("Blue Rupee", "blue_rupee"), Prefab("Key", "key"));
        (s.damaged_sound_clip, s.destroyed_sound_clip) = (new AudioClip("stalfos hurt"), new AudioClip("stalfos dies"));
        return s;
    }

    private static Goriya Goriya(float x, float y)
    {
        var g = Enemy<Goriya>("Goriya", x, y);
        (g.heart, g.rupee, g.bomb, g.key) = (Prefab("Heart", "heart"), Prefab("Rupee", "rupee"), Prefab("Bomb", "bomb"), Prefab("Key", "key"));
        return g;
    }

    private static GameObject Wall(float x, float y, float width, float height, string name = "Wall", string tag = "wall", bool trigger = false)
    {
        GameObject g = Box(name, tag, x, y, trigger);
        // The box's size is scaled by the transform's scale and then halved. So at scale 1,
        // Wall(52, 5, 1, 9) spans x 51.5 to 52.5 and y 0.5 to 9.5.
        g.GetComponent<BoxCollider>().size = new Vector3(width, height, 1);
        return g;
    }

    /// <summary>A weapon's trigger with that tag lies on the target (dx to its right) for one frame.</summary>
    private static void Hit(Component target, string tag, float dx = 0)
    {
        Vector3 p = target.transform.position;
        // Destroy only schedules removal for the end of the frame, so the box is present for
        // exactly the following Step, where the physics reports it overlapping the target. dx
        // shifts it sideways. Because each call makes a new box, repeated Hits count as separate
        // entries.
        Object.Destroy(Box(tag, tag, p.x + dx, p.y, true));
        EngineHost.Step();
    }

    /// <summary>Seeds Random so that the scripts' next draw is one the test wants.</summary>
    private static void SeedFor(Func<bool> wanted)
    {
        // Tries seeds 1, 2, 3 and so on until wanted() holds for that seed's first draws. wanted
        // must make the same calls, in the same order, as the scripts' next draws, and nothing may
        // draw in between. For example, Random.Range(0, 10) < 2 stops at the first seed whose
        // first integer draw is 0 or 1.
        int seed = 0;
        do Random.InitState(++seed); while (!wanted());
        // Reseeding is needed because testing the seed used up the very draws the script is meant
        // to get.
        Random.InitState(seed);
    }

    private static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    /// <summary>
    /// Compares by the length of the difference. With the default 0.01, actual passes if it lies
    /// within a ball of that radius around expected.
    /// </summary>
    private static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.True((expected - actual).magnitude <= tolerance, $"{actual} is not {expected}");

    [Fact]
    public void StalfosTurnsAtWallsIsPushedBackAndTheLastInItsRoomDropsTheKey()
    {
        // Sword.up makes the player face up; the test expects the Stalfos' knock-back to follow
        // that facing.
        Scene(40, 5).GetComponent<Sword>().up = true;
        // Key30 on a door tile; its keyDropped30 is expected to turn true when the last Stalfos
        // dies.
        var flag = Make("Tile_DOOR_RIGHT_(3,0)", "Untagged", 61, 5, typeof(Key30)).GetComponent<Key30>();
        MoveRandomly stalfos = Stalfos(55, 5);
        // A closed pen: the walls at x 52 and 58 span y 0.5 to 9.5, and the walls at y 2 and 8
        // span x 51.5 to 58.5. Their inner faces therefore lie 2.5 from the Stalfos' centre on
        // every side.
        Wall(52, 5, 1, 9); Wall(58, 5, 1, 9); Wall(55, 2, 7, 1); Wall(55, 8, 7, 1);
        Rigidbody rb = stalfos.GetComponent<Rigidbody>();

        // After one frame the script has chosen a direction: speed 4 along one axis only.
        EngineHost.Step();
        Vector3 first = rb.velocity;
        Assert.Equal(4f, first.magnitude);
        Assert.True(first.x == 0 || first.y == 0);
        EngineHost.Run(0.6f); // two units to any wall: it turns there, long before path_time
        // At speed 4, the 0.6 s covers 2.4 units, more than the two to a wall, so a turn has
        // happened; the speed stays 4.
        Assert.NotEqual(first, rb.velocity);
        Assert.Equal(4f, rb.velocity.magnitude);

        (stalfos.moving_left, stalfos.moving_right, stalfos.moving_up, stalfos.moving_down) = (false, false, false, true); // against the player's facing
        Hit(stalfos, "Sword");
        Assert.Equal(new Vector3(0, 8, 0), rb.velocity); // pushed the way the player faces
        // The hit turns the renderer's own material black. Each renderer has its own Material, so
        // this colour belongs to this Stalfos alone.
        Assert.Equal(Color.black, stalfos.GetComponent<SpriteRenderer>().material.color);
        Assert.Contains("stalfos hurt", EngineHost.Played);
        Hit(stalfos, "Bow");
        Hit(stalfos, "blast");
        // Three hits of three kinds (Sword, Bow, blast) leave it alive; the fourth, below, kills
        // it.
        Assert.True(stalfos != null);
        SeedFor(() => Random.Range(0, 10) < 2); // the roll that drops a heart
        // Taken before the killing hit, because afterwards the Stalfos compares equal to null. The
        // key is expected within 0.2 of this spot.
        Vector3 at = stalfos.transform.position;
        Hit(stalfos, "Sword");
        Assert.True(stalfos == null);
        Assert.Contains("stalfos dies", EngineHost.Played);
        // One heart, one key and no rupee of either colour: the seeded roll gives the heart, and
        // the key comes from the room emptying.
        Assert.Equal((1, 1, 0), (Count("heart"), Count("key"), Count("rupee") + Count("blue_rupee")));
        AssertAt(at.x, at.y, GameObject.FindGameObjectWithTag("key"), 0.2f);
        Assert.True(flag.keyDropped30);
    }

    [Fact]
    public void OnlyTheLastStalfosInTheRoomDropsTheKeyAndOnlyOnce()
    {
        Scene(40, 5);
        Make("Tile_DOOR_RIGHT_(3,0)", "Untagged", 61, 5, typeof(Key30));
        MoveRandomly a = Stalfos(52, 3), b = Stalfos(58, 7);
        EngineHost.Step();
        // Four sword hits kill a Stalfos, as in the previous test; with b still alive, no key
        // appears.
        for (int i = 0; i < 4; i++) Hit(a, "Sword");
        Assert.True(a == null);
        Assert.Equal(0, Count("key"));
        for (int i = 0; i < 4; i++) Hit(b, "Sword");
        // b was the last in the room, so its death drops the key.
        Assert.Equal(1, Count("key"));

        MoveRandomly c = Stalfos(55, 5); // one more comes in later
        EngineHost.Step();
        // c empties the room a second time, yet the key count stays at one.
        for (int i = 0; i < 4; i++) Hit(c, "Sword");
        Assert.True(c == null);
        Assert.Equal(1, Count("key"));
    }

    [Fact]
    public void KeeseBouncesAwayFromAWallAndTheLastInItsRoomDropsTheKey()
    {
        Scene(40, 5);
        // Key10 on the left door tile; its keyDropped10 is expected to be set by the last Keese's
        // death.
        var flag = Make("Tile_DOOR_LEFT_(1,0)", "Untagged", 17, 5, typeof(Key10)).GetComponent<Key10>();
        Keese keese = Enemy<Keese>("Keese", 20, 5);
        keese.key = Prefab("Key", "key");
        keese.death_sound_clip = new AudioClip("keese dies");
        // The wall spans x 17.5 to 22.5 and y 6.5 to 7.5, right above the Keese at (20, 5).
        Wall(20, 7, 5, 1);
        Rigidbody rb = keese.GetComponent<Rigidbody>();

        SeedFor(() => Random.Range(-4f, 4f) < -3); // the first flight goes up
        EngineHost.Step();
        Assert.Equal(new Vector3(0, 4, 0), rb.velocity);
        // At speed 4, 0.3 s is 1.2 units. That is enough to close the 1.5 from the Keese's centre
        // to the wall's underside, less its own half height. The bounce then points it down at
        // speed 4.
        EngineHost.Run(0.3f);
        Assert.InRange(keese.direction, 3, 5); // down-right, down or down-left
        Assert.Equal(-4f, rb.velocity.y);

        // One sword hit kills a Keese, and as the only one it drops the key.
        Hit(keese, "Sword");
        Assert.True(keese == null);
        Assert.Contains("keese dies", EngineHost.Played);
        Assert.Equal(1, Count("key"));
        Assert.True(flag.keyDropped10);
    }

    [Fact]
    public void KeeseRestsStillAfterFourPaths()
    {
        Scene(0, 0);
        Keese keese = Enemy<Keese>("Keese", 20, 15);
        EngineHost.Run(2.2f); // paths of 0.5 s from 0, 0.5, 1 and 1.5 s; the rest starts at about 2 s
        Assert.False(keese.moving);
        Assert.False(keese.GetComponent<Animator>().GetBool("Moving"));
        Vector3 at = keese.transform.position;
        // The rest began at about 2 s and lasts at least 1 s, so at about 2.9 s the Keese is still
        // resting.
        EngineHost.Run(0.7f);
        AssertAt(at.x, at.y, keese.gameObject);
        EngineHost.Run(1.4f); // a rest lasts 1 to 2 s
        // By about 4.3 s even the longest rest, which ends near 4 s, is over.
        Assert.True(keese.moving);
        Assert.NotEqual(at, keese.transform.position);
    }

    [Fact]
    public void TheLastKeeseOfTheLastRoomUnlocksItsDoor()
    {
        Scene(0, 0);
        // The door the LockDoor opens: a solid wall-tagged box whose SpriteRenderer's sprite is
        // swapped.
        GameObject door = Box("Tile_KEESE_DOOR", "wall", 16.5f, 27, false, typeof(SpriteRenderer));
        var lockDoor = Make("Tile_DOOR_RIGHT_KEESE", "Untagged", 30, 27, typeof(LockDoor)).GetComponent<LockDoor>();
        lockDoor.unlockedDoor = new Sprite("open door");
        lockDoor.door_sound_clip = new AudioClip("door");
        Keese a = Enemy<Keese>("Keese", 19, 25), b = Enemy<Keese>("Keese", 28, 29);
        EngineHost.Step();
        Hit(a, "Sword");
        // With one Keese left, the door stays solid.
        Assert.True(door.GetComponent<BoxCollider>().enabled);
        Hit(b, "Bow");
        // Killing the last Keese, here with the Bow, swaps in unlockedDoor, turns off the door's
        // collider and plays door_sound_clip.
        Assert.Equal("open door", door.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(door.GetComponent<BoxCollider>().enabled);
        Assert.Contains("door", EngineHost.Played);
    }

    [Fact]
    public void TheLastTwoInARoomKilledInOneFrameStillCountAsTheLast()
    {
        Scene(0, 0);
        var key10 = Make("Tile_DOOR_LEFT_(1,0)", "Untagged", 17, 5, typeof(Key10)).GetComponent<Key10>();
        var key30 = Make("Tile_DOOR_RIGHT_(3,0)", "Untagged", 61, 5, typeof(Key30)).GetComponent<Key30>();
        var key34 = Make("Tile_DOOR_LEFT_BOSS", "Untagged", 49, 38, typeof(Key34)).GetComponent<Key34>();
        // The pickup and the Keese door are there for Key34 and LockDoor to act on when their
        // rooms empty.
        Box("Boomerang Pickup", "Boomerang_Pickup", 55, 36, true, typeof(SpriteRenderer));
        Box("Tile_KEESE_DOOR", "wall", 16.5f, 27, false, typeof(SpriteRenderer));
        var lockDoor = Make("Tile_DOOR_RIGHT_KEESE", "Untagged", 30, 27, typeof(LockDoor)).GetComponent<LockDoor>();
        lockDoor.door_sound_clip = new AudioClip("door");
        foreach (float x in new[] { 23f, 24f })
        {
            // Two Keese per x, one near each of two doors, all sharing one Key prefab. With the
            // Stalfos and Goriya, this puts two of each kind in each of the four rooms.
            Enemy<Keese>("Keese", x, 5).key = Enemy<Keese>("Keese", x, 27).key = Prefab("Key", "key");
            Stalfos(x + 31, 5);
            Goriya(x + 31, 38);
        }
        for (int i = 0; i < 4; i++) // one blast over all of them, four times
        {
            // The blast box at (40, 21), 50 by 45, spans x 15 to 65 and y -1.5 to 43.5, so it
            // covers every enemy. Four blasts give the four hits a Stalfos needs. Each blast is
            // destroyed at the end of the first of its two frames.
            Object.Destroy(Wall(40, 21, 50, 45, "Blast", "blast", true));
            EngineHost.Step(2);
        }
        Assert.Equal(0, Count("Keese") + Count("Stalfo") + Count("Goriya"));
        // The last two enemies of each room died in the same frame, and every room's flag was
        // still set.
        Assert.True(key10.keyDropped10 && lockDoor.unlocked && key30.keyDropped30 && key34.spawnedBoomerang);
    }

    [Fact]
    public void GelStepsOneCellPausesAndDiesToAnyWeapon()
    {
        Scene(0, 0);
        Gel gel = Enemy<Gel>("Gel", 10, 10);
        gel.death_sound_clip = new AudioClip("gel dies");
        Rigidbody rb = gel.GetComponent<Rigidbody>();
        EngineHost.Step();
        // The direction is a unit vector and the velocity equals it, so a Gel moves one unit per
        // second.
        Vector3 dir = gel.direction;
        Assert.Equal(1f, dir.magnitude);
        Assert.Equal(dir, rb.velocity);
        EngineHost.Run(1f);
        // After 1 s it sits one cell from (10, 10) and has stopped.
        AssertAt(10 + dir.x, 10 + dir.y, gel.gameObject);
        Assert.Equal(Vector3.zero, rb.velocity);
        EngineHost.Run(0.96f); // the pause lasts 1 to 2 s
        AssertAt(10 + dir.x, 10 + dir.y, gel.gameObject);
        // The extra 1.2 s passes the longest pause, so by now it has left the cell by more than
        // 0.05.
        EngineHost.Run(1.2f);
        Assert.True(Vector3.Distance(new Vector3(10 + dir.x, 10 + dir.y, 0), gel.transform.position) > 0.05f);

        // A Boomerang, like any weapon tag, kills a Gel in one hit.
        Hit(gel, "Boomerang");
        Assert.True(gel == null);
        Assert.Contains("gel dies", EngineHost.Played);
    }

    [Fact]
    public void GoriyaThrowsItsBoomerangToAWallAndBackAndTheLastShowsTheBoomerangPickup()
    {
        Scene(40, 38).GetComponent<Sword>().up = true;
        var flag = Make("Tile_DOOR_LEFT_BOSS", "Untagged", 49, 38, typeof(Key34)).GetComponent<Key34>();
        GameObject pickup = Box("Boomerang Pickup", "Boomerang_Pickup", 55, 36, true, typeof(SpriteRenderer));
        // The pickup starts hidden, with renderer and collider off; the last Goriya's death is
        // expected to show it.
        pickup.GetComponent<SpriteRenderer>().enabled = pickup.GetComponent<BoxCollider>().enabled = false;
        // A wall between the Goriya at x 58 and the player, spanning x 48.5 to 49.5.
        Wall(49, 38, 1, 9);
        Goriya goriya = Goriya(58, 38);
        (goriya.path_time, goriya.time_to_boomerang) = (1, 2);
        Rigidbody rb = goriya.GetComponent<Rigidbody>();

        SeedFor(() => Random.Range(-2f, 2f) < -1); // the first walk goes left
        EngineHost.Step();
        Assert.Equal(new Vector3(-4, 0, 0), rb.velocity);
        EngineHost.Run(1.06f); // after path_time the next turn is a throw, standing still
        // The thrown boomerang is a child of the Goriya; GetComponentInChildren finds it among the
        // Goriya's active descendants.
        var boomerang = goriya.GetComponentInChildren<Goriya_Boomerang>();
        Assert.True(goriya.firing);
        Assert.Equal(Vector3.zero, rb.velocity);
        // It flies the way the Goriya was walking, at the Goriya's walk speed of 4.
        Assert.Equal(new Vector3(-4, 0, 0), boomerang.GetComponent<Rigidbody>().velocity);
        EngineHost.Run(1.1f);
        Assert.False(boomerang.harmful); // turned back at the wall
        Assert.Equal(new Vector3(4, 0, 0), boomerang.GetComponent<Rigidbody>().velocity);
        EngineHost.Run(1.1f);
        // Flying back at speed 4, it reaches the Goriya within the next 1.1 s and is gone, and
        // firing is cleared.
        Assert.True(boomerang == null);
        Assert.False(goriya.firing);
        // Walking again at speed 4 once the boomerang is back.
        Assert.Equal(4f, rb.velocity.magnitude);

        goriya.moving = 2; // walking down, against the player's facing
        Hit(goriya, "Sword");
        Assert.Equal(new Vector3(0, 8, 0), rb.velocity); // pushed the way the player faces
        Hit(goriya, "blast");
        SeedFor(() => Random.Range(0, 10) is 4 or 5); // the roll that drops a bomb
        Hit(goriya, "Bow");
        // Sword, blast and Bow: the third hit kills a Goriya.
        Assert.True(goriya == null);
        // One bomb and nothing else is dropped; the seeded roll picks the bomb.
        Assert.Equal((1, 0), (Count("bomb"), Count("heart") + Count("rupee") + Count("key")));
        Assert.True(pickup.GetComponent<SpriteRenderer>().enabled && pickup.GetComponent<BoxCollider>().enabled);
        Assert.True(flag.spawnedBoomerang);
    }

    [Fact]
    public void APlayerBoomerangStopsAGoriyaForFourSeconds()
    {
        Scene(0, 0);
        Goriya goriya = Goriya(20, 20);
        // With path_time 1, a Goriya that was not stunned would turn or throw several times in 3.9
        // s.
        goriya.path_time = 1;
        EngineHost.Step();
        Hit(goriya, "Boomerang");
        Vector3 at = goriya.transform.position;
        EngineHost.Run(3.9f); // path_time passes, but it neither turns nor throws
        AssertAt(at.x, at.y, goriya.gameObject);
        // No child means no boomerang was thrown while it was stunned.
        Assert.Equal(0, goriya.transform.childCount);
        EngineHost.Run(0.2f);
        // At about 4.1 s it walks again at speed 4.
        Assert.Equal(4f, goriya.GetComponent<Rigidbody>().velocity.magnitude);
    }

    private static Spawn_WallMaster Spawner(Transform group, string name, float x, float y, float width, float height)
    {
        // An untagged trigger box, sized to the part of the wall it covers. Setting parent keeps
        // world position, so putting it in the group leaves it where it was made.
        GameObject g = Wall(x, y, width, height, name, "Untagged", true);
        g.transform.parent = group;
        return g.AddComponent<Spawn_WallMaster>();
    }

    [Fact]
    public void AHandComesOutOfTheWallBesideThePlayerCrawlsOneThreeOneAndGoesBack()
    {
        GameObject player = Scene(40, 8.5f);
        Transform group = Make("Wall Masters").transform;
        // Top spans x 33 to 47 and y 8.5 to 9.5, so the player at y 8.5 overlaps it; Left spans x
        // 32.5 to 33.5, far from the player.
        Spawn_WallMaster top = Spawner(group, "Top_Collider", 40, 9, 14, 1), left = Spawner(group, "Left_Collider", 33, 5, 1, 9);
        EngineHost.Step(2);
        GameObject hand = GameObject.Find("Hand");
        Assert.Same(top.transform, hand.transform.parent);
        Assert.Equal("WallMaster", hand.tag);
        // Both spawners report the same count, 7 with one hand out, so the count is read as one
        // pool shared by them.
        Assert.Equal((7, 7), (top.num_masters, left.num_masters));
        player.transform.position = new Vector3(40, 6, 0); // out of the wall, so no second hand comes

        float toward = hand.transform.position.x < 40 ? 1 : -1; // 3 left or right of the player
        // The hand starts at y 10, one above the top wall's centre line, three from the player's x
        // on the side it came out.
        AssertAt(40 - 3 * toward, 10, hand);
        EngineHost.Run(1.02f);
        // It first comes out one unit down to y 9, in about 1 s.
        AssertAt(40 - 3 * toward, 9, hand, 0.05f);
        EngineHost.Run(3f);
        // It then crawls the 3 units across to the player's x in about 3 s.
        AssertAt(40, 9, hand, 0.05f);
        EngineHost.Run(1.04f);
        // After the last leg, back into the wall, it is destroyed.
        Assert.True(hand == null);
        // Its return puts it back in the pool: 7 becomes 8 for both spawners.
        Assert.Equal((8, 8), (top.num_masters, left.num_masters));
    }

    [Fact]
    public void FourHitsKillAHandAndThePlayerLeavingHidesHands()
    {
        GameObject player = Scene(40, 8.5f);
        player.GetComponent<Sword>().right = true;
        Spawn_WallMaster top = Spawner(Make("Wall Masters").transform, "Top_Collider", 40, 9, 14, 1);
        // A trigger at (40, 0) carrying DespawnWallMasters; the player steps onto it later.
        Box("Despawn", "Untagged", 40, 0, true, typeof(DespawnWallMasters));
        GameObject holder = Make("Hand Holder"), sprite = Make("Hand Sprite");
        sprite.transform.parent = holder.transform;
        // RotationFix goes on the holder; the checks at the end expect it to keep the child sprite
        // at a fixed world rotation.
        holder.AddComponent<RotationFix>();
        EngineHost.Step(2);
        var hand = GameObject.Find("Hand").GetComponent<WallMaster>();
        player.transform.position = new Vector3(40, 6, 0);
        // At the edge of its reach: a hit on the middle also meets the solid collider that a push-back
        // turns on, and counts twice.
        for (int i = 0; i < 3; i++) Hit(hand, "Sword", 2.5f);
        Assert.Equal(1, hand.health);
        Assert.Equal(new Vector3(3, 0, 0), hand.GetComponent<Rigidbody>().velocity); // pushed the way the player faces
        Hit(hand, "blast", 2.5f);
        Assert.True(hand == null);
        // With the hand dead, the top spawner is no longer spawning.
        Assert.False(top.spawning);

        player.transform.position = new Vector3(40, 8.5f, 0); // back at the wall: another hand comes
        EngineHost.Step(2);
        // The pool held 8 at the start. The killed hand left it at 7, and this second hand out
        // makes 6.
        GameObject second = GameObject.Find("Hand");
        Assert.Equal(6, top.num_masters); // a killed hand is not given back
        player.transform.position = new Vector3(40, 0, 0);
        EngineHost.Step();
        // Stepping onto the Despawn trigger hides the hand: its renderer and collider are off, but
        // the object remains.
        Assert.False(second.GetComponent<SpriteRenderer>().enabled);
        Assert.False(second.GetComponent<BoxCollider>().enabled);

        // Turning the holder 90° about z must not turn the sprite. Euler(0, 180, 0) sends right to
        // (-1, 0, 0) and leaves up as up, which is what the two checks test.
        holder.transform.Rotate(0, 0, 90);
        EngineHost.Step();
        Near(new Vector3(-1, 0, 0), sprite.transform.rotation * Vector3.right); // held at (0, 180, 0)
        Near(Vector3.up, sprite.transform.rotation * Vector3.up);
    }

    /// <summary>
    /// Signed angle in degrees from from to to in the x-y plane, counterclockwise positive, in
    /// (-180, 180]; z is ignored. For from (1, 0) and to (0, 1), the cross term is 1 and the dot is
    /// 0, giving 90.
    /// </summary>
    private static float Degrees(Vector3 from, Vector3 to) =>
        (float)(Math.Atan2(from.x * to.y - from.y * to.x, from.x * to.x + from.y * to.y) * 180 / Math.PI);

    [Fact]
    public void BossShuttlesFiresThreeFireballsAtThePlayerAndAfterSixHitsShowsTheHealthIncrease()
    {
        GameObject player = Scene(66, 47.5f);
        var spawner = Make("Tile_DOOR_BOTTOM_BOSS", "Untagged", 74, 44, typeof(SpawnAquamentas)).GetComponent<SpawnAquamentas>();
        GameObject upgrade = Box("Health Increase", "Untagged", 74, 46, true, typeof(SpriteRenderer));
        upgrade.GetComponent<SpriteRenderer>().enabled = upgrade.GetComponent<BoxCollider>().enabled = false;
        GameObject boss = Box("Aquamentas", "Aquamentas", 74, 49.5f, true, typeof(Rigidbody), typeof(SpriteRenderer));
        // The head is a trigger child of the boss with its own script; the hits below are laid on
        // the head's position.
        GameObject head = Box("Head", "Aquamentas_Head", 74, 50.5f, true, typeof(Aquamentas_Head));
        head.transform.parent = boss.transform;
        var aquamentas = boss.AddComponent<Aquamentas>();
        (aquamentas.roar_sound_clip, aquamentas.fire_sound_clip, aquamentas.boss_death_sound_clip) =
            (new AudioClip("roar"), new AudioClip("fire"), new AudioClip("boss dies"));

        EngineHost.Step();
        Assert.Equal(new[] { "roar" }, EngineHost.Played);
        EngineHost.Run(2.1f);
        AssertAt(73, 49.5f, boss, 0.05f); // 2 s left at 0.5/s
        EngineHost.Run(2f);
        // After the 2 s leftward leg, it heads right at the same 0.5 per second.
        Assert.Equal(new Vector3(0.5f, 0, 0), boss.GetComponent<Rigidbody>().velocity);

        GameObject mid = null;
        for (int i = 0; i < 150 && mid == null; i++) { EngineHost.Step(); mid = GameObject.Find("Fireball_Mid"); }
        // The fireballs appear at about 6 s of game time.
        Assert.InRange(Time.time, 6f, 6.1f);
        Assert.Contains("fire", EngineHost.Played);
        Vector3 aim = mid.GetComponent<Fireball>().trajectory;
        // The middle fireball aims along the unit vector from the boss's centre to the player.
        Near((player.transform.position - boss.transform.position).normalized, aim);
        // Assert.Equal's third argument counts decimal places, so each angle must round to ±20.00.
        // The top fireball is turned 20° clockwise from the middle one, and the bottom one 20°
        // counterclockwise.
        Assert.Equal(-20f, Degrees(aim, GameObject.Find("Fireball_Top").GetComponent<Fireball>().trajectory), 2);
        Assert.Equal(20f, Degrees(aim, GameObject.Find("Fireball_Bot").GetComponent<Fireball>().trajectory), 2);
        EngineHost.Run(4.5f);
        Assert.True(mid == null, "the fireball ends on the player");

        // Hit takes any Component, so the head's Transform serves as the target.
        Hit(head.transform, "Sword");
        Assert.Equal(Color.black, boss.GetComponent<SpriteRenderer>().material.color);
        // Counting the first Sword hit, these make five; the boss survives them and the upgrade
        // stays hidden.
        foreach (string weapon in new[] { "Bow", "blast", "Sword", "Bow" }) Hit(head.transform, weapon);
        Assert.False(upgrade.GetComponent<SpriteRenderer>().enabled);
        // The sixth hit kills it: the spawner is marked dead and the Health Increase is shown.
        Hit(head.transform, "Sword");
        Assert.True(boss == null);
        Assert.True(spawner.dead);
        Assert.True(upgrade.GetComponent<SpriteRenderer>().enabled && upgrade.GetComponent<BoxCollider>().enabled);
        Assert.Contains("boss dies", EngineHost.Played);
    }

    [Fact]
    public void TheRoomRoarsOnEntryAndTheBossRoarStopsOnlyWhileTheBossLives()
    {
        GameObject player = Scene(0, 0);
        var spawner = Make("Tile_DOOR_BOTTOM_BOSS", "Untagged", 0, -20, typeof(SpawnAquamentas)).GetComponent<SpawnAquamentas>();
        // BossRoar starts with play set, so its clip plays in the first frame.
        var bossRoar = Make("Tile_DOOR_LEFT_BOSS", "Untagged", -20, 0, typeof(BossRoar)).GetComponent<BossRoar>();
        (bossRoar.roar_sound_clip, bossRoar.play) = (new AudioClip("boss roar"), true);
        Box("Roar", "Untagged", 5, 0, true, typeof(Roar)).GetComponent<Roar>().roar_sound_clip = new AudioClip("roar");
        // Roar at x 5 and No Roar at x 10 are triggers the player is moved onto.
        Box("No Roar", "Untagged", 10, 0, true, typeof(NoBossRoar));
        int BossRoars() => EngineHost.Played.Count(n => n == "boss roar");

        EngineHost.Step();
        Assert.Equal(new[] { "boss roar" }, EngineHost.Played);
        player.transform.position = new Vector3(5, 0, 0);
        EngineHost.Run(2.64f);
        Assert.DoesNotContain("roar", EngineHost.Played);
        // The room's roar comes between 2.64 and 2.68 s after the player steps onto Roar.
        EngineHost.Run(0.04f);
        Assert.Contains("roar", EngineHost.Played);

        player.transform.position = new Vector3(10, 0, 0);
        EngineHost.Step();
        // Entering No Roar while the boss lives clears play.
        Assert.False(bossRoar.play);
        EngineHost.Run(9f); // past the 10.6 s repeat
        // No second boss roar follows while play is off.
        Assert.Equal(1, BossRoars());

        (spawner.dead, bossRoar.play) = (true, true);
        player.transform.position = Vector3.zero;
        EngineHost.Step();
        player.transform.position = new Vector3(10, 0, 0);
        EngineHost.Step();
        // This time No Roar leaves play on, and the boss clip has played a second time.
        Assert.True(bossRoar.play);
        Assert.Equal(2, BossRoars());
    }
}
