/*
 * The same pickup cycle as the coin with a larger reward: a Player entering the trigger gains 50
 * points, the stone turns invisible with its collider off, and it returns 30 seconds later.
 */
using UnityEngine;

public class femstone : MonoBehaviour
{
    [SerializeField]
    public float restarttime = 30;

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
        if (!islife)
        {
            restarttime -= Time.deltaTime;
            if (restarttime <= 0)
            {
                col.enabled = true;
                img.color = new Color(1, 1, 1, 1);
                islife = true;
                restarttime = 30;
            }
        }
    }

    public void eat()
    {
        // Disabling the collider stops further triggers while the stone is hidden, so it pays out
        // only once per cycle.
        col.enabled = false;
        img.color = new Color(1, 1, 1, 0);

    }

    //检测碰撞
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            islife = false;
            eat();
            collision.gameObject.GetComponent<PlayerControl>().goal += 50;

        }

    }
}
