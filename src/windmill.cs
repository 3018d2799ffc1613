using UnityEngine;

public class windmill : MonoBehaviour
{
    public Animator animator;
    public bool isstart;
    public void OnTriggerEnter2D(Collider2D collision)
    {
        
        if(collision.gameObject.tag == "bullet" && !isstart)
        {
            // Latching first means any later bullet hit is ignored, so this runs only once.
            isstart = true;
            animator.SetTrigger("hit");
            collision.gameObject.GetComponent<Fire>().Hit();
            GameObject.Find("ship").GetComponent<ship>().isstart = true;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Overwrites any Animator set in the Inspector.
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
