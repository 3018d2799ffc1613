/*
 * Flies a fish projectile to the right at 12 units per second, ignoring swallow1 and swallow2 when
 * both exist. On colliding with a Player-tagged object it stops, disables its collider, becomes
 * that player's child and costs the player 100 goal. From then on, Update repositions it every
 * frame from the stored offset.
 */
using UnityEngine;

public class fisheffect : MonoBehaviour
{


    public Rigidbody2D rb;
    public Collider2D col;
    public SpriteRenderer img;
    public Animator animator;

    public bool ishit;

    public GameObject effect;

    public Vector3 now;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        rb.velocity = transform.right * 12;

        img = GetComponent<SpriteRenderer>();

    }

    private void Start()

    {
        if (GameObject.Find("swallow1") && GameObject.Find("swallow2"))
        {
            Physics2D.IgnoreCollision(col, GameObject.Find("swallow1").GetComponent<Collider2D>());
            Physics2D.IgnoreCollision(col, GameObject.Find("swallow2").GetComponent<Collider2D>());
        }
    }

    private void Update()
    {
        if (ishit)
        {

            // A parent x scale of exactly zero matches neither branch and leaves the fish where it
            // is.
            if (gameObject.transform.parent.localScale.x < 0)
            {
                transform.position = now + gameObject.transform.parent.position;
            }
            else if (gameObject.transform.parent.localScale.x > 0)
            {
                transform.position = gameObject.transform.parent.position-now;
            }

          }

    }



    public void OnCollisionEnter2D(Collision2D collision)
    {




        if (collision.gameObject.tag == "Player")
        {
          
            ishit = true;
            now= transform.position-collision.gameObject.transform.position;
            rb.velocity = Vector2.zero;
            col.enabled = false;
            
            transform.parent = collision.gameObject.transform;
            // For a right-facing player, negating makes Update's parent - now equal parent + the
            // original offset, so the fish keeps its hit position. When the player later turns,
            // the offset flips, e.g. 0.5 to the right becomes 0.5 to the left.
            if (gameObject.transform.parent.localScale.x > 0)
            {
               
              
                now = -now;
            }
            collision.gameObject.GetComponent<PlayerControl>().goal-=100;

        }



    }

}
