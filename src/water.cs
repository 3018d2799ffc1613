using UnityEngine;

public class water : MonoBehaviour
{
    /// <summary>
    /// Swings between 0 and 3; the collider offset tracks it, so the water surface moves between Y
    /// offsets 0 and -0.3.
    /// </summary>
    public float timed = 3f;
    public bool addordel =  true;
    public Collider2D col;
    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        UpWater();
        // The direction flips at the ends, so each full swing takes about 6 seconds.
        if(timed >= 3)
        {
            addordel = true;
        }
        if (timed <= 0)
        {
            addordel = false;
        }
        if(addordel)
        {
            timed -= Time.deltaTime;
        }
        else 
        {
            timed += Time.deltaTime;
        }
    }

    public void UpWater()
    {
        // The X offset is fixed at 4.81; only Y changes.
        col.offset = new Vector2(4.81f, -timed/10);
    }
}
