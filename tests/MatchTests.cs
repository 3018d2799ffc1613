/*
 * Runs the match rules end to end: the constructor boots the program through GameTest and then
 * starts a match with the fish spawner off, so each test begins from a fresh GameScene. Tests feed
 * input with Do as axis or key commands, move objects with Place, advance time with Engine.Run or
 * RunUntil, and read positions, animator parameters and component fields back. Assertions with a
 * trailing precision argument compare numbers rounded to that many decimal places.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
    public MatchTests()
    {
        StartMatch();
    }

    static float X(string name) => Find(name).transform.position.x;

    static float Y(string name) => Find(name).transform.position.y;

    /// <summary>
    /// The stub Animator gives 0 for a parameter never set; the tests expect anis 0 when idle, 1
    /// walking, 2 rising and 3 falling.
    /// </summary>
    static int Anis(PlayerControl p) => p.GetComponent<Animator>().GetInteger("anis");

    /// <summary>
    /// Bullets are told apart by clone name: fire1(Clone) are Player1's shots and fire2(Clone) are
    /// Player2's.
    /// </summary>
    static Fire[] Bullets(string name) => Object.FindObjectsOfType<Fire>().Where(f => f.name == name).ToArray();

    // The first shot is allowed about a second into the match.
    static void Shoot(string key)
    {
        // The condition is never true, so this always runs 63 one-frame steps (1.05 × 60), which
        // also waits out the cooldown after an earlier shot.
        RunUntil(() => false, 1.05f);
        Do("key " + key);
    }

    [Fact]
    public void AxisMovesAndTurnsThePlayer()
    {
        // Horizontal moves Player1 and Debug Horizontal moves Player2; 0.5 s at -1 must bring
        // Player1 to about x = -10, facing left with the gun along -x.
        Do("axis Horizontal -1");
        Engine.Run(0.5f);
        Assert.Equal(-10, X("Player1"), 1);
        Assert.False(P1.face);
        Assert.Equal(1, P1.transform.localScale.x);
        Assert.Equal(-1, P1.gun.right.x, 3);
        Assert.Equal(1, Anis(P1));
        Do("axis Horizontal 0");
        Engine.Run(0.1f);
        Assert.Equal(0, Anis(P1));
        Do("axis Debug Horizontal 1");
        Engine.Run(0.1f);
        // face true goes with a scale x of -1 and a gun along +x, the mirror of Player1 above.
        Assert.True(P2.face);
        Assert.Equal(-1, P2.transform.localScale.x);
        Assert.Equal(1, P2.gun.right.x, 3);
    }

    [Fact]
    public void JumpFromTheGroundOnlyAndRiseThenFall()
    {
        Do("key Space");
        // Jumping sets the vertical velocity to exactly 10 and clears IsGround before any frame
        // runs.
        Assert.Equal(10, P1.rb.velocity.y);
        Assert.False(P1.IsGround);
        Engine.Run(0.2f);
        Assert.Equal(2, Anis(P1));
        var vy = P1.rb.velocity.y;
        Do("key Space");
        // A second jump in the air is ignored: the velocity only keeps falling.
        Assert.True(P1.rb.velocity.y < vy);
        Engine.Run(0.5f);
        Assert.Equal(3, Anis(P1));
        Engine.Run(0.5f);
        Assert.True(P1.IsGround);
        Assert.Equal(-2, Y("Player1"), 1);
        Do("key Space");
        Assert.Equal(10, P1.rb.velocity.y);
        Do("key UpArrow");
        Assert.Equal(10, P2.rb.velocity.y);
    }

    [Fact]
    public void ShotLeavesTheGunOncePerSecondAndExpires()
    {
        Do("key j");
        Assert.Empty(Bullets("fire1(Clone)"));
        Shoot("j");
        var bullet = Assert.Single(Bullets("fire1(Clone)"));
        // The first bullet appears near x = -7.1 moving +12, the way Player1 faces at the start.
        Assert.Equal(-7.1f, bullet.transform.position.x, 1);
        Assert.Equal(12, bullet.rb.velocity.x, 3);
        Engine.Run(0.5f);
        // At 0.5 s after the first shot the key is refused; at 1.0 s a second bullet appears, so
        // one shot per second.
        Do("key j");
        Assert.Single(Bullets("fire1(Clone)"));
        Engine.Run(0.5f);
        Do("key j");
        Assert.Equal(2, Bullets("fire1(Clone)").Length);

        Do("axis Horizontal -1");
        Engine.Run(0.05f);
        Do("axis Horizontal 0");
        Shoot("j");
        var left = Bullets("fire1(Clone)").Last();
        Assert.Equal(-12, left.rb.velocity.x, 3);
        Engine.Run(4.9f);
        // Assert.True on the bullet relies on Unity's Object-to-bool conversion, which is false
        // once the object is destroyed; alive at 4.9 s and gone by 5.1 s puts its lifetime near 5
        // s.
        Assert.True(left);
        Engine.Run(0.2f);
        Assert.False(left);
    }

    [Fact]
    public void ShotFadesOutOnTheGround()
    {
        RunUntil(() => false, 1.05f);
        // At y = -0.75 Player1's shot meets the ground within 0.2 s.
        Place("Player1", -5, -0.75f);
        Do("key j");
        var bullet = Bullets("fire1(Clone)")[0];
        Engine.Run(0.2f);
        // On the ground the bullet is marked hit, stops and fades, and is destroyed by 0.6 s.
        Assert.True(bullet.ishit);
        Assert.Equal(0, bullet.rb.velocity.x);
        Assert.True(bullet.img.color.a < 1);
        Engine.Run(0.4f);
        Assert.False(bullet);
    }

    [Fact]
    public void HittingTheRivalScoresStunsAndKnocksBack()
    {
        Shoot("j");
        RunUntil(() => P2.goal != 0, 2);
        // A hit moves 10 points from Player2 to Player1; the rival loses control, is pushed +2
        // along x and recovers within 0.55 s.
        Assert.Equal(-10, P2.goal);
        Assert.Equal(10, P1.goal);
        Assert.False(P2.IsControl);
        Assert.Equal(2, P2.rb.velocity.x);
        Assert.True(Bullets("fire1(Clone)")[0].ishit);
        Engine.Run(0.55f);
        Assert.True(P2.IsControl);
    }

    [Fact]
    public void FiveHitsKillAnEnemyOnlyTheLastScoresAndItComesBack()
    {
        Place("Enemy", 0, -2);
        var enemy = Get<Enemy>("Enemy");
        for (int shot = 1; shot <= 5; shot++)
        {
            Shoot("j");
            // Hp starts at 5 and drops by one per hit, so the wait is for 5 - shot; only the
            // fifth, killing hit scores 10.
            RunUntil(() => enemy.currentHp == 5 - shot, 1);
            Assert.Equal(shot == 5 ? 10 : 0, P1.goal);
        }
        Assert.False(enemy.islife);
        Assert.False(enemy.col.enabled);
        Assert.Equal(0, enemy.img.color.a);
        // At 9.5 s after death the enemy is back at x = 1 but still dead; by 10.1 s it revives
        // with 5 hp, its collider on and alpha 1.
        Engine.Run(9.5f);
        Assert.Equal(1, X("Enemy"), 3);
        Assert.False(enemy.islife);
        Engine.Run(0.6f);
        Assert.True(enemy.islife);
        Assert.Equal(5, enemy.currentHp);
        Assert.True(enemy.col.enabled);
        Assert.Equal(1, enemy.img.color.a);
    }

    [Fact]
    public void SwallowingTheRivalHidesItThenItRespawns()
    {
        var rival = P2;
        Place("Player2", -6.5f, -2);
        Engine.Run(0.05f);
        Do("key k");
        // Swallowing the rival costs it 15 and removes Player2, so Find gives null, and Player1
        // loses control for under 0.6 s.
        Assert.Equal(-15, rival.goal);
        Assert.False(Find("Player2"));
        Assert.False(P1.IsControl);
        Engine.Run(0.6f);
        Assert.True(P1.IsControl);
        Assert.Equal("4", Find("Text_P2Respawn").GetComponent<TMPro.TMP_Text>().text);
        // A fish swallowed while the rival waits does not take its place.
        var fish = Object.Instantiate(Resources.Load<GameObject>("Prefabs/fish"));
        fish.GetComponent<FishAnimation>().Setup(new Vector2(-6.8f, -2), 0, 0.1f, 10);
        Engine.Run(0.05f);
        Do("key k");
        Assert.False(fish);
        Engine.Run(4.5f);
        Assert.Equal((8f, -2f), (X("Player2"), Y("Player2")));
        Assert.Equal("", Find("Text_P2Respawn").GetComponent<TMPro.TMP_Text>().text);
    }

    [Theory]
    [InlineData(1, 10)]
    [InlineData(-1, -10)]
    public void SwallowedEnemyIsSpatTheWayThePlayerFaces(float facing, float speed)
    {
        Do($"axis Horizontal {facing}");
        Engine.Run(0.05f);
        Do("axis Horizontal 0");
        var x = X("Player1");
        // facing is 1 or -1; the enemy is put 1.5 units ahead of Player1 in that direction.
        Place("Enemy", x + 1.5f * facing, -2);
        Engine.Run(0.05f);
        Do("key k");
        var enemy = Get<Enemy>("Enemy");
        Assert.Equal("Swallowed", enemy.gameObject.tag);
        Assert.True(P1.IsSwallowing);
        Engine.Run(1);
        Assert.False(enemy.gameObject.activeInHierarchy);
        // The shot key spits the swallowed enemy: it reappears 0.5 units ahead moving 10 that way,
        // for example x + 0.5 and +10 for facing 1.
        Do("key j");
        Assert.True(Find("Enemy"));
        Assert.Equal(speed, enemy.rb.velocity.x);
        Assert.Equal(x + 0.5f * facing, enemy.transform.position.x, 1);
        Assert.False(P1.IsSwallowing);
    }

    [Fact]
    public void SwallowedFishIsSpatAndSticksToTheRival()
    {
        var fish = Object.Instantiate(Resources.Load<GameObject>("Prefabs/fish"));
        fish.GetComponent<FishAnimation>().Setup(new Vector2(-6.8f, -2), 0, 0.1f, 10);
        Engine.Run(0.05f);
        Do("key k");
        Assert.False(fish);
        Assert.True(P1.isswallowfish);
        Place("Player2", -5.8f, -2);
        Shoot("j");
        Engine.Run(0.2f);
        Assert.Equal(-100, P2.goal);
        var spat = Object.FindObjectsOfType<fisheffect>().Single();
        // The effect is parented to Player2, so moving Player2 to x = 0 keeps the same offset
        // between them.
        Assert.Same(Find("Player2").transform, spat.transform.parent);
        var offset = spat.transform.position.x - X("Player2");
        Place("Player2", 0, -2);
        Engine.Run(0.05f);
        Assert.Equal(offset, spat.transform.position.x, 2);
        Assert.False(P1.IsSwallowing);
    }

    [Fact]
    public void LadderLetsThePlayerClimbUntilLeftOrJumpedOff()
    {
        Place("Player1", -3.5f, -2);
        Engine.Run(0.05f);
        Assert.True(P1.IsClimb);
        Do("axis Vertical 1");
        Engine.Run(0.5f);
        // From y = -2, 0.5 s of up on the ladder at x = -3.5 reaches about -1, 2 units a second,
        // with x held.
        Assert.Equal(-1, Y("Player1"), 1);
        Assert.Equal(-3.5f, X("Player1"), 3);
        // Gravity is forced to 1 first, so reading 2 after leaving the ladder shows it is set to 2
        // rather than restored to the earlier value.
        P1.rb.gravityScale = 1;
        RunUntil(() => !P1.IsClimb, 2);
        Assert.True(Y("Player1") > 0.9f);
        Assert.Equal(2, P1.rb.gravityScale);

        Do("axis Vertical 0");
        Place("Player2", -3.5f, -2);
        Engine.Run(0.05f);
        Assert.True(P2.IsClimb);
        Do("key UpArrow");
        Assert.False(P2.IsClimb);
        Assert.Equal(10, P2.rb.velocity.y);
    }

    [Fact]
    public void FallingCostsTwentyAndPutsThePlayerBackStopped()
    {
        Place("Player1", -13, -2);
        RunUntil(() => P1.goal != 0, 1);
        // Falling off the edge from x = -13 costs 20 and starts a respawn wait of about 5 s; the
        // player returns exactly at (-8, -2) with no horizontal speed.
        Assert.Equal(-20, P1.goal);
        Assert.Equal(5, Get<Resurrection>("Resurrection").p1, 1);
        RunUntil(() => Y("Player1") > -3, 1);
        Assert.Equal((-8f, -2f), (X("Player1"), Y("Player1")));
        Assert.Equal(0, P1.rb.velocity.x);
        Engine.Run(0.5f);
        Assert.Equal(-2, Y("Player1"), 2);
    }

    [Fact]
    public void AnEnemyReachingTheKillLineDies()
    {
        Place("Enemy", 0, -8);
        Engine.Run(0.3f);
        Assert.False(Get<Enemy>("Enemy").islife);
    }

    [Fact]
    public void CoinAndGemScoreAndComeBack()
    {
        Do("axis Horizontal 1");
        Engine.Run(0.8f);
        Do("axis Horizontal 0");
        // Walking right 0.8 s collects the coin for 10; it hides with its collider off and alpha
        // 0.
        Assert.Equal(10, P1.goal);
        var coin = Get<Coin>("Coin");
        Assert.False(coin.col.enabled);
        Assert.Equal(0, coin.img.color.a);
        Place("Player1", -10, -2);
        Engine.Run(0.1f);
        // The gem near x = -10 adds 50; Player1 then stands aside at -8 so nothing is collected
        // twice.
        Assert.Equal(60, P1.goal);
        Place("Player1", -8, -2);
        Engine.Run(20);
        // The coin returns within 20 s, the gem only between 20 and 30.5 s.
        Assert.True(coin.col.enabled);
        Assert.Equal(1, coin.img.color.a);
        var gem = Get<femstone>("Gem");
        Assert.False(gem.col.enabled);
        Engine.Run(10.5f);
        Assert.True(gem.col.enabled);
        Assert.Equal(60, P1.goal);
    }

    [Fact]
    public void TouchingAnEnemyCostsTenStunsAndKnocksBack()
    {
        Place("Enemy", -7.2f, -2);
        Engine.Run(0.05f);
        // Touching an enemy costs 10, takes control away and knocks Player1 back at -5 along x for
        // under 0.5 s.
        Assert.Equal(-10, P1.goal);
        Assert.False(P1.IsControl);
        Assert.Equal(-5, P1.rb.velocity.x);
        Engine.Run(0.5f);
        Assert.True(P1.IsControl);
    }

    [Fact]
    public void EnemyPatrolsItsFloorTurningAtTheEdge()
    {
        var enemy = Get<Enemy>("Enemy");
        var check = Get<PhysicsCheck>("Enemy");
        Engine.Run(0.6f);
        // The enemy starts walking left on the ground, turns within 6 s near x = -2.5, then keeps
        // going right at y about 0.
        Assert.True(enemy.speed < 0);
        Assert.True(check.isGound);
        Assert.False(check.touchRoof);
        RunUntil(() => enemy.speed > 0, 6);
        Assert.True(enemy.speed > 0);
        Assert.InRange(X("Enemy"), -2.7f, -2.3f);
        Engine.Run(1);
        Assert.True(enemy.speed > 0);
        Assert.True(X("Enemy") > -2.5f);
        Assert.Equal(-0.5f, Y("Enemy") - 0.5f, 2);
        Assert.True(check.isGound);
    }

    [Fact]
    public void EnemyTurnsAtAMushroomAndItsChecksSeeWallsAndRoof()
    {
        // A trigger tagged mushroom at x = -0.5 turns the enemy before it reaches the edge.
        var mushroom = new GameObject("mushroom") { tag = "mushroom" };
        mushroom.AddComponent<BoxCollider2D>().isTrigger = true;
        mushroom.transform.position = new Vector3(-0.5f, 0, 0);
        var enemy = Get<Enemy>("Enemy");
        Engine.Run(0.6f);
        RunUntil(() => enemy.speed > 0, 2);
        Assert.True(enemy.speed > 0);
        Assert.True(X("Enemy") > 0);

        // A solid box on layer 8 above the enemy must show on the roof check after one frame, and
        // not on the left wall check.
        var wall = new GameObject("Wall") { layer = 8 };
        wall.AddComponent<BoxCollider2D>();
        wall.transform.position = new Vector3(X("Enemy"), 1.2f, 0);
        Engine.Run(0);
        Assert.True(Get<PhysicsCheck>("Enemy").touchRoof);
        Assert.False(Get<PhysicsCheck>("Enemy").touchLeftWall);
    }

    [Fact]
    public void FirstBulletStartsTheWindmillAndTheShip()
    {
        Do("axis Debug Horizontal 1");
        Engine.Run(0.05f);
        Do("axis Debug Horizontal 0");
        // Player2, turned to face +x, fires a fire2 bullet with LeftArrow, its shot key.
        Shoot("LeftArrow");
        Engine.Run(0.3f);
        // The first bullet starts the windmill and the ship and is marked hit; the ship then moves
        // 1 unit a second.
        Assert.True(Get<windmill>("Windmill").isstart);
        Assert.True(Bullets("fire2(Clone)")[0].ishit);
        Assert.True(Get<ship>("ship").isstart);
        var x = X("ship");
        Engine.Run(1);
        Assert.Equal(x + 1, X("ship"), 2);
        Shoot("LeftArrow");
        Engine.Run(0.3f);
        // A later bullet is not marked hit, so only the first one is stopped there.
        Assert.False(Bullets("fire2(Clone)").Last().ishit);
    }
}
