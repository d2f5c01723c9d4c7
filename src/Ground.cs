/*
 * Handles items landing on the ground: the first touch of each item zeroes its velocity, sets
 * gravity to 3, swaps its physics material, marks it onFloor and destroys it one second later.
 * Plain items (type 6) also cost 2 health, or 4 with Movement.hasObj, and reset Goal.multiplier to
 * 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ground : MonoBehaviour
{
    public PhysicsMaterial2D material;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // onFloor makes the penalty and the item-count decrement happen once per item even if it
        // bounces.
        if(collision.gameObject.CompareTag("Item") && collision.gameObject.GetComponent<Item>().onFloor == false)
        {
            if(collision.gameObject.GetComponent<Item>().type == 6)
            {
                if (Movement.hasObj)
                {
                    Health.health -= 4;
                }
                else
                {
                    Health.health -= 2;
                }
                Goal.multiplier = 0;
            }
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = 3;
            collision.gameObject.GetComponent<Rigidbody2D>().sharedMaterial = material;
            collision.gameObject.GetComponent<Item>().onFloor = true;
            StartCoroutine(Reset(collision.gameObject));
        }
    }

    IEnumerator Reset(GameObject obj)
    {
        // Unlike Goal, a grounded item frees its slot without adding to the score.
        GameManager.items--;
        yield return new WaitForSeconds(1);
        Destroy(obj.gameObject);
    }

}
