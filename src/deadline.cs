/*
 * A kill zone: a Player touching it is sent back through its spawn point's Respawn, Born1 for
 * Player1 and Born2 for Player2, and an Enemy has die called.
 */
using UnityEngine;

public class deadline : MonoBehaviour
{ 
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (collision.gameObject.name == "Player1")
            {
                GameObject.Find("Born1").GetComponent<Born>().Respawn();
                // Zeroing velocity after the respawn drops any fall speed the player carried in.
                collision.gameObject.GetComponent<PlayerControl>().rb.velocity = Vector3.zero;
            }
            else if(collision.gameObject.name == "Player2")
            {
                GameObject.Find("Born2").GetComponent<Born>().Respawn();
                collision.gameObject.GetComponent<PlayerControl>().rb.velocity = Vector3.zero;
            }
        }
        
        
       
        if (collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.GetComponent<Enemy>().die();
        }
    }
}
