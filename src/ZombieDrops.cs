/*
 * Handles a zombie's response to player weapons: hits from objects tagged Bow, Sword or blast
 * lower its health, flash its sprite and slow its pathfinding, and a Boomerang hit freezes it for
 * four seconds. When health reaches zero, Die plays a sound, rolls a random pickup to spawn at the
 * zombie's position and destroys the parent object. The script sits on a child of the zombie,
 * since both the AIPath speed it edits and the object it destroys belong to the parent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ZombieDrops : MonoBehaviour
{
    public AudioClip destroyed_sound_clip;
    public AudioClip damaged_sound_clip;
    public Transform rupee;
    public Transform blue_rupee;
    public Transform heart;
    public Transform nuke;
    
    /// <summary>
    /// A plain hit costs 1, so four plain hits kill. A sword hit while the Sword3 UI image is shown
    /// costs 3 + 1 = 4, which kills from full health in one blow.
    /// </summary>
    private int health = 4;
    /// <summary>
    /// Saved in Start so Flash can put the sprite back to this tint after blinking black.
    /// </summary>
    private Color originalColor;
    
    void Start()
    {
        originalColor = GetComponent<SpriteRenderer>().material.color;
    }
    
    void OnTriggerEnter(Collider Coll)
    {
        GameObject other = Coll.gameObject;
        
        if (other.tag == "Bow" || other.tag == "Sword" || other.tag == "blast")
        {
            // The two upgrade checks are separate ifs, so a sword hit with both UI images enabled
            // would subtract 1 + 3 + 1 = 5.
            if (other.tag == "Sword" && GameObject.Find("Sword2 UI").GetComponent<Image>().enabled == true)
            {
                health -= 1;
            }
            if (other.tag == "Sword" && GameObject.Find("Sword3 UI").GetComponent<Image>().enabled == true)
            {
                health -= 3;
            }
            
            health -= 1;
            
            if (health <= 0)
            {
                Die();
            }
            else
            {
                AudioSource.PlayClipAtPoint(damaged_sound_clip, Camera.main.transform.position);
                StartCoroutine("Flash");
                
                // A surviving hit cuts speed by 0.5 only while it is above 0.5, so a speed of 1.2
                // goes to 0.7, then 0.2, and then stays at 0.2.
                if (gameObject.transform.parent.GetComponent<AIPath>().speed > 0.5f)
                {
                    gameObject.transform.parent.GetComponent<AIPath>().speed -= .5f;
                }
            }
        }
        else if (other.tag == "Boomerang")
        {
            StartCoroutine("Freeze");
        }
    }
    
    void Die()
    {
        AudioSource.PlayClipAtPoint(destroyed_sound_clip, Camera.main.transform.position);
        // Integer Random.Range excludes its upper bound, giving 0–99. The bands below are 0–79
        // rupee (80%), 80–89 heart (10%), 90–97 blue rupee (8%) and 99 nuke (1%).
        var drop = Random.Range(0, 100);
        
        if (drop < 80)
        {
            Instantiate(rupee, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
        }
        if ((drop > 79) && (drop < 90))
        {
            Instantiate(heart, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
        }
        if ((drop > 89) && (drop < 98))
        {
            Instantiate(blue_rupee, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
        }
        if (drop == 99)
        {
            Instantiate(nuke, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
        }
        
        // Destroys the parent, which removes this child with it.
        Destroy(transform.parent.gameObject);
    }
    
    /// <summary>
    /// Blinks the sprite black twice over about 0.2 s of unscaled time and ends on the color saved
    /// in Start.
    /// </summary>
    IEnumerator Flash()
    {
        GetComponent<SpriteRenderer>().material.color = Color.black;
        yield return new WaitForSecondsRealtime(0.05f);
        GetComponent<SpriteRenderer>().material.color = originalColor;
        yield return new WaitForSecondsRealtime(0.05f);
        GetComponent<SpriteRenderer>().material.color = Color.black;
        yield return new WaitForSecondsRealtime(0.05f);
        GetComponent<SpriteRenderer>().material.color = originalColor;
        yield return new WaitForSecondsRealtime(0.05f);
        GetComponent<SpriteRenderer>().material.color = Color.black;
        GetComponent<SpriteRenderer>().material.color = originalColor;
        StopCoroutine("Flash");
    }
    
    /// <summary>
    /// Reads the current speed before zeroing it and restores that value after four real seconds,
    /// which ignore Time.timeScale.
    /// </summary>
    IEnumerator Freeze()
    {
        var originalSpeed = gameObject.transform.parent.GetComponent<AIPath>().speed;
        gameObject.transform.parent.GetComponent<AIPath>().speed = 0f;
        yield return new WaitForSecondsRealtime(4f);
        gameObject.transform.parent.GetComponent<AIPath>().speed = originalSpeed;
        StopCoroutine("Freeze");
    }
}
