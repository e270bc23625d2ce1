/*
 * While running is set, shows a 30-second countdown to the next round, measured from the public
 * startTime. The text is cleared when the countdown runs out and whenever running is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerDisplayer : MonoBehaviour
{
    private GameObject player;
    private Text timerText;
    private float intermissionTime;
    public float startTime;
    public bool running;

    void Start()
    {
        player = GameObject.Find("Player");
        intermissionTime = 30f;
        timerText = GetComponent<Text>();
    }

    void Update()
    {
        if (running)
        {
            float t = Time.time - startTime;
            // Formatted to one decimal: startTime 100 and Time.time 112.5 give "17.5", shown as
            // "Round N starts in 0:17.5".
            string min = (intermissionTime - t).ToString("f1");
            timerText.text = "Round " + player.GetComponent<RoundManager>().roundNumber.ToString() + " starts in 0:" + min;
            if ((intermissionTime - t) <= 0)
            {
                running = false;
            }
        }
        if (!running)
        {
            timerText.text = string.Empty;
        }
    }
}
