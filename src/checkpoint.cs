using UnityEngine;

public class checkpoint : MonoBehaviour
{
    public float time = 0.06f;
    public Enemy enemy;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        time -= Time.deltaTime;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {

        // The cooldown stops one ground contact from flipping the enemy twice; entry and exit
        // share it, so only one flip per second happens.
        if (collision.gameObject.tag == "Ground" && time < 0)
        {
            time = 1f;
            Debug.Log("Patrol enter");
            enemy.OverTurn();
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {

        if (collision.gameObject.tag == "Ground" && time < 0)
        {
            time = 1f;
            enemy.OverTurn();


        }
    }

}
