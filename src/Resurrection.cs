using UnityEngine;

/// <summary>
/// Per-player respawn timers in seconds, counting down without limit; other scripts set them to 5.
/// </summary>
public class Resurrection : MonoBehaviour
{
    public float p1;
    public float p2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        p1 -= Time.deltaTime;
        p2 -= Time.deltaTime;
    }
}
