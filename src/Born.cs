using UnityEngine;

public class Born : MonoBehaviour
{



    public PlayerControl playerControl;


    // Start is called before the first frame update
    void Start()
    {
        // Places the player on this spawn point at startup; Respawn repeats it later.
        playerControl.transform.position = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Respawn()
    {
        playerControl.transform.position = transform.position;

    }
}
