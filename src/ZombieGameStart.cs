/*
 * Runs the dungeon scene's opening: sets the screen resolution, rebuilds the A* grid graph, and
 * plays a short scripted entrance in which the player walks in and the entrance wall crumbles
 * before player control is turned on.
 */
using System.Collections;
using Pathfinding;
using UnityEngine;

public class ZombieGameStart : MonoBehaviour
{
    public Sprite crumbledWall;
    public AudioClip door_sound_clip;
    public AudioClip running_sound_clip;
    
    private GameObject player;
    
    void Awake()
    {
        // 450 by 385 pixels, fullscreen.
        Screen.SetResolution(450, 385, true);
    }
    
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        StartCoroutine("EnterDungeon");
        
        GridGraph gg = AstarPath.active.data.gridGraph;
        // Scans the active grid graph at startup so its nodes reflect the scene's colliders.
        AstarPath.active.Scan(gg);
    }
    
    IEnumerator EnterDungeon()
    {
        AudioSource.PlayClipAtPoint(running_sound_clip, Camera.main.transform.position);
        yield return new WaitForSecondsRealtime(0.5f);
        
        // At 4 units/s for 0.5 s, the player moves 2 units upward.
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 4);
        yield return new WaitForSecondsRealtime(0.5f);
        player.GetComponent<Rigidbody>().velocity = new Vector2(0, 0);
        
        // Swaps the entrance tile's sprite to the crumbled wall once the player has stopped.
        GameObject.Find("Tile_ENTRANCE").GetComponent<SpriteRenderer>().sprite = crumbledWall;
        
        AudioSource.PlayClipAtPoint(door_sound_clip, Camera.main.transform.position);
        yield return new WaitForSecondsRealtime(1f);
        
        // Control starts about 2 s in: a 0.5 s lead-in, a 0.5 s walk, then 1 s after the door
        // sound. After that, the camera's AudioSource starts playing.
        player.GetComponent<Collider>().enabled = true;
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        Camera.main.GetComponent<AudioSource>().Play();
        
        StopCoroutine("EnterDungeon");
    }
}
