/*
 * A respawning pickup: a Player entering its trigger gains 10 points, and the coin hides and
 * disables its collider. Update counts restarttime down only while islife is false and brings the
 * coin back after 20 seconds.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    [SerializeField]
    public float restarttime = 20;

    public SpriteRenderer img;

    public Collider2D col;

    public bool islife = true;
    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!islife)
        {
            restarttime -= Time.deltaTime;
            if (restarttime <= 0)
            {
                col.enabled = true;
                // Full alpha and an enabled collider make it collectible again, and the timer goes
                // back to 20 for the next pickup.
                img.color = new Color(1,1,1,1);
                islife = true;
                restarttime = 20;
            }
        }
    }

    public void eat()
    {
        col.enabled = false;
        img.color = new Color(1,1,1,0);
        
    }

    //检测碰撞
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            islife = false;
            eat();
            collision.gameObject.GetComponent<PlayerControl>().goal += 10;
            
        }
        
    }
}
