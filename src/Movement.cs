/*
 * Moves the object sideways by the Horizontal axis, reversed while the static inverted flag is
 * set, and counts down three static timers each frame. When timer 0 runs out, inversion ends and
 * the animator's Hypno flag is cleared. When timer 1 runs out, Grow or Shrink is triggered, chosen
 * by the flag last passed to showReduce.
 */
using System.Collections.Generic;
using UnityEngine;

public class Movement : MonoBehaviour
{
    public static bool hasObj;
    public static bool inverted;
    public static List<int> effects = new List<int> { 0, 1, 2, 3, 4 };
    public static float[] cooldowns = new float[3];
    public float speed = 10;
    bool reduced;

    void Start()
    {
        hasObj = false;
        inverted = false;
        cooldowns = new float[3];
    }

    void Update()
    {
        float direction = inverted ? -1 : 1;
        transform.position += new Vector3(Input.GetAxis("Horizontal") * direction * speed * Time.deltaTime, 0, 0);
        for (int i = 0; i < cooldowns.Length; i++)
        {
            if (cooldowns[i] > 0)
            {
                // Clamping at zero lets the check below fire exactly once per run, because a timer
                // already at zero is skipped.
                cooldowns[i] = Mathf.Max(cooldowns[i] - Time.deltaTime, 0);
                if (cooldowns[i] == 0)
                {
                    RunOut(i);
                }
            }
        }
    }

    void RunOut(int timer)
    {
        if (timer == 0)
        {
            inverted = false;
            GetComponent<Animator>().SetBool("Hypno", false);
        }
        else if (timer == 1)
        {
            GetComponent<Animator>().SetTrigger(reduced ? "Grow" : "Shrink");
        }
    }

    public void showReduce(bool reduce)
    {
        reduced = reduce;
    }
}
