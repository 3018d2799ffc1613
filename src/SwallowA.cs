/*
 * A swallow zone that keeps PlayerControl.SwallowableObj in step with what is inside it. Each
 * Player, Enemy or fish that enters is appended, and each one that leaves removes one entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwallowA : MonoBehaviour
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

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            player.SwallowableObj.Remove(collision.gameObject);
        }

        if (collision.gameObject.tag == "Enemy"||collision.gameObject.tag == "fish")
        {
            // Objects retagged Swallowed are not removed here, so the swallow code takes them off
            // the list itself.
            player.SwallowableObj.Remove(collision.gameObject);
        }
        
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Enemy" || collision.gameObject.tag == "fish")
        {
            player.SwallowableObj.Add(collision.gameObject);
        }


    }
}
