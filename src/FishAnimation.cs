/*
 * Moves one fish along a jittered arc while tilting it downward, then destroys it. Start builds a
 * paused DOTween sequence from startAtPoint, BezierHighPoint and an end point distance away at the
 * same height; the path and rotation tweens start together. DoAnimation plays the sequence and
 * destroys the object on completion, and OnDestroy kills the sequence. Setup fills these fields
 * and only takes effect if it is called before Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Beans;
using System;

public class FishAnimation : MonoBehaviour
{
    // 初始位置
    public Vector2 startAtPoint;
    // 贝塞尔最高点
    public Vector2 BezierHighPoint;
    // 水平运动距离，越远越远
    public float distance;
    // 结尾位置, 通过distance 和 heightOffset取一个终点
    public Vector2 endPoint;
    // 移动方向 右为正，左为负
    private int direction;

    // 曲线相关
    // 点数量
    public uint waypointAmount;
    // 持续时间
    public float duration;
    // 随机偏移范围
    public float waypointsRandomizeScale;
    // 中间不作偏移点的数量，通常为首末两点
    public uint dontRandomizeAmountOfWaypoints;

    // 组合动画
    private Sequence animationGroup;

    // Start is called before the first frame update
    void Start()
    {
        // 根据distance值确定一个终点
        endPoint = new Vector2(startAtPoint.x + distance, startAtPoint.y);
        // 确定移动方向
        direction = (int)(distance / Math.Abs(distance));
        // 左边就翻转
        if (direction < 0)
        {
            GetComponent<SpriteRenderer>().flipX = true;
        }

        // 创造动画组
        animationGroup = DOTween.Sequence();
        // The sequence stays paused while the tweens are added, so nothing moves until DoAnimation
        // plays it.
        animationGroup.Pause();

        // 一个是水平方向的动画，此处就设置为直接移动
        transform.position = startAtPoint;


        // 通过贝塞尔采点获得曲线上的点
        Vector3[] waypoints = MathFunctions.BezierToWaypoints(startAtPoint, BezierHighPoint, endPoint, waypointAmount);
        // 这里通过给既定值添加随机偏移量，使水平运动更加顺畅
        WaypointsRandomize(ref waypoints);

        // 追加动画
        animationGroup.Append(
            transform.DOPath(waypoints, duration)
        );


        // 另一个是旋转方向的动画，旋转范围为直接向下，旋转时间和水平方向一样
        animationGroup.Insert(
            0,
            transform.DORotateQuaternion(Quaternion.Euler(0, 0, -90 * direction), duration)
        );

        // 通过协程开始动画
        StartCoroutine("DoAnimation");
    }

    /// <summary>
    /// Stopping here keeps the sequence from tweening the transform of a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        StopAnimation();
    }

    private IEnumerator DoAnimation()
    {
        // 动画开始
        animationGroup.Play();

        yield return animationGroup.WaitForCompletion();//动画执行完成停止等待

        // 动画同时运行的，因此等待的时候哪个时间长听哪个的
        Destroy(gameObject);
    }

    private void StopAnimation()
    {
        StopCoroutine("DoAnimation");
        animationGroup.Kill();
    }

    // 此函数为水平运动添加随机偏移
    private void WaypointsRandomize(ref Vector3[] waypoints)
    {
        // Skips the jitter when the protected ends would cover half the points, e.g. 10 waypoints
        // with 5 kept at each end; with 1 kept, indices 1 to 8 get a random y offset.
        if (dontRandomizeAmountOfWaypoints >= waypoints.Length / 2)
            return;

        for (uint i = dontRandomizeAmountOfWaypoints; i < waypoints.Length - dontRandomizeAmountOfWaypoints; ++i)
        {
            waypoints[i].y += UnityEngine.Random.Range(-waypointsRandomizeScale, waypointsRandomizeScale);
        }
    }

    // 如果使用setup会在生成时进行参数配置
    // 起始位置和终点位置的y值都相同，弧线高度自定义
    // 曲线最高点坐标的确定，利用直线的中点关系求解
    public void Setup(Vector2 begin, float height, float dist, float time)
    {
        // This equals begin.y + 2 * height; e.g. begin.y -3 and height 1 give -1. For a quadratic
        // curve with level ends, the apex rises half as far as the control point, so the arc tops
        // out height above begin.
        float invert_height = 2 * (height + begin.y) - begin.y;
        startAtPoint = begin;
        BezierHighPoint = new Vector2(begin.x + dist / 2, invert_height);
        distance = dist;
        duration = time;
    }
}
