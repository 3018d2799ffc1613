/*
 * Runs a ground enemy that walks sideways, takes hits from bullet-tagged triggers and respawns.
 * The hurttime cooldown ties the parts together: Update counts it down, FixedUpdate walks only
 * once it reaches zero and no swallow is in progress, and each hit resets it so the knockback
 * velocity lasts briefly. Five hits kill the enemy. Death hides and freezes it, and Update then
 * holds it at starttran for restarttime seconds before restoring health, collider, colour and
 * gravity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    protected EnemyState currentState;

    public int currentHp;
    private int MaxHp = 5;

    public Rigidbody2D rb;
    public Collider2D col;

    public float speed = 40;

    public bool face = true;

    public bool IsSwallowing;

    public bool IsSwallowed;

    public float hurttime = 0.1f;


    [SerializeField]
    public float restarttime = 10f;

    public bool islife = true;

    public SpriteRenderer img;

    public Transform starttran;

    public PhysicsCheck physicsCheck;
    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnEnable()
    {
        StartCoroutine("swallowed");
    }
    /// <summary>
    /// Whenever the component is enabled, this local half-second countdown runs, and then the
    /// object is retagged Enemy and turned around.
    /// </summary>
    public IEnumerator swallowed()
    {
        float hurttime = 0.5f;
        while (hurttime > 0)
        {
            hurttime -= Time.deltaTime;
            yield return null;

        }
        gameObject.tag = "Enemy";
        OverTurn();

        StopCoroutine("swallowed");
    }

    public void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        physicsCheck = GetComponent<PhysicsCheck>();
        currentHp = MaxHp;

    }

    private void FixedUpdate()
    {

        if (!IsSwallowing&&hurttime<=0)
        {
            Move();
        }

    }

    public virtual void Move()
    {
        // Inside FixedUpdate deltaTime is the fixed step, so with the default 0.02 s a speed of 40
        // gives 0.8 units per second; vertical velocity is kept for gravity.
        rb.velocity = new Vector2(speed * Time.deltaTime, rb.velocity.y);

    }
    
    void Update()
    {
        hurttime -= Time.deltaTime;
        if (!islife)
        {
            restarttime -= Time.deltaTime;

            // While dead the enemy is pinned to its start point every frame, so it reappears
            // there.
            transform.position = starttran.position;

            if (restarttime <= 0)
            {
                currentHp = MaxHp;
                col.enabled = true;
                img.color = new Color(1, 1, 1, 1f);

                islife = true;
                rb.gravityScale = 1;
                restarttime = 10;
            }

        }
    }
    public void OverTurn()
    {
        // Mirrors the sprite and reverses the walking direction together; y and z scale are forced
        // to 1.
        transform.localScale = new Vector3(-transform.localScale.x, 1.0f, 1.0f);
        speed=-speed;
    }

    public void check()
    {
        if(rb.velocity.x<=0.1)
        {
            speed = -speed;
        }
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {


        if (collision.gameObject.tag == "bullet"&& hurttime<=0)
        {
            // The kill bonus is checked before damage(), so at 1 HP this hit is the fatal one:
            // fire1 credits Player1 with 10 goal and fire2 credits Player2.
            if(currentHp==1)
            {
                if (collision.gameObject.name =="fire1(Clone)")
                {
                    GameObject.Find("Player1").GetComponent<PlayerControl>().goal+=10;
                }
                else if(collision.gameObject.name == "fire2(Clone)")
                {
                    GameObject.Find("Player2").GetComponent<PlayerControl>().goal+=10;
                }
            }
            damage();
            hurttime = 0.1f;
            // Knockback pushes away from the bullet at 1 unit per second, so a bullet to the right
            // sends the enemy left; an exactly equal x leaves the velocity unchanged.
            if ((collision.gameObject.transform.position.x - transform.position.x)>0)
            {
                rb.velocity = Vector2.left * 1;
            }
            else if((collision.gameObject.transform.position.x - transform.position.x) < 0)
            {
                rb.velocity = Vector2.left * -1;

            }
            
        }
        if (collision.gameObject.tag == "mushroom")
        {
            OverTurn();
        }

    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        
    }

    public  void damage()
    {
        currentHp--;
        if(currentHp<=0)
        {
            die();
        }
    }

    public void die()
    {
        rb.velocity = Vector2.zero;
        col.enabled = false;
        islife = false;

        rb.gravityScale = 0;
        img.color = new Color(1, 1, 1, 0f);
    }

}
