using UnityEngine;

public class EyeFollow : MonoBehaviour
{
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Takes whichever tagged item Unity returns first, not the nearest one.
        GameObject closestitem = GameObject.FindGameObjectWithTag("Item");
        if (closestitem != null)
        {
            // Scales the offset down, so an item 200 units right of the player moves the eye 2
            // local units.
            transform.localPosition = new Vector2((closestitem.transform.position.x - player.transform.position.x)/100, (closestitem.transform.position.y - player.transform.position.y) / 40);
        }
        
    }
}
