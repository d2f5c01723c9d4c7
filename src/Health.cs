using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
    public Scrollbar healthbar;
    /// <summary>
    /// Health runs 0 to 100 and the scrollbar size 0 to 1, so 50 fills half the bar.
    /// </summary>
    public static float health = 50;
    // Start is called before the first frame update
    void Start()
    {
        health = 50;
    }

    // Update is called once per frame
    void Update()
    {
        healthbar.size = health / 100;
    }
}
