/*
 * Handles solid contact between a player and an Enemy or fish: the player loses 10 points, is
 * stunned for half a second and is knocked back.
 */
using UnityEngine;

public class PlayerHp : MonoBehaviour
{
    public int maxhp = 3;
    public int currenthp;
    public PlayerControl playerControl;

    private void Awake()
    {
        currenthp = maxhp;
    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Enemy"||collision.gameObject.tag=="fish")
        {
            hurt();
            playerControl.hited();
            // Knockback is 5 units per second away from the other body with vertical speed zeroed;
            // equal x leaves the velocity alone.
            if (collision.gameObject.transform.position.x - transform.position.x>0)
            {
                playerControl.rb.velocity = Vector2.left * 5;
            }
            else if (collision.gameObject.transform.position.x - transform.position.x < 0)
            {
                playerControl.rb.velocity = Vector2.left * -5;
            }
        }
    }

    public void hurt()
    {
        gameObject.GetComponent<PlayerControl>().goal -= 10;
    }
}
