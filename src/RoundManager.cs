#define _DEBUG
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoundManager : MonoBehaviour
{
    public int zombiesInRound = 15;
    private int zombiesSpawned;
    public GameObject zombie;

    public bool door1unlocked;
    public bool door2unlocked;
    public bool door3unlocked;
    public bool roundIsGoing;
    private Vector3[] spawnings;

    private bool spawning;

    private bool firstrounddone;
    public int roundNumber = 1;
    private bool waitForClear;

    private bool nukesSpawned;
    // Start is called before the first frame update
    void Start()
    {
        spawnings = new Vector3[9];
        spawnings[0] = new Vector3(19, 12, 0);
        spawnings[1] = new Vector3(17, 15, 0);
        spawnings[2] = new Vector3(18, 20, 0);
        spawnings[3] = new Vector3(30, 31, 0);
        spawnings[4] = new Vector3(19, 42, 0);
        spawnings[5] = new Vector3(1, 36, 0);
        spawnings[6] = new Vector3(1, 49, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if(roundNumber == 2 && zombiesSpawned >= 7 && !nukesSpawned) {
            GameObject.Find("Nuke Pair 1").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("Nuke Pair 2").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("Nuke Pair 1").GetComponent<BoxCollider>().enabled = true;
            GameObject.Find("Nuke Pair 2").GetComponent<BoxCollider>().enabled = true;
            nukesSpawned = true;
        }
        if(door1unlocked && !firstrounddone) {
            roundIsGoing = true;
            firstrounddone = true;
        }

        if(roundIsGoing && spawning == false) {
            StartCoroutine("Randomizer");
        }

        if(zombiesSpawned >= zombiesInRound) {
            RoundIsOver();
        }

        if(waitForClear && GameObject.Find("Zombie(Clone)") == null) {
            StartCoroutine("Timeout");
                #if _DEBUG
                GameObject.Find("Timer_Text").GetComponent<TimerDisplayer>().startTime = Time.time;
                GameObject.Find("Timer_Text").GetComponent<TimerDisplayer>().running = true;
                #endif
            waitForClear = false;
            spawning = false;

        }
    }

    IEnumerator Randomizer() {
        spawning = true;
        Spawn();
        yield return new WaitForSecondsRealtime(Random.Range(1f, 4f));
        spawning = false;
    }

    IEnumerator Timeout() {
        yield return new WaitForSecondsRealtime(30);
        roundIsGoing = true;
    }

    public void Spawn() {
        int ranGen;
        if(door3unlocked == true){
            ranGen = Random.Range(0, 7);
        } else if(door2unlocked == true){
            ranGen = Random.Range(0, 6);
        } else {
            ranGen = Random.Range(0,3);
        }
        GameObject newZombie = Instantiate(zombie, spawnings[ranGen], Quaternion.identity);
        Transform player = GameObject.Find("Player").transform;
        newZombie.GetComponent<AIPath>().target = player;
        newZombie.GetComponent<AIPath>().speed = Random.Range(1.5f, 2.5f);
        zombiesSpawned++;
    }

    public void RoundIsOver() {
        StopCoroutine("Randomizer");
        roundIsGoing = false;
        roundNumber++;
        this.zombiesInRound += 10;
        zombiesSpawned = 0;
        waitForClear = true;
    }

}
