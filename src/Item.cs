/*
 * One item in play: Start picks either an effect type from Movement.effects, about one time in
 * five when that list is non-empty, or the plain type 6, and sets the sprites and the child glow
 * colour. Update moves the item toward GoalPoint once Goal sets inGoal, or pins it to
 * Helper.holdPos while Helper holds it. Collisions rebound it off walls and the player using the
 * velocity saved in the previous Update. Effect applies the type's power-up through Movement
 * statics and animator triggers when Goal scores the item.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public bool onFloor = false;
    /// <summary>
    /// type indexes images and picks the branch in Effect and Ground; 6 marks a plain item.
    /// </summary>
    public int type = 2;
    public bool inGoal;
    public bool held;
    Transform goalpoint;
    Rigidbody2D rb;
    /// <summary>
    /// Saved every Update because by the time OnCollisionEnter2D runs, the physics step has already
    /// changed rb.velocity.
    /// </summary>
    Vector2 lastVelocity;
    GameObject player;
    public Sprite[] images;
    void Start()
    {
        // Turns off collisions between objects on layer 3 for the whole physics scene, not just
        // this item.
        Physics2D.IgnoreLayerCollision(3, 3);
        gameObject.AddComponent<PolygonCollider2D>();
        // Random.Range(0, 5) returns 0 to 4, so this branch is taken with odds 1 in 5.
        if (Random.Range(0, 5) == 1 && Movement.effects.Count > 0)
        {
            // Only effect types listed in Movement.effects can be chosen.
            type = Movement.effects[Random.Range(0, Movement.effects.Count)];
            GetComponent<SpriteRenderer>().sprite = images[type];
            if (type == 0)
            {
                transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color32(206, 255, 201, 255);
            }
            else if (type == 1)
            {
                transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color32(186, 226, 255, 255);
            }
            else if (type == 2)
            {
                transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color32(253, 186, 255, 255);
            }
            else if (type == 3)
            {
                transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color32(248, 189, 165, 255);
            }
            else if (type == 4)
            {
                transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        else
        {
            type = 6;
            GetComponent<SpriteRenderer>().sprite = images[type];
            transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
            // Replaces the sprite just set with one of images 5 to 8 (max excluded), so plain
            // items vary in look while type stays 6.
            GetComponent<SpriteRenderer>().sprite = images[Random.Range(5, 9)];
        }
        player = GameObject.Find("Player");
        goalpoint = GameObject.Find("GoalPoint").transform;
        rb = GetComponent<Rigidbody2D>();

    }
    /// <summary>
    /// Called by Goal after scoring. Types 0 and 3 set cooldown slot 1 to 15, type 2 sets slot 0 to
    /// 15 and Movement.inverted, and type 4 sets slot 2 to 20 and hides this sprite; type 1 toggles
    /// Movement.hasObj, which Goal and Ground read to double gains and losses.
    /// </summary>
    public void Effect()
    {
        if (type == 0)
        {
            Movement.cooldowns[1] = 15;
            player.GetComponent<Movement>().showReduce(false);
            player.GetComponent<Animator>().SetTrigger("Grow");
            GameObject.Find("Bottom").GetComponent<Animator>().SetTrigger("In");
            print("0");
        }
        else if (type == 1)
        {
            print(Movement.hasObj);
            if (Movement.hasObj)
            {
                GameObject.Find("Bottom").GetComponent<Animator>().SetTrigger("Shrink");
                Movement.hasObj = false;
            }
            else
            {
                print("grow");
                GameObject.Find("Bottom").GetComponent<Animator>().SetTrigger("Grow");
                Movement.hasObj = true;
            }
            GameObject.Find("Player").GetComponent<Animator>().SetTrigger("In");
            print("1");
        }
        else if (type == 2)
        {
            Movement.cooldowns[0] = 15;
            player.GetComponent<Animator>().SetBool("Hypno", true);
            GameObject.Find("Bottom").GetComponent<Animator>().SetTrigger("In");
            GameObject.Find("Player").GetComponent<Animator>().SetTrigger("In");
            Movement.inverted = true;
        }
        else if (type == 3)
        {
            Movement.cooldowns[1] = 15;
            player.GetComponent<Movement>().showReduce(true);
            player.GetComponent<Animator>().SetTrigger("Shrink");
            GameObject.Find("Bottom").GetComponent<Animator>().SetTrigger("In");
            print("1");
        }
        else if (type == 4)
        {
            Movement.cooldowns[2] = 20;
            GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("Bottom").GetComponent<Animator>().SetTrigger("In");
            GameObject.Find("Player").GetComponent<Animator>().SetTrigger("In");
        }
        else
        {
            GameObject.Find("Bottom").GetComponent<Animator>().SetTrigger("In");
            GameObject.Find("Player").GetComponent<Animator>().SetTrigger("In");
        }
    }

    // Update is called once per frame
    void Update()
    {
        lastVelocity = rb.velocity;
        if(inGoal)
        {
            held = false;
            // Moves the item behind other sprites, with its child one step further back.
            GetComponent<SpriteRenderer>().sortingOrder = -6;
            transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sortingOrder = -7;
            if(transform.GetChild(0).gameObject.transform.localScale.y > 0)
            {
                // The child shrinks 0.005 per frame, so the rate depends on frame rate; it stops
                // once its y scale is no longer positive.
                transform.GetChild(0).gameObject.transform.localScale = new Vector2(1f, transform.GetChild(0).gameObject.transform.localScale.y - 0.005f);
            }
            // At 50 units and 1000 degrees per second the item reaches the goal point's position
            // and rotation within a few frames.
            transform.position = Vector2.MoveTowards(this.transform.position, goalpoint.position, Time.deltaTime * 50);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(goalpoint.eulerAngles), Time.deltaTime * 1000);
        }
        if (held)
        {
            transform.position = Helper.holdPos;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        float speed = lastVelocity.magnitude;
        Vector2 dir = Vector2.Reflect(lastVelocity.normalized, collision.contacts[0].normal);
        // Walls are matched by object name: "Wall" rebounds at speed 1 or 2, "Wall2" at 3 or 4.
        if (collision.gameObject.name == "Wall")
        {
            speed = Random.Range(1, 3);
            rb.velocity = dir * Mathf.Max(speed, 0);
        }
        else if (collision.gameObject.name == "Wall2")
        {
            speed = Random.Range(3, 5);
            rb.velocity = dir * Mathf.Max(speed, 0);
        }
        else if (collision.gameObject.tag == "Player")
        {
            AudioSource.PlayClipAtPoint(GameObject.Find("SoundManager").GetComponent<SoundManager>().sounds[2], transform.position, 1f);
            player.GetComponent<Animator>().SetTrigger("Boing");
            // A speed outside 8 to 10 is replaced by 8 or 9 (integer Range).
            if (speed < 8 || speed > 10)
            {
                speed = Random.Range(8, 10);
            }
            // Keeps the bounce at least 0.15 sideways, away from the player; e.g. dir (0.05, 0.99)
            // with the item right of the player becomes (0.15, 0.99), not renormalized, so speed
            // grows slightly.
            if (Mathf.Abs(dir.x) < 0.15)
            {
                if (transform.position.x > player.transform.position.x)
                {
                    dir.x = 0.15f;
                }
                else
                {
                    dir.x = -0.15f;
                }
                print(dir);
            }
            rb.velocity = dir * Mathf.Max(speed, 0);
        }
    }
}
