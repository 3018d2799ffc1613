using UnityEngine;

/// <summary>
/// Set going by the windmill: once isstart is set, moves at a steady speed toward its end point.
/// </summary>
public class ship : MonoBehaviour
{
    public bool isstart;
    public float speed = 1f;
    public Transform endpoint;

    void Update()
    {
        if (isstart)
        {
            transform.position = Vector2.MoveTowards(transform.position, endpoint.position, speed * Time.deltaTime);
        }
    }
}
