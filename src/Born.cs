using UnityEngine;

public class Born : MonoBehaviour
{



    public PlayerControl playerControl;


    // Start is called before the first frame update
    void Start()
    {
        // Places the player on this spawn point at startup; sttt repeats it for a respawn.
        playerControl.transform.position = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void sttt()
    {
        playerControl.transform.position = transform.position;

    }
}
