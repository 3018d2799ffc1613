/*
 * A trigger that penalizes a player who crosses it: that player loses 20 points and has their
 * Resurrection timer set to 5 seconds.
 */
using UnityEngine;

public class resetline : MonoBehaviour
{ 
    public void OnCollisionEnter2D(Collision2D collision)
    {

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (collision.gameObject.name == "Player1")
            {
                GameObject.Find("Resurrection").GetComponent<Resurrection>().p1 = 5;
                // The branch and the scored object are both picked by exact object name, so any
                // other Player-tagged object is ignored.
                GameObject.Find("Player1").GetComponent<PlayerControl>().goal -= 20;
            }
            else if (collision.gameObject.name == "Player2")
            {
                GameObject.Find("Resurrection").GetComponent<Resurrection>().p2 = 5;
                GameObject.Find("Player2").GetComponent<PlayerControl>().goal -= 20;
            }
        }
        
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
