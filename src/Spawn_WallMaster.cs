/*
 * While a collider stays inside one of the four edge triggers named Top, Bottom, Left or
 * Right_Collider, it creates a "Hand" object with a WallMaster component and the open sprite. The
 * hand is placed just past that edge, 3 units to one side of the player, and a direction code from
 * 0 to 7 is recorded. Sibling Spawn_WallMaster components under the same parent share a budget:
 * one spawn sets spawning on all of them and lowers every num_masters by one. spawning is only
 * ever set true here, so after one spawn this code blocks further spawns.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Spawn_WallMaster : MonoBehaviour
{
    private GameObject player;
    private Vector3 player_position;
    private GameObject wallmaster;
    private Vector3 wallmaster_position;
    /// <summary>
    /// Each sibling keeps its own copy of this count, but every spawn lowers all of them. With
    /// equal starting values of 8, the group as a whole allows at most eight hands.
    /// </summary>
    public int num_masters = 8;
    public int wallmaster_direction;
    public Sprite sprite_open;
    public Sprite sprite_close;
    private SpriteRenderer wallmaster_renderer;
    public bool spawning;

    private void OnTriggerStay(Collider Coll)
    {
        // player is taken from whatever collider is inside before the tag is checked, so it can
        // hold a non-player object. Only the Player branch uses it, though.
        player = Coll.gameObject;
        player_position = player.transform.position;


        if (Coll.tag == "Player" && this.spawning == false && this.num_masters > 0)
        {
            // GetComponentsInChildren on the parent includes this component, so its own count
            // drops here too.
            foreach (Spawn_WallMaster script in this.gameObject.transform.parent.GetComponentsInChildren(typeof(Spawn_WallMaster)))
            {
                script.spawning = true;
                --script.num_masters;
            }

            wallmaster = new GameObject("Hand");
            wallmaster.AddComponent<WallMaster>();
            wallmaster_renderer = wallmaster.AddComponent<SpriteRenderer>();
            wallmaster_renderer.sprite = this.sprite_open;
            wallmaster_renderer.sortingOrder = 2;
            // The hand is parented under this edge trigger, but its position is set later in world
            // space, so the parenting doesn't shift where it appears.
            wallmaster.transform.parent = this.gameObject.transform;

            //Random Numbers
            float f = Random.Range(0.0f, 1.0f);

            // Direction codes: Top gives 0 for left and 1 for right, Bottom gives 2 and 3, Left
            // gives 4 for below and 5 for above, Right gives 6 and 7. For example, with
            // Top_Collider at y = 10, the player at x = 20 and f = 0.3, the hand goes to (17, 11)
            // with direction 0.
            if (Equals(this.gameObject.name, "Top_Collider"))
            {
                if (f <= 0.50)
                {
                    wallmaster_position = new Vector3(player_position.x - 3, this.transform.position.y + 1);
                    wallmaster_direction = 0;
                }
                else
                {
                    wallmaster_position = new Vector3(player_position.x + 3, this.transform.position.y + 1);
                    wallmaster_direction = 1;
                }
            }
            else if (Equals(this.gameObject.name, "Bottom_Collider"))
            {
                if (f <= 0.50)
                {
                    wallmaster_position = new Vector3(player_position.x - 3, this.transform.position.y - 1);
                    wallmaster_direction = 2;
                }
                else
                {
                    wallmaster_position = new Vector3(player_position.x + 3, this.transform.position.y - 1);
                    wallmaster_direction = 3;
                }
            }
            else if (Equals(this.gameObject.name, "Left_Collider"))
            {
                if (f <= 0.50)
                {
                    wallmaster_position = new Vector3(this.transform.position.x - 1, player_position.y - 3);
                    wallmaster_direction = 4;
                }
                else
                {
                    wallmaster_position = new Vector3(this.transform.position.x - 1, player_position.y + 3);
                    wallmaster_direction = 5;
                }
            }
            else if (Equals(this.gameObject.name, "Right_Collider"))
            {
                if (f <= 0.50)
                {
                    wallmaster_position = new Vector3(this.transform.position.x + 1, player_position.y - 3);
                    wallmaster_direction = 6;
                }
                else
                {
                    wallmaster_position = new Vector3(this.transform.position.x + 1, player_position.y + 3);
                    wallmaster_direction = 7;
                }
            }

            // The two-argument Vector3 sets z to 0. If the object's name matches none of the four
            // edges, wallmaster_position keeps its last value, which is the zero vector on a first
            // spawn.
            wallmaster.transform.position = wallmaster_position;
        }
    }
}
