/*
 * Animates the background by stepping through four sprites every 0.1 seconds in a back-and-forth
 * order.
 */
using UnityEngine;

public class BackgroundSwap : MonoBehaviour
{

    public Sprite screen1;
    public Sprite screen2;
    public Sprite screen3;
    public Sprite screen4;
    private float nextStep;
    private float stepTime = 0.1f;
    private int i = 1;
    private bool reverse = false;
    /// <summary>
    /// i is the sprite to show next and reverse is the direction of travel. Starting at 1, the
    /// order is 1, 2, 3, 4, 3, 2, 1, 2 and so on, a cycle of six steps or 0.6 seconds.
    /// </summary>
    void Update()
    {
        if(Time.time > nextStep) {
            nextStep = Time.time + stepTime;
            if(i == 1) {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = screen1;
                i++;
                reverse = false;
            } else if(i == 2) {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = screen2;
                if(reverse) {
                    i--;
                } else {
                    i++;
                }
            } else if(i == 3) {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = screen3;
                if(reverse) {
                    i--;
                } else {
                    i++;
                }
            } else if(i == 4) {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = screen4;
                i--;
                reverse = true;
            }
        }
    }
}
