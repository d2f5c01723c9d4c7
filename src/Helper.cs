/*
 * Drives an arm that stretches toward the lowest item above it and right of x 6.5, grabs the first
 * unheld item it touches and carries it. Carrying works through the static holdPos, set from
 * holdPoint each frame and copied by Item into its own position. OnTriggerEnter2D switches the
 * state to holding; Update then retracts the arm and returns to searching once the held item is
 * marked inGoal. Nothing in Update runs unless Time.timeScale is exactly 1, so pausing freezes the
 * arm.
 */
using UnityEngine;

public class Helper : MonoBehaviour
{
    /// <summary>
    /// holding and isStretching form the state: searching is holding false with isStretching true,
    /// carrying is holding true with isStretching false.
    /// </summary>
    public bool holding;
    public Transform holdPoint;
    public static Vector3 holdPos;
    Item heldItem;
    private bool isStretching = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.timeScale == 1f)
        {
            holdPos = holdPoint.position;
            GameObject closestitem = null;
            // The candidate with the smallest y wins, i.e. the lowest qualifying item.
            float minYpos = Mathf.Infinity;
            GameObject[] items = GameObject.FindGameObjectsWithTag("Item");
            if (items != null)
            {
                foreach (GameObject item in items)
                {
                    float d = item.transform.position.y;
                    // Items below the arm, left of x 6.5 or already scored are never targeted.
                    if (d < minYpos && item.transform.position.y > transform.position.y && item.transform.position.x > 6.5f && !item.GetComponent<Item>().inGoal)
                    {
                        closestitem = item;
                        minYpos = d;
                    }
                }
            }

            if (holding == false)
            {
                if (closestitem != null)
                {
                    // pos points from the item to the arm, and it becomes the arm's up axis, so
                    // the arm's negative y axis faces the item and growing scale.y extends it that
                    // way.
                    Vector3 pos = transform.position - closestitem.transform.position;
                    transform.rotation = Quaternion.LookRotation(Vector3.forward, pos);


                    if (isStretching)
                    {
                        // Grows scale.y by 6 per second, clamped at 7.
                        transform.localScale = new Vector3(1, transform.localScale.y + (Time.deltaTime * 6), 1);
                        if (transform.localScale.y >= 7)
                        {
                            transform.localScale = new Vector2(1, 7);
                        }
                    }
                }
                else
                {
                    // With no target the arm points down (180 degrees) and retracts by 6 per
                    // second; at scale 1 it snaps back and resets to searching.
                    transform.rotation = Quaternion.Euler(0, 0, 180);
                    transform.localScale = new Vector3(1, transform.localScale.y - (Time.deltaTime * 6), 1);
                    if (transform.localScale.y <= 1)
                    {
                        transform.localScale = new Vector2(1, 1);
                        holding = false;
                        isStretching = true;
                    }
                }
            }
            else
            {
                // The arm retracts while carrying; the state returns to searching only when the
                // carried item is in the goal, which snaps the scale back to 1.
                transform.localScale = new Vector3(1, transform.localScale.y - (Time.deltaTime * 6), 1);
                if (heldItem.inGoal)
                {
                    transform.localScale = new Vector2(1, 1);

                    holding = false;
                    isStretching = true;
                }
            }
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // The held check stops a second grab of the same item; making its collider a trigger lets
        // it pass through other colliders while carried.
        if(collision.gameObject.CompareTag("Item") && collision.gameObject.GetComponent<Item>().inGoal == false && collision.gameObject.GetComponent<Item>().held == false)
        {
            isStretching = false;
            holding = true;
            heldItem = collision.gameObject.GetComponent<Item>();
            collision.gameObject.GetComponent<Collider2D>().isTrigger = true;
            heldItem.held = true;
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            collision.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
        }

    }
}
