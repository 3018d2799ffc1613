/*
 * Scene tests that start a match through GameTest, advance the clock with Engine.Run or RunUntil,
 * and then read positions, colors, offsets and object presence off named scene objects. They cover
 * fish spawning and arcs, the Bezier and sign helpers, water, background and slim motion, camera
 * following and waterfall fading, and tip fades.
 */
using System;
using System.Linq;
using Beans;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneryTests : GameTest
{
    /// <summary>
    /// Searched again on every call, so a fish that has destroyed itself drops out of the result.
    /// </summary>
    static FishAnimation[] Fishes() => UnityEngine.Object.FindObjectsOfType<FishAnimation>();

    [Fact]
    public void EveryThreeSecondsAFishFollowsAnArcAndEndsTurnedDown()
    {
        StartMatch(fish: true);
        // 2.9 s is just short of the three-second spawn, so no fish may exist yet; RunUntil then
        // allows 0.2 s more.
        Engine.Run(2.9f);
        Assert.Empty(Fishes());
        RunUntil(() => Fishes().Length > 0, 0.2f);
        var fish = Fishes().Single();
        var start = fish.startAtPoint;
        Assert.Equal((start.x, start.y), (fish.transform.position.x, fish.transform.position.y));
        // The start must sit within one spawner area's left and right borders and at most one unit
        // above its bottom border.
        Assert.Contains(Get<Fish>("FishSpawner").fish, g =>
            start.x >= g.Border_LeftTop.x && start.x <= g.Border_RightButtom.x && start.y >= g.Border_RightButtom.y && start.y <= g.Border_RightButtom.y + 1);

        var (last, turn, peak, seconds) = (Vector3.zero, Quaternion.identity, start.y, 0f);
        // A destroyed Unity object tests false, so this steps one frame per pass, counting each as
        // 1/60 s, and keeps the last pose and highest y.
        while (fish)
        {
            (last, turn, peak) = (fish.transform.position, fish.transform.rotation, Math.Max(peak, fish.transform.position.y));
            Engine.Run(0);
            seconds += 1 / 60f;
        }
        Assert.Equal(fish.duration, seconds, 0.05f);
        Assert.Equal(fish.endPoint.x, last.x, 0.001f);
        Assert.Equal(start.y, last.y, 0.001f);
        // With equal end heights, a quadratic Bezier peaks halfway to the control height; start y
        // 0 and control y 4 give a window of 1.5 to 2.5.
        Assert.InRange(peak, (start.y + fish.BezierHighPoint.y) / 2 - 0.5f, (start.y + fish.BezierHighPoint.y) / 2 + 0.5f);
        // Rotating the travel direction by the last rotation gives the nose; straight down is (0,
        // -1).
        var nose = turn * new Vector3(Math.Sign(fish.distance), 0, 0);
        Assert.Equal((0, -1), ((float)Math.Round(nose.x, 3), (float)Math.Round(nose.y, 3)));

        RunUntil(() => Fishes().Length > 0, 2.5f);
        Assert.Single(Fishes());
    }

    [Fact]
    public void BezierWaypointsRunFromStartToEndAndTheSignIsOneOrMinusOne()
    {
        // Three waypoints sample t = 0, 0.5 and 1, so the middle is 0.25·(0,0) + 0.5·(1,2) +
        // 0.25·(2,0) = (1,1).
        var points = MathFunctions.BezierToWaypoints(new Vector2(0, 0), new Vector2(1, 2), new Vector2(2, 0), 3);
        Assert.Equal(new[] { (0f, 0f), (1f, 1f), (2f, 0f) }, points.Select(p => (p.x, p.y)));
        var signs = Enumerable.Range(0, 200).Select(_ => MathFunctions.RandomSign()).Distinct().OrderBy(s => s);
        Assert.Equal(new[] { -1, 1 }, signs);
    }

    [Fact]
    public void WaterBackgroundAndSlimMoveWithTime()
    {
        StartMatch();
        var surface = Get<water>("Water").col;
        // The offset moves 0.15 per 1.5 s, reading -0.3, -0.15, 0, then -0.15 again.
        Assert.Equal(-0.3f, surface.offset.y, 2);
        Engine.Run(1.5f);
        Assert.Equal(-0.15f, surface.offset.y, 0.01f);
        Engine.Run(1.5f);
        Assert.Equal(0, surface.offset.y, 0.01f);
        Engine.Run(1.5f);
        Assert.Equal(-0.15f, surface.offset.y, 0.01f);

        // After 4.5 s the background has scrolled 0.45, 0.1 per second.
        Assert.Equal(0.45f, UnityEngine.Object.FindObjectsOfType<BackGround>().Single().GetComponent<SpriteRenderer>().material.mainTextureOffset.x, 0.01f);
        // up to 2 by 2 s, down to 0 by 4 s, then up again
        Assert.Equal(0.5f, Find("slim").transform.position.y, 0.05f);
        Engine.Run(1);
        // One more second at one unit per second lifts it from 0.5 to 1.5.
        Assert.Equal(1.5f, Find("slim").transform.position.y, 0.05f);
    }

    [Fact]
    public void WaterfallShowsThroughAndTheCameraFollowsThePlayersLeavingOutTheFallen()
    {
        StartMatch();
        Engine.Run(0);
        var view = Find("Main Camera").transform;
        Assert.Equal((0f, -2f, -10f), (view.position.x, view.position.y, view.position.z));
        Place("Player2", 5, -2);
        Engine.Run(0.05f);
        // At x = 5 Player2 is drawn at alpha 0.7; at x = 8 it is opaque again.
        Assert.Equal(0.7f, Get<SpriteRenderer>("Player2").color.a, 3);
        Place("Player2", 8, -2);
        Engine.Run(0.05f);
        Assert.Equal(1, Get<SpriteRenderer>("Player2").color.a);

        // Player1 at (-20, -5.5) is left out, so the camera centres on Player2 at x = 8.
        Place("Player1", -20, -5.5f);
        Engine.Run(0);
        Assert.Equal(8, view.position.x, 3);
    }

    [Fact]
    public void TipFadesInHoldsFadesOutAndOnlyThenTakesTheSameText()
    {
        StartMatch();
        var tip = Get<Tip>("Tip");
        var info = new GameObject("Info").AddComponent<Text>();
        info.text = "Jump with Space";
        tip.TeachInfo(info);
        Assert.Equal("Jump with Space", tip.TeachText.text);
        Engine.Run(0.5f);
        Assert.Equal(0.5f, tip.TeachText.color.a, 1);
        // A second call during the fade-in does not restart it; alpha reaches 1 at 1.1 s.
        tip.TeachInfo(info);
        Engine.Run(0.6f);
        Assert.Equal(1, tip.TeachText.color.a, 1);
        Engine.Run(3.4f);
        // At 4.5 s the fade-out is half done, and IsTeach stays false until it ends.
        Assert.Equal(0.5f, tip.TeachText.color.a, 1);
        Assert.False(tip.IsTeach);
        Engine.Run(0.6f);
        Assert.True(tip.IsTeach);
        tip.TeachInfo(info);
        // Once IsTeach is true again, the same text starts a new tip from alpha 0.
        Assert.Equal(0, tip.TeachText.color.a);
    }

    [Fact]
    public void TextTipFadesOutAfterEightSecondsAndIsRemoved()
    {
        StartMatch();
        var text = Get<TMP_Text>("TextTip");
        Engine.Run(7.9f);
        Assert.Equal(1, text.color.a);
        Engine.Run(1.1f);
        // Opaque until 8 s, half faded at 9 s, and gone by 10.1 s.
        Assert.Equal(0.5f, text.color.a, 1);
        Engine.Run(1.1f);
        Assert.Null(Find("TextTip"));
    }
}
