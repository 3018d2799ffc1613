/*
 * Makes any Player or Enemy inside the waterfall trigger 70 percent opaque and restores full
 * opacity when it leaves; the object needs a SpriteRenderer.
 */
using UnityEngine;

public class WaterFall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Enemy")
        {
            // Exit sets plain white at full alpha, which replaces any other tint the sprite had.
            collision.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            
        }

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.7f);
        }
    }
}
