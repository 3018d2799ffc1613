using UnityEngine;
using Beans;

public class FishGenerator : MonoBehaviour
{
    // FishPrefab 是一个预设体，包含FishAnimation和SpriteRenderer
    // fish is a prefeb containing animation attached with FishAnimation script and an image.
    public GameObject FishPrefab;

    // 左上和右下坐标，用来确定生成范围
    // we need a fixed range to ensure that the fish will pass through screen. 
    public Vector2 Border_LeftTop;
    public Vector2 Border_RightButtom;

    // 不设置最小高度
    // no min height for fish
    public float minHeight;
    // 设置最大高度
    // set to input 
    public float SetMaxHeight;
    // 最大高度
    // max height
    private float maxHeight;

    // 不设置最小距离
    // no min distance
    public float minDist;
    // 手动设置
    // set to input 
    public float SetMinDist;
    public float SetMaxDist;
    // 最大距离
    // max distance
    private float maxDist;


    // Start is called before the first frame update
    void Start()
    {
        // Both are derived from the borders, which assume the left-top corner is above and left of
        // the right-bottom corner.
        maxHeight = Border_LeftTop.y - Border_RightButtom.y;
        maxDist = Border_RightButtom.x - Border_LeftTop.x;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // 生成器
    public void GenerateFish()
    {
        // 横坐标在生成范围随机取值
        float x = Random.Range(Border_LeftTop.x, Border_RightButtom.x);
        //纵坐标,上下浮动
        float y = Random.Range(0.0f, 1.0f);
        // Spawns at the bottom border, raised randomly by up to one unit.
        Vector2 LeftBezier = new Vector2(x, Border_RightButtom.y + y);
        //设置曲线最高点
        float height = Random.Range(0.0f, SetMaxHeight);

        //曲线宽度
        float dist = Random.Range(SetMinDist, SetMaxDist) * MathFunctions.RandomSign();

        // 时间依旧随机
        // time
        float time  = Random.Range(1.0f, 2);

        GameObject fish = GameObject.Instantiate(FishPrefab);
        // Setup must run before the fish's Start, which builds the path from these values; both
        // happen within this frame.
        fish.GetComponent<FishAnimation>().Setup(LeftBezier , height, dist, time);
    }

}
