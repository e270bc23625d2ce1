/*
 * Tests for the room scripts: door scrolling, fade transitions, the chest, keese, gel and boss
 * rooms, the push block, the old man room and the blade trap. Each test builds its scene from
 * small helpers; Player, MainCamera, PushBlock, Enemy and KeeseAt add just the components these
 * scripts use. Two ways of reaching a trigger are used: StandIn teleports the player onto it and
 * steps one frame, while WalkInto holds an arrow key until a script takes movement away. Timings
 * are checked at points just before and after expected events, so each Run duration brackets one
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests : EngineTest
{
    [Fact]
    public void DoorsScrollTheCameraOneRoomAndWalkThePlayerThrough()
    {
        var cam = MainCamera(0, 0);
        var player = Player(0, 0);
        // Each door is entered by walking toward it; a room is 16 units wide and 11 tall, and the
        // four doors go up, right, down and left.
        var doors = new (Type script, KeyCode key, Vector3 room)[]
        {
            (typeof(EnterDoorFromBottom), KeyCode.UpArrow, new Vector3(0, 11)),
            (typeof(EnterDoorFromLeft), KeyCode.RightArrow, new Vector3(16, 0)),
            (typeof(EnterDoorFromTop), KeyCode.DownArrow, new Vector3(0, -11)),
            (typeof(EnterDoorFromRight), KeyCode.LeftArrow, new Vector3(-16, 0)),
        };
        foreach (var (script, key, room) in doors)
        {
            Vector3 from = cam.transform.position, dir = room.normalized, p = player.transform.position;
            // The player is rounded to whole units before each door, since the previous pass may
            // leave it off the grid.
            player.transform.position = p = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), 0);
            // The door trigger is placed 2 units ahead, in the direction of the next room.
            Box("Door", "Untagged", p.x + 2 * dir.x, p.y + 2 * dir.y, true, script);
            WalkInto(key, player);
            // The door walks the player a further 2.64 units into the new room while the camera
            // scrolls.
            Vector3 through = player.transform.position + dir * 2.64f;
            EngineHost.Run(1f);
            // After 1 s the camera is past 30% but short of 95% of the room's distance, so the
            // scroll is still under way.
            Assert.InRange(Vector3.Distance(cam.transform.position, from) / room.magnitude, 0.3f, 0.95f);
            AssertAt(through.x, through.y, player, 0.05f);
            Assert.False(player.GetComponent<Collider>().enabled);
            // By 2.7 s the camera has arrived and the player has both collision and movement back.
            EngineHost.Run(1.7f);
            AssertAt(from.x + room.x, from.y + room.y, cam);
            Assert.True(player.GetComponent<Collider>().enabled && player.GetComponent<ArrowKeyMovement>().enabled);
        }
        // Four scrolls — up, right, down, left — bring the camera back to the origin.
        AssertAt(0, 0, cam);
    }

    [Fact]
    public void BowRoomFadesMovesPlayerAndCameraResetsTheBlockAndFadesBack()
    {
        var cam = MainCamera(10, 44);
        var player = Player(24, 50);
        var block = PushBlock("Tile_BOW_PUSHABLE_BLOCK", 24, 51);
        var screen = Make("Transition Screen", "Untagged", 10, 44, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        // The screen starts black, so the initial clear to alpha 0 can be seen.
        screen.material.color = Color.black;
        Box("Bow Room Stairs", "Untagged", 10, 41, true, typeof(EnterBowRoom));
        // Started after EnterBowRoom, this one clears the screen, which EnterBowRoom fades back in.
        Box("Bow Room Exit", "Untagged", 0, 60, true, typeof(ReturnToBladeTrapRoom));
        EngineHost.Run(1f);
        // Before the player enters, the block already stands at 24, 52; the later check at 24, 51
        // shows that entering resets it.
        AssertAt(24, 52, block);
        Assert.Equal(0f, screen.material.color.a);

        player.transform.position = new Vector3(10, 39, 0);
        WalkInto(KeyCode.UpArrow, player);
        EngineHost.Run(0.3f);
        // Entering the stairs hides the player's sprite while the screen fades.
        Assert.False(player.GetComponent<SpriteRenderer>().enabled);
        // 0.3 s in, the fade is partway.
        Assert.InRange(screen.material.color.a, 0.3f, 0.7f);
        EngineHost.Run(1.9f);
        // By 2.2 s the screen is nearly opaque.
        Assert.True(screen.material.color.a > 0.95f);
        EngineHost.Run(0.1f);
        // While the screen is dark, the player, camera and block are moved into the bow room, but
        // movement stays off.
        AssertAt(19, 54, player);
        AssertAt(23.5f, 50.8f, cam);
        AssertAt(24, 51, block);
        Assert.True(player.GetComponent<SpriteRenderer>().enabled);
        Assert.False(player.GetComponent<ArrowKeyMovement>().enabled);
        EngineHost.Run(2.3f);
        // The next 2.3 s walk the player down 2 units, to 19, 52, and fade the screen clear before
        // control returns.
        AssertAt(19, 52, player, 0.05f);
        Assert.True(player.GetComponent<Collider>().enabled && player.GetComponent<ArrowKeyMovement>().enabled);
        Assert.True(screen.material.color.a < 0.05f);
    }

    [Fact]
    public void ChestRoomDropsTwoBlueRupeesAndSealsTheHoleBehind()
    {
        var cam = MainCamera(39.5f, 5);
        var player = Player(39, 9);
        var rupee = EngineHost.Prefab("Blue Rupee");
        rupee.tag = "blue_rupee";
        var hole = Box("Tile_HOLE_CHEST", "wall", 39, 10, false, typeof(SpriteRenderer));
        // The hole starts open, with no collider; the chest door's script must close it.
        hole.GetComponent<BoxCollider>().enabled = false;
        var chest = Box("Chest Room Door", "Untagged", 39, 11, true, typeof(EnterChestRoomFromBottom)).GetComponent<EnterChestRoomFromBottom>();
        chest.blue_rupee = rupee.transform;
        chest.crumbledWall = new Sprite("crumbledWall");
        chest.door_sound_clip = new AudioClip("door");
        WalkInto(KeyCode.UpArrow, player);
        // At 2.7 s no rupee exists yet; by 2.9 s both have dropped.
        EngineHost.Run(2.7f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("blue_rupee"));
        EngineHost.Run(0.2f);
        // The two rupees land at 36, 16 and 42, 17, three units either side of the hole's x 39.
        Assert.Equal(new[] { (36f, 16f), (42f, 17f) }, GameObject.FindGameObjectsWithTag("blue_rupee").Select(At));
        Assert.Equal("crumbledWall", hole.GetComponent<SpriteRenderer>().sprite.name);
        // The hole shows the crumbledWall sprite and is solid again, sealing the way back.
        Assert.True(hole.GetComponent<BoxCollider>().enabled);
        Assert.Equal(new[] { "door" }, EngineHost.Played);
        // The camera has scrolled up one room, 11 units from y 5.
        AssertAt(39.5f, 16, cam);
        Assert.True(player.transform.position.y > 13 && player.GetComponent<ArrowKeyMovement>().enabled);
    }

    [Fact]
    public void KeeseRoomDoorLocksBehindThePlayerUntilItsLastKeeseDies()
    {
        var cam = MainCamera(39.5f, 27);
        var player = Player(34, 27);
        var door = Box("Tile_KEESE_DOOR", "wall", 24, 31.5f, false, typeof(SpriteRenderer));
        // The keese door starts open: no collider.
        door.GetComponent<BoxCollider>().enabled = false;
        var lockDoor = Box("Tile_DOOR_RIGHT_KEESE", "Untagged", 32, 27, true, typeof(LockDoor)).GetComponent<LockDoor>();
        lockDoor.lockedDoor = new Sprite("locked");
        lockDoor.unlockedDoor = new Sprite("open");
        lockDoor.door_sound_clip = new AudioClip("door");
        var top = Box("Keese Room Top", "Untagged", 24, 33.5f, true, typeof(EnterKeeseRoomFromTop)).GetComponent<EnterKeeseRoomFromTop>();
        top.lockedDoor = lockDoor.lockedDoor;
        top.door_sound_clip = lockDoor.door_sound_clip;

        WalkInto(KeyCode.LeftArrow, player);
        // Walking left through the door at x 32 scrolls the camera one room left, 39.5 → 23.5, and
        // locks the keese door.
        EngineHost.Run(2.9f);
        AssertAt(23.5f, 27, cam);
        Assert.Equal("locked", door.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(door.GetComponent<BoxCollider>().enabled);

        var keese = KeeseAt(new GameObject("Keese"), 20, 25);   // the room's last keese, cut down by a sword
        Box("Sword", "Sword", 20, 25, true);
        // The sword box over the keese kills it within two frames; with no keese left the door
        // opens.
        EngineHost.Step(2);
        // A destroyed object compares equal to null under Unity's == operator, but not under
        // Assert.Null.
        Assert.True(keese == null);
        Assert.Equal("open", door.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(door.GetComponent<BoxCollider>().enabled);

        player.transform.position = new Vector3(24, 35.5f, 0);
        WalkInto(KeyCode.DownArrow, player);
        // Entering from the top with the keese dead leaves the door open.
        EngineHost.Run(2.7f);
        Assert.Equal("open", door.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(door.GetComponent<BoxCollider>().enabled);
        // Two door sounds in all across the two entries.
        Assert.Equal(2, EngineHost.Played.Count(c => c == "door"));
        Assert.True(player.GetComponent<ArrowKeyMovement>().enabled);

        // Another room's LockDoor locks its own door behind the player, not the keese room's.
        var gelDoor = Box("Tile_GEL_DOOR", "wall", 50, 27, false, typeof(SpriteRenderer));
        var gelRoom = Box("Tile_DOOR_RIGHT_GEL", "Untagged", 60, 27, true, typeof(LockDoor)).GetComponent<LockDoor>();
        (gelRoom.door, gelRoom.lockedDoor) = (gelDoor, lockDoor.lockedDoor);
        player.transform.position = new Vector3(62, 27, 0);
        WalkInto(KeyCode.LeftArrow, player);
        // The gel room's LockDoor is given its own door, so only that one locks; the keese door
        // stays open.
        EngineHost.Run(2.9f);
        Assert.Equal("locked", gelDoor.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("open", door.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(door.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void BlockMovesOneTileAwayOnceAndOpensTheSecretDoorOnlyWithoutGels()
    {
        MainCamera(24, 38);
        Player(24, 36);
        var block = PushBlock("Tile_OLD_MAN_PUSHABLE_BLOCK", 24, 38);
        var door = Box("Tile_SECRET_MAN_DOOR", "wall", 30, 38, false);
        // While any object tagged Gel remains, pushing does not move the block.
        var gel = Make("Gel", "Gel", 20, 37);   // a gel still in the room: the block stays
        Walk(KeyCode.UpArrow, 1f);
        AssertAt(24, 38, block);
        Assert.True(door.activeSelf);

        UnityEngine.Object.Destroy(gel);
        // Stepping back before the second push lets the next walk up count as a fresh push.
        Walk(KeyCode.DownArrow, 0.2f);
        Walk(KeyCode.UpArrow, 1f);
        // The block moves exactly one tile, 38 → 39, away from the player, and the secret door is
        // deactivated.
        AssertAt(24, 39, block);
        Assert.False(door.activeSelf);
        // The secret sound plays before the unlock sound.
        Assert.Equal(new[] { "secret", "unlock" }, EngineHost.Played);

        Walk(KeyCode.DownArrow, 0.3f);
        Walk(KeyCode.UpArrow, 1f);
        // A second push leaves the block where it is and plays nothing: it moves only once.
        AssertAt(24, 39, block);
        Assert.Equal(2, EngineHost.Played.Count);
    }

    [Fact]
    public void OldManFiresAndLettersAppearThenTheRoomResets()
    {
        MainCamera(0, 0);
        var player = Player(0, -5);
        var names = new[] { "Fire1 Right", "Fire2 Right", "Fire1 Left", "Fire2 Left", "Old Man" }
            .Concat(Enumerable.Range(1, 30).Select(i => "Letter " + i)).ToArray();
        foreach (string name in names) Make(name, "Untagged", 0, 3, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = false;
        var room = Box("Tile_DOOR_RIGHT_OMR", "Untagged", 8, 0, true, typeof(OldManRoom)).GetComponent<OldManRoom>();
        room.secret_discovered_sound_clip = new AudioClip("secret");
        room.letter_sound_clip = new AudioClip("letter");
        var reset = Box("Old Man Room Exit", "Untagged", -8, 0, true, typeof(ResetOldManRoom));

        StandIn(player, room.gameObject);
        EngineHost.Run(2.4f);
        // Nothing shows at 2.4 s; by 2.6 s the old man and the first letter appear, and the
        // letters keep coming.
        Assert.False(Shown("Old Man"));
        EngineHost.Run(0.2f);
        Assert.True(Shown("Old Man") && Shown("Letter 1"));
        Assert.False(Shown("Letter 30"));
        var flames = new HashSet<bool>();
        for (int i = 0; i < 12; i++)
        {
            EngineHost.Step();
            // Each frame exactly one of a pair's two fire sprites is shown.
            Assert.NotEqual(Shown("Fire1 Right"), Shown("Fire2 Right"));
            Assert.NotEqual(Shown("Fire1 Left"), Shown("Fire2 Left"));
            flames.Add(Shown("Fire1 Right"));
        }
        // Both states of Fire1 Right were seen over 12 frames, so the flames alternate.
        Assert.Equal(2, flames.Count);
        EngineHost.Run(3f);
        // Skip(4) leaves out the fire sprites, which alternate, and checks that the old man and
        // all 30 letters are shown, with one letter sound each.
        Assert.All(names.Skip(4), name => Assert.True(Shown(name)));
        Assert.Equal(30, EngineHost.Played.Count(c => c == "letter"));

        StandIn(player, reset);
        EngineHost.Run(0.3f);
        // The exit trigger stops the burning and hides everything again.
        Assert.False(room.burn);
        Assert.All(names, name => Assert.False(Shown(name)));
    }

    [Fact]
    public void SensorLaunchesTheTrapAtThePlayerThenItReturnsAndResets()
    {
        var player = Player(5, 0);
        var trap = Make("Blade Trap", "BladeTrap", 0, 0, typeof(Rigidbody), typeof(Spike));
        trap.AddComponent<BoxCollider>().isTrigger = true;
        trap.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 1);
        // Row and column sensors: the third and fourth colliders, which Spike turns off for a run.
        var sensors = new[] { new Vector3(13, 0.9f, 1), new Vector3(0.9f, 13, 1) }.Select(size =>
        {
            var sensor = Make("Sensor", "Untagged", 0, 0, typeof(Detect));
            sensor.transform.parent = trap.transform;
            var c = sensor.AddComponent<BoxCollider>();
            c.isTrigger = true;
            c.size = size;
            return c;
        }).ToArray();
        var rb = trap.GetComponent<Rigidbody>();

        // The player at 5, 0 is in the row sensor: the trap launches right at 7 units/s and both
        // sensors go off.
        EngineHost.Run(0.2f);
        Assert.Equal(new Vector3(7, 0, 0), rb.velocity);
        Assert.DoesNotContain(sensors, c => c.enabled);
        EngineHost.Run(0.5f);
        // By 0.7 s it has turned and returns at 2 units/s, having stopped between x 3.5 and 4.1,
        // short of the player at 5.
        Assert.Equal(new Vector3(-2, 0, 0), rb.velocity);
        Assert.InRange(trap.transform.position.x, 3.5f, 4.1f);
        // The player steps down out of the row so the trap's return is not set off again.
        Walk(KeyCode.DownArrow, 0.3f);
        EngineHost.Run(2f);
        AssertAt(0, 0, trap);
        Assert.Equal(Vector3.zero, rb.velocity);
        // Back at the origin and stopped, the trap re-enables every collider, the sensors
        // included.
        Assert.All(trap.GetComponentsInChildren<BoxCollider>(), c => Assert.True(c.enabled));

        player.transform.position = new Vector3(0, -4, 0);
        EngineHost.Step();
        // Now in the column sensor, below, the trap launches down at 7 units/s the next frame.
        Assert.Equal(new Vector3(0, -7, 0), rb.velocity);
    }

    [Fact]
    public void KeeseRoomSpawnsOnceHidesOnLeavingAndRevivesOnlyItsOwnKeese()
    {
        var player = Player(0, 0);
        Make("Tile_HOLE_2", "Untagged", 55, 20, typeof(KeeseSpawned));
        var room = Box("Keese Room", "Untagged", 55, 23, true, typeof(SpawnKeese1));
        room.GetComponent<SpawnKeese1>().keese = KeeseAt(EngineHost.Prefab("Keese"), 0, 0).GetComponent<Rigidbody>();
        var exit = Box("Keese Room Exit", "Untagged", 47, 27, true, typeof(DespawnKeese));
        // A keese outside the room, which the room's despawn and respawn must treat differently.
        var elsewhere = KeeseAt(new GameObject("Keese"), 20, 5);

        StandIn(player, room);
        EngineHost.Run(2.4f);
        // Only the outside keese exists at 2.4 s; the spawn comes between 2.4 and 2.5 s.
        Assert.Single(GameObject.FindGameObjectsWithTag("Keese"));
        EngineHost.Run(0.1f);
        var spawned = GameObject.FindGameObjectsWithTag("Keese").Where(k => k != elsewhere).ToArray();
        // Eight keese at fixed positions around the room.
        Assert.Equal(new[] { (60f, 26f), (61f, 24f), (58f, 25f), (54f, 25f), (56f, 27f), (53f, 30f), (57f, 29f), (51f, 29f) }, spawned.Select(At));

        StandIn(player, exit);
        // Leaving turns off the sprite, script and collider of every keese, including the one
        // outside.
        Assert.All(spawned.Append(elsewhere), k => Assert.Equal(new[] { false, false, false }, Parts(k)));
        StandIn(player, room);
        EngineHost.Run(2.5f);
        // Re-entry adds no keese — nine in total, eight plus the outside one — because the room
        // spawns only once.
        Assert.Equal(9, GameObject.FindGameObjectsWithTag("Keese").Length);
        Assert.All(spawned, k => Assert.Equal(new[] { true, true, true }, Parts(k)));
        // Only the room's own keese are revived; the outside one stays hidden.
        Assert.Equal(new[] { false, false, false }, Parts(elsewhere));
    }

    [Fact]
    public void KeyComesOnceGelsComeOnEveryEntryAndTheBossUntilItIsDead()
    {
        var player = Player(0, 0);
        var keyRoom = Box("Tile_DOOR_LEFT_BOSS", "Untagged", 70, 35, true, typeof(Key34));
        keyRoom.GetComponent<Key34>().key = EngineHost.Prefab("Key").transform;
        keyRoom.GetComponent<Key34>().key.tag = "key";
        var gelRoom = Box("Gel Room", "Untagged", 8, 20, true, typeof(SpawnInfiniteGels));
        gelRoom.GetComponent<SpawnInfiniteGels>().gel = Enemy(EngineHost.Prefab("Gel"), "Gel", 0, 0, typeof(Gel)).GetComponent<Rigidbody>();
        var bossRoom = Box("Tile_DOOR_BOTTOM_BOSS", "Untagged", 74, 44, true, typeof(SpawnAquamentas)).GetComponent<SpawnAquamentas>();
        // The boss as far as these scripts look it up (its own scripts are tested with the enemies).
        bossRoom.aquamentas = Enemy(EngineHost.Prefab("Aquamentas"), "Aquamentas", 0, 0).GetComponent<Rigidbody>();
        var bossExit = Box("Boss Room Exit", "Untagged", 74, 40, true, typeof(DespawnAquamentas));

        // Entries are spaced past the delays: a Spawn that ends calls StopCoroutine("Spawn"), which
        // would also end another entry's Spawn still waiting.
        for (int entry = 0; entry < 2; entry++)
        {
            foreach (var room in new[] { keyRoom, gelRoom, bossRoom.gameObject }) StandIn(player, room);
            EngineHost.Run(3f);
        }
        // The key appears once, 4 units right of its trigger, despite two entries.
        Assert.Equal(new[] { (74f, 35f) }, GameObject.FindGameObjectsWithTag("key").Select(At));
        // Five gels per entry, ten after two.
        Assert.Equal(10, GameObject.FindGameObjectsWithTag("Gel").Length);
        // A boss is spawned at 74, 49.5 on each entry while it is not dead.
        Assert.Equal(new[] { (74f, 49.5f), (74f, 49.5f) }, GameObject.FindGameObjectsWithTag("Aquamentas").Select(At));

        StandIn(player, bossExit);
        // The boss exit removes every Aquamentas.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Aquamentas"));
        bossRoom.dead = true;   // as Aquamentas_Head sets it when the boss dies
        StandIn(player, keyRoom);
        StandIn(player, bossRoom.gameObject);
        EngineHost.Run(3f);
        Assert.Single(GameObject.FindGameObjectsWithTag("key"));
        // With dead set, the boss room spawns nothing, and the key room adds no second key.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Aquamentas"));
    }

    /// <summary>
    /// The player uses the four components the room scripts switch on and off.
    /// </summary>
    private static GameObject Player(float x, float y) =>
        Box("Player", "Player", x, y, false, typeof(Rigidbody), typeof(Animator), typeof(SpriteRenderer), typeof(ArrowKeyMovement));

    private static GameObject MainCamera(float x, float y) => Make("Main Camera", "MainCamera", x, y, typeof(Camera), typeof(AudioSource));

    /// <summary>A pushable block: solid, with a slightly larger trigger that feels the player's push.</summary>
    private static GameObject PushBlock(string name, float x, float y)
    {
        var block = Make(name, "block", x, y, typeof(Rigidbody), typeof(Pushed));
        // Kinematic, so the block moves only when its script moves it.
        block.GetComponent<Rigidbody>().isKinematic = true;
        block.AddComponent<BoxCollider>();
        var feel = block.AddComponent<BoxCollider>();
        feel.isTrigger = true;
        feel.size = new Vector3(1.5f, 1.5f, 1);
        block.GetComponent<Pushed>().secret_discovered_sound_clip = new AudioClip("secret");
        block.GetComponent<Pushed>().unlock_door_sound_clip = new AudioClip("unlock");
        return block;
    }

    private static GameObject Enemy(GameObject g, string tag, float x, float y, params Type[] scripts)
    {
        g.tag = tag;
        g.transform.position = new Vector3(x, y, 0);
        // Every enemy gets a Rigidbody, SpriteRenderer and Animator before any extra scripts, then
        // a trigger collider.
        foreach (Type t in new[] { typeof(Rigidbody), typeof(SpriteRenderer), typeof(Animator) }.Concat(scripts)) g.AddComponent(t);
        g.AddComponent<BoxCollider>().isTrigger = true;
        return g;
    }

    /// <summary>A keese held still (speed 0), so it stays where it is put.</summary>
    private static GameObject KeeseAt(GameObject g, float x, float y)
    {
        Enemy(g, "Keese", x, y, typeof(Keese)).GetComponent<Keese>().movement_speed = 0;
        return g;
    }

    private static bool[] Parts(GameObject keese) =>
        new[] { keese.GetComponent<SpriteRenderer>().enabled, keese.GetComponent<Keese>().enabled, keese.GetComponent<BoxCollider>().enabled };

    private static bool Shown(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>().enabled;

    private static (float, float) At(GameObject g) => (g.transform.position.x, g.transform.position.y);

    private static void StandIn(GameObject player, GameObject trigger)
    {
        // One frame on the trigger's position lets the trigger fire without walking there.
        player.transform.position = trigger.transform.position;
        EngineHost.Step();
    }

    private static void Walk(KeyCode key, float seconds)
    {
        EngineHost.Hold(key);
        EngineHost.Run(seconds);
        EngineHost.Release(key);
    }

    /// <summary>Walks until a trigger takes the player's control away.</summary>
    private static void WalkInto(KeyCode key, GameObject player)
    {
        EngineHost.Hold(key);
        // Capped at 100 frames, so a trigger that never fires fails the assertion instead of
        // looping forever.
        for (int i = 0; i < 100 && player.GetComponent<ArrowKeyMovement>().enabled; i++) EngineHost.Step();
        EngineHost.Release(key);
        Assert.False(player.GetComponent<ArrowKeyMovement>().enabled);
    }
}
