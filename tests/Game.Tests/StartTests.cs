/*
 * Drives the title menu and the story opening through simulated frames with EngineHost, then
 * checks sprites, colours, positions and which scene EngineHost.LoadedScenes records.
 */
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
    [Fact]
    public void MainMenuCyclesThenSelectsSurvival()
    {
        GameObject board = MainMenu.Build();
        GameObject heart = GameObject.Find("Select Heart"), wave1 = GameObject.Find("Wave 1"), crest = GameObject.Find("Cresting Wave");
        // One frame lets the menu set its first sprite; the crest starts as Color.clear and turns
        // white with the second screen by 0.12 s.
        EngineHost.Step();
        Assert.Equal("screen1", board.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(Color.clear, crest.GetComponent<SpriteRenderer>().color);
        EngineHost.Run(0.12f);
        Assert.Equal("screen2", board.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(Color.white, crest.GetComponent<SpriteRenderer>().color);
        EngineHost.Run(0.2f);
        // The wave moves down while time runs; 0.1 s later it has been set back up, so its y never
        // stays below -9.4.
        Assert.True(wave1.transform.position.y < -5.8f);
        EngineHost.Run(0.1f);
        Assert.True(wave1.transform.position.y >= -9.4f, "the wave jumps back home below -9.4");

        EngineHost.Press(KeyCode.Return);
        EngineHost.Step();
        Assert.False(wave1.activeSelf);
        Assert.False(crest.activeSelf);
        Assert.Equal("selectionScreen", board.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(heart.GetComponent<SpriteRenderer>().enabled);

        // Each shift key moves the heart to another spot in one frame: RightShift to (-3.5, 0),
        // then LeftShift to (-5, -2.23), the spot where Return loads SurvivalMode.
        EngineHost.Press(KeyCode.RightShift);
        EngineHost.Step();
        AssertAt(-3.5f, 0, heart);
        EngineHost.Run(0.5f);
        EngineHost.Press(KeyCode.LeftShift);
        EngineHost.Step();
        AssertAt(-5f, -2.23f, heart);
        EngineHost.Press(KeyCode.Return);
        EngineHost.Step();
        Assert.Equal(new[] { "SurvivalMode" }, EngineHost.LoadedScenes);
    }

    [Fact]
    public void ReturnOnTheFirstSpotLoadsStoryMode()
    {
        MainMenu.Build();
        EngineHost.Press(KeyCode.Return);
        // With no shift press the heart stays on its first spot, so the second Return loads
        // Garnono_Zelda.
        EngineHost.Run(0.6f);
        EngineHost.Press(KeyCode.Return);
        EngineHost.Step();
        Assert.Equal(new[] { "Garnono_Zelda" }, EngineHost.LoadedScenes);
    }

    [Fact]
    public void StoryOpeningWalksInSealsTheEntranceAndHandsOverControl()
    {
        var camera = Make("Main Camera", "MainCamera", 0, 0, typeof(Camera));
        camera.AddComponent<AudioSource>().clip = new AudioClip("music");
        var player = Make("Player", "Player", 0, -5, typeof(Rigidbody));
        // The player's collider and movement start disabled before the opening runs for 1.02 s.
        player.AddComponent<BoxCollider>().enabled = false;
        player.AddComponent<ArrowKeyMovement>().enabled = false;
        var entrance = Make("Tile_ENTRANCE", "wall", 0, -6, typeof(SpriteRenderer));
        var start = Make("Game Start").AddComponent<GameStart>();
        start.crumbledWall = new Sprite("crumbledWall");

        EngineHost.Run(1.02f);
        AssertOpeningHandsOver(player, entrance);
    }
}
