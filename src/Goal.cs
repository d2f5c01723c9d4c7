/*
 * Catches items entering the goal trigger, freezes them and grows a combo multiplier up to 4 that
 * is added to Health.health, doubled when Movement.hasObj is set. Each scored item runs its
 * Effect, then a coroutine destroys it two seconds later and adds a point to GameManager.score.
 * Update counts down the multiplier window and shows "xN" while the multiplier is above 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Goal : MonoBehaviour
{
    public GameObject item;

    public Text multiplierText;
    public static int multiplier;
    float multiplierTimer;
    void Start()
    {
        multiplier = 0;
    }
    void Update()
    {
        if (multiplier > 0)
        {
            // At a multiplier of exactly 1 the text is left as it was; it is hidden whenever the
            // multiplier is 0.
            if (multiplier > 1)
            {
                multiplierText.gameObject.SetActive(true);
                multiplierText.text = "x" + multiplier.ToString();
            }

            if (multiplierTimer > 0)
            {
                multiplierTimer -= Time.deltaTime;
            }
            else
            {
                multiplier = 0;
            }
        }
        else
        {
            multiplierText.gameObject.SetActive(false);
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The inGoal check keeps an already scored item from counting again if it re-enters the
        // trigger.
        if (collision.gameObject.CompareTag("Item") && collision.gameObject.GetComponent<Item>().inGoal==false)
        {
            if (multiplier < 4)
            {
                multiplier += 1;
            }
            // Every scored item restarts the full 5-second window before the multiplier drops to
            // 0.
            multiplierTimer = 5f;
            AudioSource.PlayClipAtPoint(GameObject.Find("SoundManager").GetComponent<SoundManager>().sounds[1], transform.position, 1f);
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            collision.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            collision.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            collision.gameObject.GetComponent<Item>().inGoal = true;
            if (Movement.hasObj)
            {
                // E.g. the third item within the window makes the multiplier 3, adding 3 health,
                // or 6 with hasObj.
                Health.health += 2*multiplier;
            }
            else{
            Health.health += multiplier;
            }
            collision.gameObject.GetComponent<Item>().Effect();
            StartCoroutine(Reset(collision.gameObject));
        }
    }

    IEnumerator Reset(GameObject obj)
    {
        // The live count drops at once, so GameManager may spawn a replacement while this item is
        // still shown.
        GameManager.items--;
        yield return new WaitForSeconds(2);
        Destroy(obj.gameObject);
        GameManager.score++;
    }
}
