/*
 * Scrolls the sprite's material texture each frame by moveSpeed times frame time, so the
 * background drifts at the same speed at any frame rate.
 */
using UnityEngine;

public class BackGround : MonoBehaviour
{
    [SerializeField]
    private Vector2 moveSpeed;
    //创建对象
    Material mat;
    //偏差量
    Vector2 offect;
    public void Awake()
    {
        mat = GetComponent<SpriteRenderer>().material;
    }
    private void Update()
    {
        offect = moveSpeed * Time.deltaTime;
        //这句话描述的意思是：对于东西我们要找到它的offect属性，添号说明是在原始offect的基础上，再加上新的偏差量
        //（思考为什么可以直接赋偏差量值给offect）
        mat.mainTextureOffset += offect;
    }

}
