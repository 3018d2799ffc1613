/*
 * Drives a fire projectile that flies along its right axis at 12 units per second and is destroyed
 * after 5 seconds unless it hits something first. Touching a Ground- or Enemy-tagged trigger, or a
 * call to Hit(), disables its collider, stops it and starts hitd. hitd plays the hit animation,
 * fades the sprite out and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fire : MonoBehaviour
{


    public Rigidbody2D rb;
    public Collider2D col;
    public SpriteRenderer img;
    public Animator animator;

    public bool ishit;

    public GameObject effect;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        rb.velocity = transform.right * 12;
        Destroy(gameObject, 5);
        img = GetComponent<SpriteRenderer>();

    }

    private void Start()

    {
       
        // Collisions with swallow1 and swallow2 are ignored only when both objects exist at spawn.
        if (GameObject.Find("swallow1") && GameObject.Find("swallow2"))
        {
            Physics2D.IgnoreCollision(col, GameObject.Find("swallow1").GetComponent<Collider2D>());
            Physics2D.IgnoreCollision(col, GameObject.Find("swallow2").GetComponent<Collider2D>());
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {

        // hitd sets ishit before its first yield, and the collider is disabled, so later triggers
        // do not start a second sequence.
        if (collision.gameObject.tag == "Ground" && ishit == false)
        {
            col.enabled = false;
            StartCoroutine(hitd());
            rb.velocity = Vector2.zero;

        }

        if (collision.gameObject.tag == "Enemy" && ishit == false)
        {
            col.enabled = false;
            StartCoroutine(hitd());
            rb.velocity = Vector2.zero;

        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {


    }








    // Update is called once per frame
    void Update()
    {
    }

    public void Hit()
    {
        col.enabled = false;
        StartCoroutine(hitd());
        rb.velocity = Vector2.zero;
    }

    public IEnumerator hitd()
    {
        ishit = true;
        animator.SetTrigger("hit");

        float alpha = 0.5f;

        while (alpha > 0)
        {
            alpha -= Time.deltaTime;
            // Alpha falls from 0.5 to 0 in about half a second; doubling it maps that to full
            // opacity down to transparent.
            img.color = new Color(1, 1, 1, alpha * 2);
            yield return null;

        }


        StopCoroutine("hitd");

        Debug.Log("ok");
        Destroy(gameObject);


    }





}
