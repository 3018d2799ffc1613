/*
 * Tests four circles around the object against groundLayer every frame and stores whether each
 * overlaps, giving ground, left-wall, right-wall and roof contact flags for other code to read.
 */
using UnityEngine;

public class PhysicsCheck : MonoBehaviour
{
    [Header("检测参数")]
    public Vector2 bottomOffset;
    public Vector2 leftOffset;
    public Vector2 rightOffset;
    public Vector2 topOffset;

    public float checkRaduis;
    public LayerMask groundLayer;

    [Header("状态")]
    public bool isGound;
    public bool touchLeftWall;
    public bool touchRightWall;
    public bool touchRoof;

    private Vector2 moveDirection = new Vector2(1, 0.25f);


    // Update is called once per frame
    void Update()
    {
        Check();
    }

    /// <summary>
    /// Only the bottom offset is scaled by localScale, so it mirrors and stretches with the object:
    /// bottomOffset (0.2, -0.5) at scale (-1, 1) is tested at (-0.2, -0.5). The side and top
    /// offsets stay fixed in world axes.
    /// </summary>
    public void Check()
    {
        //检查地面
        isGound = Physics2D.OverlapCircle((Vector2)transform.position + bottomOffset * transform.localScale, checkRaduis, groundLayer);
        //检测左边
        touchLeftWall = Physics2D.OverlapCircle((Vector2)transform.position + leftOffset, checkRaduis, groundLayer);
        //检测右边
        touchRightWall = Physics2D.OverlapCircle((Vector2)transform.position + rightOffset, checkRaduis, groundLayer);
        //检测天花板
        touchRoof = Physics2D.OverlapCircle((Vector2)transform.position + topOffset, checkRaduis, groundLayer);
    }

    //测试

    private void OnDrawGizmosSelected()
    {
        // The gizmos draw every offset unscaled, which marks where the circles sit at scale (1,
        // 1).
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere((Vector2)transform.position + bottomOffset, checkRaduis);
        Gizmos.DrawWireSphere((Vector2)transform.position + rightOffset, checkRaduis);
        Gizmos.DrawWireSphere((Vector2)transform.position + leftOffset, checkRaduis);
        Gizmos.DrawWireSphere((Vector2)transform.position + topOffset, checkRaduis);
    }
}
