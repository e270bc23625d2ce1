/*
 * Drives the player's story scripts through whole scenarios: locked doors and keys, the triforce
 * and the win screen, hits, invincibility and game over, the WallMaster grab, the HUD counters,
 * the pause menu, the HUD slide and the key-one cheat. StoryPlayer builds the player and wires one
 * shared Inventory into every component that reads it. It also builds the HUD under Canvas and the
 * end-screen objects. Each test then advances the engine and checks positions, enabled flags,
 * sprites and the names of the clips played. AssertEndMenu is shared by the win and game-over
 * paths and walks the three menu choices in order.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerStateTests : EngineTest
{
    // The three spots of the victory and game-over menus, top to bottom.
    private static readonly Vector3[] Spots = { new Vector3(84.7f, 51.65f, 0), new Vector3(83f, 50.32f, 0), new Vector3(84f, 49f, 0) };

    /// <summary>The story Player with its HUD under "Canvas", the camera, "Level" and the end screens.</summary>
    private static GameObject StoryPlayer(float x = 0, float y = 0)
    {
        // Each clip gets its own name because the tests check EngineHost.Played by name; the
        // camera's clip is the "music" that the opening hands over.
        Make("Main Camera", "MainCamera", 0, 0, typeof(Camera)).AddComponent<AudioSource>().clip = new AudioClip("music");
        GameObject p = Make("Player", "Player", x, y, typeof(Rigidbody), typeof(BoxCollider), typeof(Animator), typeof(SpriteRenderer),
            typeof(Inventory), typeof(ArrowKeyMovement), typeof(Collector), typeof(Health), typeof(StartButton), typeof(Cheats),
            typeof(InventorySelector), typeof(Sword), typeof(Bow), typeof(Bomb), typeof(Boomerang));
        var inv = p.GetComponent<Inventory>();
        p.GetComponent<SpriteRenderer>().sprite = new Sprite("link");
        Health health = p.GetComponent<Health>();
        // All of these hold the same Inventory, so a pickup, cheat or hit that one script applies
        // is what the others read; Boomerang calls its field inv.
        health.inventory = p.GetComponent<StartButton>().inventory = p.GetComponent<InventorySelector>().inventory = inv;
        p.GetComponent<Bow>().inventory = p.GetComponent<Bomb>().inventory = p.GetComponent<Boomerang>().inv = inv;
        (health.damaged_sound_clip, health.death_sound_clip, health.game_over_music) = (new AudioClip("hurt"), new AudioClip("death"), new AudioClip("game over"));
        Collector c = p.GetComponent<Collector>();
        (c.unlock_door_sound_clip, c.triforce_collection_sound_clip, c.win_game_music, c.triforcePose) =
            (new AudioClip("unlock"), new AudioClip("triforce"), new AudioClip("win"), new Sprite("triforcePose"));
        p.GetComponent<InventorySelector>().selection_changed_sound_clip = new AudioClip("select");
        // These four start disabled, so the pause-menu and cheat tests can watch the game itself
        // switch them on and off.
        foreach (Behaviour b in new Behaviour[] { p.GetComponent<InventorySelector>(), p.GetComponent<Bow>(), p.GetComponent<Bomb>(), p.GetComponent<Boomerang>() })
            b.enabled = false;

        var canvas = Make("Canvas", "Untagged", 0, 0, typeof(Canvas)).transform;
        // Ui makes a child of Canvas with one Behaviour that is off unless on is true; a null type
        // gives a bare object, as for ScorePanel.
        GameObject Ui(string name, Type type, bool on = false)
        {
            GameObject g = Make(name);
            g.transform.parent = canvas;
            if (type != null) ((Behaviour)g.AddComponent(type)).enabled = on;
            return g;
        }
        foreach (string n in new[] { "Bomb In Inventory", "Boomerang Selected", "Bomb Selected", "Bow Selected", "Bow UI", "Bomb UI", "Boomerang UI", "Health_Cheat" })
            Ui(n, typeof(Image));
        // (239, 610) for the selector and (400, 610) for the panel are their resting spots; the
        // pause-menu test slides both down to y = 305 and back.
        Ui("Item Selector Image", typeof(Image), true).transform.position = new Vector3(239, 610, 0);
        GameObject panel = Ui("ScorePanel", null);
        panel.AddComponent<RectTransform>();
        panel.transform.position = new Vector3(400, 610, 0);
        Ui("Rupee_Text", typeof(Text), true).AddComponent<RupeeDisplayer>().inventory = inv;
        Ui("Key_Text", typeof(Text), true).AddComponent<KeyDisplayer>().inventory = inv;
        Ui("Bomb_Text", typeof(Text), true).AddComponent<BombDisplayer>().inventory = inv;
        Ui("Health_Text", typeof(Text), true).AddComponent<Health_Displayer>().inventory = inv;
        Ui("Life_Ticker", typeof(Text), true).AddComponent<Life_Displayer>().inventory = inv;

        // Level, the two end-screen renderers and the heart start present but hidden;
        // AssertEndMenu expects Level gone and the renderers shown once an end screen is up.
        Make("Level");
        Make("Game_Over_Text").AddComponent<SpriteRenderer>().enabled = false;
        Make("Game_Over_Screen").AddComponent<MeshRenderer>().enabled = false;
        // The heart starts hidden at (87.5, 48), below the lowest of the Spots.
        Make("Select Heart", "Untagged", 87.5f, 48).AddComponent<SpriteRenderer>().enabled = false;
        return p;
    }

    private static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;
    private static bool ImageOn(string name) => GameObject.Find(name).GetComponent<Image>().enabled;

    /// <summary>The end screen is up: Shift goes to each spot in turn and Return acts on it.</summary>
    private static void AssertEndMenu(string replayScene)
    {
        GameObject heart = GameObject.Find("Select Heart");
        Assert.True(heart.GetComponent<SpriteRenderer>().enabled);
        Assert.True(GameObject.Find("Game_Over_Screen").GetComponent<MeshRenderer>().enabled);
        // Once an end screen is up, Canvas and Level are gone from the scene and the camera has
        // moved to (87.5, 50.8).
        Assert.Null(GameObject.Find("Canvas"));
        Assert.Null(GameObject.Find("Level"));
        AssertAt(87.5f, 50.8f, Camera.main.gameObject);
        // StartButton, which opens the pause menu on Return in the pause-menu test, is off here.
        Assert.False(GameObject.Find("Player").GetComponent<StartButton>().enabled);
        // Each Shift moves the heart to the next spot, top first. Together the three Returns load
        // the replay scene, then MainMenu, and call Quit, which the two asserts below check.
        foreach (Vector3 spot in Spots)
        {
            EngineHost.Press(KeyCode.LeftShift);
            EngineHost.Step();
            AssertAt(spot.x, spot.y, heart);
            EngineHost.Press(KeyCode.Return);
            EngineHost.Step();
        }
        Assert.Equal(new[] { replayScene, "MainMenu" }, EngineHost.LoadedScenes);
        Assert.True(EngineHost.QuitCalled);
    }

    private static GameObject Door(string name, float x, float y)
    {
        GameObject door = Box(name, "locked_door", x, y, false, typeof(Animator));
        // A second collider sits on the solid one: a trigger 1 wide and 1.5 tall; the door test
        // expects both of them off after an unlock.
        var trigger = door.AddComponent<BoxCollider>();
        (trigger.isTrigger, trigger.size) = (true, new Vector3(1, 1.5f, 1));
        return door;
    }

    [Fact]
    public void AKeyOpensTheLockedDoorAndWithoutOneTheNextStaysShut()
    {
        GameObject player = StoryPlayer(0, -2);
        player.GetComponent<Inventory>().add_key(1);
        // One key for three doors: the first opens, the twin at (1, 0) is destroyed with it, and
        // the sideways door at (0, 3) stays shut.
        GameObject door = Door("LockedDoorPair1", 0, 0), twin = Door("LockedDoorPair1.5", 1, 0), sideways = Door("LockedDoorSideways", 0, 3);

        EngineHost.Hold(KeyCode.UpArrow);
        // 1.5 s of UpArrow from y = -2 is long enough to walk through the first door and reach the
        // sideways one.
        EngineHost.Run(1.5f);
        Assert.Equal(new[] { "Unlock" }, door.GetComponent<Animator>().triggered);
        Assert.All(door.GetComponentsInChildren<BoxCollider>(), box => Assert.False(box.enabled));
        // Compared with == so that the check passes once the twin has been destroyed.
        Assert.True(twin == null);
        // The single key is used up, 1 before and 0 after, and the unlock sound plays exactly
        // once.
        Assert.Equal(0, player.GetComponent<Inventory>().return_keys());
        Assert.Single(EngineHost.Played, clip => clip == "unlock");
        // Walked through the first door, then stopped by the sideways one, which no key opens.
        AssertAt(0, 2, player);
        Assert.True(sideways != null && sideways.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void TriforceShowsFlashesAndTouchingItWinsTheGame()
    {
        GameObject player = StoryPlayer();
        // The room trigger sits over the player at the origin, so the player is inside it from the
        // first step.
        Box("Triforce Room", "Untagged", 0, 0, true, typeof(SpawnTriforce));
        GameObject triforce = Box("Triforce", "triforce", 4, 0, true, typeof(SpriteRenderer), typeof(TriFlash));
        var shown = triforce.GetComponent<SpriteRenderer>();
        shown.enabled = false;
        (triforce.GetComponent<TriFlash>().color1, triforce.GetComponent<TriFlash>().color2) = (new Sprite("gold"), new Sprite("white"));

        // The triforce is still hidden at 2.6 s and shown by 2.7 s.
        EngineHost.Run(2.6f);
        Assert.False(shown.enabled);
        EngineHost.Run(0.1f);
        Assert.True(shown.enabled);
        var seen = new System.Collections.Generic.HashSet<string>();
        // Over ten steps the sprite takes both names, gold and white, so TriFlash switches between
        // its two sprites.
        for (int i = 0; i < 10; i++) { EngineHost.Step(); seen.Add(shown.sprite.name); }
        Assert.Equal(2, seen.Count);

        // Moving the player onto the triforce at (4, 0) wins the game: the pose sprite is shown,
        // movement and collider are off, and the triforce is raised 0.75 above.
        player.transform.position = new Vector3(4, 0, 0);
        EngineHost.Step();
        Assert.Equal("triforce", EngineHost.Played.Last());
        Assert.Equal("triforcePose", player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(player.GetComponent<ArrowKeyMovement>().enabled || player.GetComponent<Collider>().enabled);
        AssertAt(4, 0.75f, triforce);
        // The end screen is still hidden 7.3 s after the touch and is up, with "win" playing, by
        // 7.5 s.
        EngineHost.Run(7.3f);
        Assert.False(GameObject.Find("Select Heart").GetComponent<SpriteRenderer>().enabled);
        EngineHost.Run(0.2f);
        Assert.Equal("win", EngineHost.Played.Last());
        // Winning offers a replay of Dungeon_Zelda.
        AssertEndMenu("Dungeon_Zelda");
    }

    [Fact]
    public void AHitCostsALifeKnocksBackFlashesAndStayingHitsAgainUntilGameOver()
    {
        GameObject player = StoryPlayer();
        var inv = player.GetComponent<Inventory>();
        // The player starts with the 6 lives the HUD test shows, so -4 leaves 2: this Gel hit
        // leaves 1 and the next hit is fatal.
        inv.add_Life(-4);
        // A box 6 wide centred at x = 1 covers x from -2 to 4, so the knockback to -1.76 leaves
        // the player still inside it.
        Box("Gel", "Gel", 1, 0, true).GetComponent<BoxCollider>().size = new Vector3(6, 2, 1);
        // The material colour shows the hurt state: cyan while hit, white once it ends.
        Material look = player.GetComponent<SpriteRenderer>().material;

        EngineHost.Step();
        Assert.Equal(1, inv.return_Life());
        Assert.Equal(Color.cyan, look.color);
        Assert.False(player.GetComponent<ArrowKeyMovement>().enabled);
        EngineHost.Run(0.6f);
        // Pushed left at 8/s for 0.2 s, control back, still inside the Gel but invincible.
        AssertAt(-1.76f, 0, player, 0.05f);
        Assert.Equal(Color.white, look.color);
        Assert.True(player.GetComponent<ArrowKeyMovement>().enabled);
        Assert.Equal(1, inv.return_Life());
        // By 0.8 s the invincibility has lapsed, and staying in the Gel costs the last life: the
        // collider goes off and the death clip plays.
        EngineHost.Run(0.2f);
        Assert.Equal(0, inv.return_Life());
        Assert.False(player.GetComponent<Collider>().enabled);
        Assert.Contains("death", EngineHost.Played);

        // The game-over screen stays hidden for 2.5 more seconds, then shows with "game over"
        // music within 0.2 s more.
        EngineHost.Run(2.5f);
        Assert.False(GameObject.Find("Select Heart").GetComponent<SpriteRenderer>().enabled);
        EngineHost.Run(0.2f);
        Assert.Equal("game over", EngineHost.Played.Last());
        // Game over offers a replay of Jordan_Zelda instead.
        AssertEndMenu("Jordan_Zelda");
    }

    [Fact]
    public void EachHarmfulTagCostsOneLifeAndAHarmlessBoomerangNone()
    {
        GameObject player = StoryPlayer();
        var inv = player.GetComponent<Inventory>();
        // 6 + 4 = 10 lives cover the eight harmful hazards and leave 2 at the end.
        inv.add_Life(4);
        EngineHost.Step();
        foreach (var (tag, harmful) in new[] { ("BladeTrap", true), ("Stalfo", true), ("Keese", true), ("Gel", true), ("Goriya", true),
            ("Goriya_Boomerang", true), ("Goriya_Boomerang", false), ("Fireball", true), ("Aquamentas", true) })
        {
            int life = inv.return_Life();
            Vector3 p = player.transform.position;
            // Each hazard is placed 0.5 right of wherever the last knockback left the player, so
            // it overlaps the player at once.
            GameObject hazard = Box(tag, tag, p.x + 0.5f, p.y, true);
            if (tag == "Goriya_Boomerang")
            {
                // Only its flag counts here; its flight is the Goriya's job.
                var boomerang = hazard.AddComponent<Goriya_Boomerang>();
                (boomerang.enabled, boomerang.harmful) = (false, harmful);
            }
            EngineHost.Step(3); // staying inside it two more frames costs nothing more
            // The tag is the failure message, so a failing case names its hazard.
            Assert.True(inv.return_Life() == (harmful ? life - 1 : life), tag);
            // Deactivating the hazard and waiting 0.8 s lets the invincibility lapse, as in the
            // hit test, before the next hazard.
            hazard.SetActive(false);
            EngineHost.Run(0.8f);
        }
    }

    [Fact]
    public void AWallMasterCarriesThePlayerAndDropsItAtTheEntranceOnceGone()
    {
        // The player stands at (39.5, 20), just below Top_Collider at y = 21, and the hand is at
        // (40, 20).
        GameObject player = StoryPlayer(39.5f, 20);
        GameObject wall = Make("Top_Collider", "Untagged", 39.5f, 21);
        wall.AddComponent<Spawn_WallMaster>().sprite_close = new Sprite("closed");
        GameObject hand = Box("Hand", "WallMaster", 40, 20, true, typeof(Rigidbody), typeof(SpriteRenderer));
        (hand.GetComponent<Rigidbody>().isKinematic, hand.transform.parent) = (true, wall.transform);
        var handLook = hand.GetComponent<SpriteRenderer>();

        EngineHost.Step(10);
        // Ten steps in, the player has been pulled onto the hand at (40, 20) and has lost control.
        AssertAt(40, 20, player);
        Assert.False(player.GetComponent<ArrowKeyMovement>().enabled);
        Assert.Equal("closed", handLook.sprite.name);
        Assert.Equal(5, player.GetComponent<Inventory>().return_Life()); // the grab costs one life, not one a frame
        // Destroying the hand ends the grab: two steps later the player is at the entrance (39.5,
        // 2), the camera is at (39.5, 6.8) and movement is back.
        UnityEngine.Object.Destroy(hand);
        EngineHost.Step(2);
        AssertAt(39.5f, 2, player);
        AssertAt(39.5f, 6.8f, Camera.main.gameObject);
        Assert.True(player.GetComponent<ArrowKeyMovement>().enabled);
    }

    private static readonly string[] Counters = { "Rupee_Text", "Key_Text", "Bomb_Text", "Health_Text", "Life_Ticker" };

    [Fact]
    public void HudCountersFollowTheInventory()
    {
        StoryPlayer();
        EngineHost.Step();
        // The starting counts are 0 rupees, 0 keys, 0 bombs and 6 health, which shows both as a
        // number and as "Life: 6".
        Assert.Equal(new[] { "0", "0", "0", "6", "Life: 6" }, Counters.Select(TextOf));
        // The four pickups and the Keese all overlap the player at the origin in the same step;
        // the result shows that a bomb pickup adds 4, the two rupees add 6 together and the Keese
        // costs one life.
        foreach (string tag in new[] { "rupee", "blue_rupee", "key", "bomb" }) Box(tag, tag, 0, 0, true);
        Box("Keese", "Keese", 0.5f, 0, true);
        EngineHost.Step();
        Assert.Equal(new[] { "6", "1", "4", "5", "Life: 5" }, Counters.Select(TextOf));
    }

    [Fact]
    public void PauseMenuSelectsAWeaponAndEquipsItOnTheWayBack()
    {
        GameObject player = StoryPlayer();
        // Four bombs give Bomb something to equip; owning the boomerang is set on both Collector
        // and Boomerang, and its UI is shown to match.
        player.GetComponent<Inventory>().add_bomb(4);
        player.GetComponent<Collector>().hasBoomerang = player.GetComponent<Boomerang>().enabled = true;
        GameObject.Find("Boomerang UI").GetComponent<Image>().enabled = true;
        GameObject panel = GameObject.Find("ScorePanel"), selector = GameObject.Find("Item Selector Image");
        Material look = player.GetComponent<SpriteRenderer>().material;

        // Return pauses: Color.clear hides the player, and its collider and movement go off.
        EngineHost.Press(KeyCode.Return);
        EngineHost.Step();
        Assert.Equal(Color.clear, look.color);
        Assert.False(player.GetComponent<Collider>().enabled || player.GetComponent<ArrowKeyMovement>().enabled);
        // After 1 s the panel is between its start at 610 and its target at 305; by 3.1 s it and
        // the selector have settled at y = 305.
        EngineHost.Run(1f);
        Assert.InRange(panel.transform.position.y, 306f, 600f);
        EngineHost.Run(2.1f);
        AssertAt(400, 305, panel);
        AssertAt(239, 305, selector);
        // The equipped boomerang starts out selected.
        Assert.True(ImageOn("Boomerang Selected"));

        EngineHost.Hold(KeyCode.RightArrow);
        // RightArrow is held only until the selector first moves, at most ten steps, and then
        // released, so the selector moves one slot: from 239 to 280.
        for (int i = 0; i < 10 && selector.transform.position.x == 239; i++) EngineHost.Step();
        EngineHost.Release(KeyCode.RightArrow);
        AssertAt(280, 305, selector);
        Assert.True(ImageOn("Bomb Selected") && !ImageOn("Boomerang Selected"));
        Assert.Contains("select", EngineHost.Played);

        // A second Return unpauses. After 3.1 s the panel is back at 610, the selected Bomb is
        // equipped and shown, Boomerang is unequipped, the selector is off and the player is
        // visible again.
        EngineHost.Press(KeyCode.Return);
        EngineHost.Run(3.1f);
        AssertAt(400, 610, panel);
        Assert.True(player.GetComponent<Bomb>().enabled && ImageOn("Bomb UI"));
        Assert.False(player.GetComponent<Boomerang>().enabled || ImageOn("Boomerang UI"));
        Assert.True(player.GetComponent<Collider>().enabled && player.GetComponent<ArrowKeyMovement>().enabled);
        Assert.False(player.GetComponent<InventorySelector>().enabled);
        Assert.Equal(Color.white, look.color);
    }

    [Fact]
    public void SpaceEasesTheHudOffToTheLeftAndBack()
    {
        StoryPlayer();
        GameObject hud = Make("HUD");
        hud.AddComponent<RectTransform>();
        hud.transform.parent = GameObject.Find("Canvas").transform;
        hud.AddComponent<LerpToDesiredUIPosition>();
        EngineHost.Press(KeyCode.Space);
        EngineHost.Step();
        // One step covers a tenth of the way to -272, which is -27.2; after 2 s the HUD has
        // settled at -272, and a second Space brings it back to 0.
        AssertAt(-27.2f, 0, hud);
        EngineHost.Run(2f);
        AssertAt(-272, 0, hud);
        EngineHost.Press(KeyCode.Space);
        EngineHost.Run(2f);
        AssertAt(0, 0, hud);
    }

    [Fact]
    public void KeyOneTopsUpTheCountsAndAgainRestoresThem()
    {
        GameObject player = StoryPlayer();
        var inv = player.GetComponent<Inventory>();
        // The counts before the cheat are 3 rupees, 1 key, 0 bombs and 6 - 2 = 4 lives.
        inv.add_Rupee(3);
        inv.add_key(1);
        inv.add_Life(-2);
        EngineHost.Press(KeyCode.Alpha1);
        EngineHost.Run(0.1f);
        // One press adds 1000 rupees, 10 keys, 10 bombs and 10 lives, giving 1003, 11, 10 and 14.
        Assert.Equal(new[] { 1003, 11, 10, 14 }, new[] { inv.return_Rupees(), inv.return_keys(), inv.return_bombs(), inv.return_Life() });
        // While the cheat is on, the first three counters read "A", Health_Text is hidden,
        // Health_Cheat is shown and Bomb is equipped.
        Assert.Equal(new[] { "A", "A", "A" }, Counters.Take(3).Select(TextOf));
        Assert.True(ImageOn("Health_Cheat") && ImageOn("Bomb UI") && player.GetComponent<Bomb>().enabled);
        Assert.False(GameObject.Find("Health_Text").GetComponent<Text>().enabled);

        // A second press puts back the earlier 3, 1, 0 and 4 and undoes the UI and Bomb changes.
        EngineHost.Press(KeyCode.Alpha1);
        EngineHost.Step(2);
        Assert.Equal(new[] { "3", "1", "0", "4" }, Counters.Take(4).Select(TextOf));
        Assert.False(ImageOn("Health_Cheat") || ImageOn("Bomb UI") || player.GetComponent<Bomb>().enabled);
        Assert.True(GameObject.Find("Health_Text").GetComponent<Text>().enabled);
    }
}
