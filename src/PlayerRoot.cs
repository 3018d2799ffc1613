/*
 * A trigger at a player's feet that reports landings to PlayerControl, which reads IsGround to
 * allow a jump and isonbirge to hold the run animation.
 */
using UnityEngine;

public class PlayerRoot : MonoBehaviour
{
    public PlayerControl player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ground" || collision.gameObject.tag == "Player" || collision.gameObject.tag == "Enemy" )
        {
            // IsGround is never cleared on exit here; only a jump clears it, so walking off a
            // ledge still allows one jump.
            player.IsGround = true;
        }
        if(collision.gameObject.tag == "birdge")
        {
            player.isonbirge = true;
            player.IsGround = true;
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "birdge")
        {
            player.isonbirge = false;
        }
    }

    public void OnCollisionExit2D(Collision2D collision)
    {
    }
}
