/*
 * Spawns items at the "SpawnPoint" object on a random cooldown, with a cap on live items that
 * shrinks as Health.health falls. The static score and items counters are reset in Start and
 * shared with Goal and Ground, which decrement items when an item leaves play and add to score.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject item;
    /// <summary>
    /// Static so Goal and Ground can change the score and item count without a reference to this
    /// component.
    /// </summary>
    public static int score;
    Transform spawnpoint;
    public static int items;
    float cooldown = 0;

    void Start()
    {
        items = 0;
        score = 0;
        cooldown = 0;
        spawnpoint = GameObject.Find("SpawnPoint").transform;
    }
    
    // Update is called once per frame
    void Update()
    {
        // The cooldown is reset after every check, whether or not an item spawned.
        if (cooldown <= 0)
        {
            // The integer overload of Random.Range excludes the max, so xRand is 1 or 2 and yRand
            // is 2 or 3.
            float xRand = Random.Range(1,3);
            float yRand = Random.Range(2, 4);
            // Branches are tested in order and at most one item spawns per check; e.g. health 70
            // with 3 items fails >85 and >75, fails items<3, fails items<2, fails <55, so nothing
            // spawns.
            if (Health.health>85 && items < 5)
            {
                GameObject spawned = Instantiate(item, spawnpoint.position, Quaternion.identity);
                spawned.GetComponent<Rigidbody2D>().velocity = new Vector2(xRand, yRand);
                items++;
            }
            else if (Health.health > 75 && items < 4)
            {
                GameObject spawned = Instantiate(item, spawnpoint.position, Quaternion.identity);
                spawned.GetComponent<Rigidbody2D>().velocity = new Vector2(xRand, yRand);
                items++;
            }
            else if (Health.health > 65 && items < 3)
            {
                GameObject spawned = Instantiate(item, spawnpoint.position, Quaternion.identity);
                spawned.GetComponent<Rigidbody2D>().velocity = new Vector2(xRand, yRand);
                items++;
            }
            else if (Health.health >= 55 && items < 2)
            {
                GameObject spawned = Instantiate(item, spawnpoint.position, Quaternion.identity);
                spawned.GetComponent<Rigidbody2D>().velocity = new Vector2(xRand, yRand);
                items++;
            }
            else if (Health.health <55 && items == 0)
            {
                GameObject spawned = Instantiate(item, spawnpoint.position, Quaternion.identity);
                spawned.GetComponent<Rigidbody2D>().velocity = new Vector2(xRand, yRand);
                items++;
            }

            // Integer overload again: the next check comes after 1 or 2 seconds.
            cooldown = Random.Range(1, 3);
        }
        else
        {
            cooldown -= Time.deltaTime;
        }
        
    }
}
