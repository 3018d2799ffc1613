/*
 * Controls one of two local players on a shared keyboard. Start picks the key set from the object
 * name, Update reads the jump, shoot and swallow keys and sets the animation, and FixedUpdate
 * drives running, facing and ladder climbing. Swallowing takes the first entry of SwallowableObj,
 * which SwallowA fills, locks IsControl and widens the player through demaping and FatOrThin. The
 * Swallowing coroutine then pulls the target in and hands control back after half a second. A
 * later shoot press spits the held object out, fires the fish again or fires a bullet, and hits
 * and swallows move points between the players' goal values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerControl : BaseState
{
    //是否向右
    public bool face = true;

    /// <summary>
    /// Cleared by swallowing and by Stun. While it is false, Update skips all key input and
    /// FixedUpdate skips movement, so the body keeps whatever velocity it last had.
    /// </summary>
    public bool IsControl = true;
    //射击时间
    public float shoottime = 1f;
    //控制角色大小参数
    public float demaping = 1f;
    /// <summary>
    /// Horizontal axis value written by Move1 or Move2 in the same FixedUpdate; Face uses its sign
    /// to decide whether to flip.
    /// </summary>
    public float dire;
    public Rigidbody2D rb;
    public Collider2D col;
    //子弹物品
    public GameObject fish;
    /// <summary>
    /// Spawn offset for a spat-out object: it is added to the position when facing right and
    /// subtracted when facing left.
    /// </summary>
    public Vector3 offect = new Vector3(0.5f, 0, 0);

    //主要是判断物体移动的方向
    public float chivalueY;
    /// <summary>
    /// Dist fills these with the change in position since its previous 0.04 second sample; anima
    /// reads only the Y value.
    /// </summary>
    public float chivalueX;
    /// <summary>
    /// PlayerRoot sets and clears this on bridge triggers. While it is true, anima keeps the run or
    /// idle value instead of the jump or fall one.
    /// </summary>
    public bool isonbirge;
    /// <summary>
    /// True while the held item is a fish. It makes Swallowing leave swObj alone and makes the
    /// shoot methods fire a new fish prefab instead of throwing swObj.
    /// </summary>
    public bool isswallowfish;
    
    /// <summary>
    /// Working values for Dist; oldpos starts at the origin, so the first delta equals the starting
    /// position itself.
    /// </summary>
    public Vector3 nowpos, oldpos;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
        // Started by name here; OnEnable also runs on the first activation, stops this by name and
        // starts its own copy.
        StartCoroutine("Dist");
    }

    private void Start()
    {
        // The object name picks the control set: Player1 uses Space, j, k and the Horizontal and
        // Vertical axes, and Player2 uses the arrow keys and the Debug axes. Any other name leaves
        // PlayerChoice as it was.
        if (this.gameObject.name == "Player1")
        {
            PlayerChoice = true;
        }
        else if (this.gameObject.name == "Player2")
        {
            PlayerChoice = false;
        }
    }

    private void OnEnable()
    {
        // Deactivating an object stops all of its coroutines, and that happens when a rival
        // swallows this player. OnEnable therefore restarts Dist on every reactivation so the
        // movement deltas keep updating.
        StopCoroutine("Dist");
        StartCoroutine(Dist());
    }
    private void Update()
    {
        // Firing a bullet or fish sets shoottime to 1, and it drops by the frame time at the end
        // of every Update, so the next shot waits about one second. Spitting out a held object is
        // gated by the same check.
        if (PlayerChoice && IsControl)
        {
            jump1();
            if (IsControl && shoottime < 0)
            {
                shoot1();
            }
            // A new swallow is tried only while nothing is held.
            if (!IsSwallowing)
            {
                Swallow1();
            }
        }
        //调用跳跃方法
        if (!PlayerChoice && IsControl)
        {
            jump2();
            if (IsControl && shoottime < 0)
            {
                shoot2();
            }
            if (!IsSwallowing)
            {
                Swallow2();
            }
        }
        // anima and the cooldown run even when control is locked, so the animation still follows
        // falls during a stun or a swallow.
        anima();
        shoottime -= Time.deltaTime;
    }

    //固定更新频率的方法
    private void FixedUpdate()
    {
        
        // Velocity is written here at the physics rate. Move sets horizontal speed and keeps
        // vertical speed, then climb on a ladder overwrites both.
        if (PlayerChoice && IsControl)
        {
            //调用方法移动cheng
            Move1();
            //判断当前方向，翻转模型
            Face();
            if (IsClimb)
            {
                climb1();
            }
        }
        if (!PlayerChoice && IsControl)
        {
            //调用方法移动cheng
            Move2();
            //判断当前方向，翻转模型
            Face();
            if (IsClimb)
            {
                climb2();
            }
        }
    }



    public void anima()
    {
      
        // Vertical animation needs more than 0.01 units of Y change over the last 0.04 second
        // sample and no bridge contact; otherwise anis keeps the 0 or 1 set by Move. Example: a
        // drop from y 5.00 to 4.90 gives chivalueY -0.1 and, with negative velocity, anis 3.
        if(System.Math.Abs(chivalueY) > 0.01f&& !isonbirge)
        {
            //这一步是根据Y值设置动画
            if(rb.velocity.y > 0)
            {
                anis = 2;
            }
            if (rb.velocity.y < 0)
            {
                anis = 3;
            }
        }
        anim.SetInteger("anis", anis);
    }


    //移动
    public void Move1()
    {
        //获取水平方向
        dire = Input.GetAxis("Horizontal");

        //让角色根据水平方向移动（x不变的情况下，调节y速率），速度是铅直向上的(左手系)
        //改Horizontal的Positive button和Negative button会对movement产生影响（dire会产生影响）
        rb.velocity = new Vector2(dire * Runspeed, rb.velocity.y);
        anis = 1;
        // anis 1 means running, and only an exact zero x velocity gives 0. GetAxis can ease toward
        // rest, so small leftover axis values keep the run state for a few steps.
        if (rb.velocity.x == 0)
        {
            anis = 0;
        }
        
    }

    //移动
    public void Move2()
    {
        //获取水平方向
        dire = Input.GetAxis("Debug Horizontal");
        //让角色根据水平方向移动（x不变的情况下，调节y速率），速度是铅直向上的(左手系)
        //改Horizontal的Positive button和Negative button会对movement产生影响（dire会产生影响）
        rb.velocity = new Vector2(dire * Runspeed, rb.velocity.y);
        anis = 1;
        if (rb.velocity.x == 0)
        {
            anis = 0;
        }
    }

    //翻转方法
    public void Face()
    {
        //如果镜头方向为右且dire方向朝左，翻转角色模型
        if (face && dire < 0)
        {
            //改变方向标识
            face = false;
            //翻转角色
            transform.localScale = new Vector3(1 * demaping, 1, 1);
            
            // Facing left uses a positive x scale and turns the gun 180 degrees about Y, so
            // bullets spawned with gun.rotation take the left-facing rotation. FatOrThin follows
            // the same sign rule.
            gun.localEulerAngles = new Vector3(0, 180, 0);

        }
        //如果镜头方向为左且dire方向朝右，翻转角色模型
        if (!face && dire > 0)
        {
            //改变方向标识
            face = true;
            //翻转角色
            transform.localScale = new Vector3(-1 * demaping, 1, 1);

            gun.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

    //跳跃方法
    public void jump1()
    {
        //判断：当接触了地面且按下了键盘上的btn1时
        if (IsGround && Input.GetKeyDown(KeyCode.Space))
        {
            //方法二执行后，应该暂时离开地面
            IsGround = false;

            // Clearing IsClimb stops climb from overwriting the jump velocity in the next
            // FixedUpdate. IsGround stays false until PlayerRoot sees a landing, which blocks air
            // jumps, and the assignment zeroes horizontal speed until Move1 runs.
            IsClimb = false;

            //使角色velocity保持铅直向上的速度
            rb.velocity = Vector2.up * JumpSpeed;
        }
    }

    //跳跃方法
    public void jump2()
    {
        //判断：当接触了地面且按下了键盘上的btn1时
        if (IsGround && Input.GetKeyDown(KeyCode.UpArrow))
        {
            //方法二执行后，应该暂时离开地面
            IsGround = false;

            IsClimb = false;

            // Same as jump1 but on UpArrow; horizontal speed stays zero until Move2 runs again.
            rb.velocity = Vector2.up * JumpSpeed;
        }
    }

    //检测碰撞
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ladder")
        {
            IsClimb = true;
        }
        // When Player2's projectile clone hits Player1, 10 points pass to Player2, controls lock
        // for half a second, and the body is knocked 2 units per second away from the projectile
        // with vertical speed zeroed. Example: a projectile at x 3 and the player at x 1 give
        // velocity (-2, 0). Equal x leaves the velocity unchanged.
        if (collision.gameObject.name == "fire2(Clone)"&&IsControl&&PlayerChoice)
        {
            goal -= 10;
            // GameObject.Find returns only active objects, so this relies on an active object
            // named exactly Player2.
            GameObject.Find("Player2").GetComponent<PlayerControl>().goal += 10;
            StartCoroutine(Stun());
            if (collision.gameObject.transform.position.x - transform.position.x > 0)
            {
                rb.velocity = Vector2.left * 2;
            }
            else if (collision.gameObject.transform.position.x - transform.position.x < 0)
            {
                rb.velocity = Vector2.left * -2;
            }
            collision.gameObject.GetComponent<Fire>().Hit();
        }
        // Mirror of the case above for Player2 hit by Player1's projectile, with the points going
        // to Player1.
        if (collision.gameObject.name == "fire1(Clone)"&&IsControl&& !PlayerChoice)
        {
            goal -= 10;
            GameObject.Find("Player1").GetComponent<PlayerControl>().goal += 10;
            StartCoroutine(Stun());
            if (collision.gameObject.transform.position.x - transform.position.x > 0)
            {
                rb.velocity = Vector2.left * 2;
            }
            else if (collision.gameObject.transform.position.x - transform.position.x < 0)
            {
                rb.velocity = Vector2.left * -2;
            }
            collision.gameObject.GetComponent<Fire>().Hit();
        }
    }


    //离开碰撞体
    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ladder")
        {
            IsClimb = false;
            // Leaving the ladder ends the climb overrides and sets this body's gravity scale to 2,
            // the same value that thrown objects get.
            rb.gravityScale = 2;
        }
    }

    public  void climb1()
    {
        var h = Input.GetAxis("Horizontal");
        var V = Input.GetAxis("Vertical");

        // Climbing replaces gravity-driven motion with a direct velocity of twice each axis. For
        // example, h 1 and V 0.5 give (2, 1), and releasing both keys gives zero velocity on every
        // physics step.
        rb.velocity = new Vector2(h * 2, V * 2);
    }

    public void climb2()
    {
        var h = Input.GetAxis("Debug Horizontal");
        var V = Input.GetAxis("Debug Vertical");

        rb.velocity = new Vector2(h * 2, V * 2);
    }

    //吞食方法(P1)
    public void Swallow1()
    {
        // Only SwallowableObj[0], the earliest entry still in the list, is considered, and its tag
        // picks the branch. A later entry waits until the first one leaves or is swallowed.
        if (SwallowableObj.Count != 0)
        {
            // Swallowing the rival player deactivates it, which also halts its coroutines and
            // input. This branch does not set IsSwallowing, so the next shoot press goes down the
            // bullet path.
            if (Input.GetKeyDown("k") && SwallowableObj[0].tag == "Player" && !IsSwallowing)
            {
                rb.velocity = Vector3.zero;
                anim.SetTrigger("swallow");
                swObj = SwallowableObj[0];
                // Swallowing the rival costs them 15 points and hides them; RespawnRival brings them
                // back after 5 seconds.
                swObj.GetComponent<PlayerControl>().goal -= 15;
                swObj.SetActive(false);
                // RespawnRival copies swObj on its first step, which runs as soon as it is
                // started.
                StartCoroutine("RespawnRival");
                IsControl = false;
                StopCoroutine("Swallowing");
                StartCoroutine(Swallowing());
                // Taken off the list so a later press does not target it again.
                SwallowableObj.Remove(swObj);
                // Sets the rival's Resurrection timer to 5 seconds, the same length as
                // RespawnRival's wait.
                GameObject.Find("Resurrection").GetComponent<Resurrection>().p2 = 5f;
            }
            //当可吞噬物是敌人且按下了对应的键盘key值
            else if (Input.GetKeyDown("k") && SwallowableObj[0].tag == "Enemy" && !IsSwallowing)
            {
                rb.velocity = Vector3.zero;
                anim.SetTrigger("swallow");
                swObj = SwallowableObj[0];
                // delete must run after swObj is set. It clears the enemy from both players' lists
                // so the rival cannot swallow the same enemy.
                delete();
                // The new tag keeps SwallowA from adding the enemy again and stops PlayerRoot
                // treating it as Enemy ground. The shoot methods check this tag to restore the
                // enemy's state.
                swObj.tag = "Swallowed";
                IsControl = false;
                IsSwallowing = true;
                // Zero gravity and a trigger collider let Swallowing move the enemy into the
                // player without physics pushing back.
                swObj.GetComponent<Enemy>().rb.gravityScale = 0;
                swObj.GetComponent<Enemy>().col.isTrigger = true;
                swObj.GetComponent<Enemy>().IsSwallowed = true;
                StopCoroutine("Swallowing");
                StartCoroutine(Swallowing());
                SwallowableObj.Remove(swObj);
                // Scale factor 1.4 makes the player look full; FatOrThin applies it with the
                // current facing.
                demaping = 1.4f;
                FatOrThin();
            }
            else if (Input.GetKeyDown("k") && SwallowableObj[0].tag == "fish" && !IsSwallowing)
            {
                //获取子弹
                swObj = SwallowableObj[0];
                //清空
                SwallowableObj.Remove(swObj);
                // Remove drops only the first entry, so RemoveAll clears any other entries of the
                // same fish before it is destroyed.
                SwallowableObj.RemoveAll(delegate (GameObject o) { return o == swObj; });
                Destroy(swObj);    
                
                rb.velocity = Vector3.zero;
                anim.SetTrigger("swallow");
                

                IsControl = false;
                IsSwallowing = true;

                demaping = 1.4f;
                FatOrThin();
                StopCoroutine("Swallowing");
                StartCoroutine(Swallowing());
                // This is set after Swallowing has started, so the coroutine's first step still
                // moves swObj, which Destroy removes only at the end of the frame. Later steps
                // skip it.
                isswallowfish = true;
            }
        }
    }

    //吞食方法(P2)
    public void Swallow2()
    {
        if (SwallowableObj.Count != 0)
        {
            // Player2's version of Swallow1, using DownArrow. The rival branch sets
            // Resurrection.p1 because the rival is Player1.
            if (Input.GetKeyDown(KeyCode.DownArrow) && SwallowableObj[0].tag == "Player" && !IsSwallowing)
            {
                rb.velocity = Vector3.zero;
                anim.SetTrigger("swallow");
                swObj = SwallowableObj[0];
                swObj.GetComponent<PlayerControl>().goal -= 15;
                swObj.SetActive(false);
                StartCoroutine("RespawnRival");
                IsControl = false;
                StopCoroutine("Swallowing");
                StartCoroutine(Swallowing());
                SwallowableObj.Remove(swObj);
                GameObject.Find("Resurrection").GetComponent<Resurrection>().p1 = 5f;
            }
            //当可吞噬物是敌人且按下了对应的键盘key值
            else if (Input.GetKeyDown(KeyCode.DownArrow) && SwallowableObj[0].tag == "Enemy" && !IsSwallowing)
            {
                rb.velocity = Vector3.zero;
                anim.SetTrigger("swallow");
                swObj = SwallowableObj[0];
                delete();
                swObj.tag = "Swallowed";
                IsControl = false;
                IsSwallowing = true;
                swObj.GetComponent<Enemy>().rb.gravityScale = 0;
                swObj.GetComponent<Enemy>().col.isTrigger = true;
                swObj.GetComponent<Enemy>().IsSwallowed = true;
                StopCoroutine("Swallowing");
                StartCoroutine(Swallowing());
                SwallowableObj.Remove(swObj);
                demaping = 1.4f;
                FatOrThin();
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow) && SwallowableObj[0].tag == "fish" && !IsSwallowing)
            {
                //获取子弹
                swObj = SwallowableObj[0];
                //清空
                SwallowableObj.Remove(swObj);
                SwallowableObj.RemoveAll(delegate (GameObject o) { return o == swObj; });
                Destroy(swObj);

                rb.velocity = Vector3.zero;
                anim.SetTrigger("swallow");


                IsControl = false;
                IsSwallowing = true;

                demaping = 1.4f;
                FatOrThin();
                StopCoroutine("Swallowing");
                StartCoroutine(Swallowing());
                isswallowfish = true;
            }
        }
    }

    //吐出方法（复制+修改）(P1)
    public void shoot1()
    {
        //如果没有吃东西并且按下了对应的键盘值
        if (!IsSwallowing && Input.GetKeyDown("j"))
        {
            // Resetting shoottime starts the cooldown of about one second that Update checks.
            shoottime = 1;
            anim.SetTrigger("attack");
            //实例化一个子弹，并取得发射点的位置和方向
            Instantiate(bullet, gun.position, gun.rotation);
        }
        else if (IsSwallowing && isswallowfish && Input.GetKeyDown("j"))
        {
            isswallowfish = false;
            shoottime = 1;
            anim.SetTrigger("attack");
            // The swallowed fish comes out as a fresh fish prefab from the gun, and the player
            // then shrinks back to normal width.
            Instantiate(fish, gun.position, gun.rotation);
            demaping = 1f;
            IsSwallowing = false;
            FatOrThin();

        }
        //如果吃了东西
        else if (IsSwallowing && !isswallowfish)
        {
            //当按下了对应的键盘值且镜头朝右
            if (face && Input.GetKeyDown("j"))
            {
                // Example: a player at (2, 1, 0) facing right puts the object at (2.5, 1, 0).
                swObj.SetActive(true);
                anim.SetTrigger("attack");
                swObj.transform.position = transform.position + offect;
                //当吐出时视可吞噬物的x方向速率值为10（同步子弹的速度，具体效果是像投掷出物体一样）
                swObj.GetComponent<Rigidbody2D>().velocity = new Vector2(10, rb.velocity.y);
                // Restores normal collision and a gravity scale of 2, undoing the trigger and zero
                // gravity set when the object was swallowed.
                swObj.GetComponent<Collider2D>().isTrigger = false;
                swObj.GetComponent<Rigidbody2D>().gravityScale = 2;
                // Only a swallowed enemy carries this tag; its IsSwallowed flag is cleared and
                // hurttime is set to 1.5.
                if (swObj.gameObject.tag == "Swallowed")
                {
                    swObj.GetComponent<Enemy>().IsSwallowed = false;
                    swObj.GetComponent<Enemy>().hurttime = 1.5f;
                }
                //对应的是吞噬状态对应取消
                IsSwallowing = false;
                //这个是使得方向为原方向的镜像有别于子弹prefab的镜头方向，为的是当子弹上翻一个方向值放置是会归为原始方向（毕竟肉眼不可能看到在极速下的整个变换而不是跳变）
                swObj.transform.localScale = new Vector3(-1, 1, 1);
                // Clearing swObj ends the hold. Spitting needs IsControl, which Swallowing
                // restores only when it finishes, so the coroutine is no longer touching swObj.
                swObj = null;
                demaping = 1f;
                FatOrThin();
            }
            //吃到了可吞噬物，但是镜头朝左
            else if (!face && Input.GetKeyDown("j"))
            {
                anim.SetTrigger("attack");
                swObj.SetActive(true);
                // Facing left mirrors the throw: the offset is subtracted and the x speed is -10.
                swObj.transform.position = transform.position - offect;
                //同上，视吐出的放置方向也是和子弹一致的
                swObj.GetComponent<Rigidbody2D>().velocity = new Vector2(-10, rb.velocity.y);
                swObj.GetComponent<Collider2D>().isTrigger = false;
                swObj.GetComponent<Rigidbody2D>().gravityScale = 2;
                if (swObj.gameObject.tag == "Swallowed")
                {
                    swObj.GetComponent<Enemy>().IsSwallowed = false;
                    swObj.GetComponent<Enemy>().hurttime = 1.5f;
                }
                IsSwallowing = false;
                swObj.transform.localScale = new Vector3(1, 1, 1);
                swObj = null;
                demaping = 1f;
                FatOrThin();
            }
        }
    }

    public void FatOrThin()
    {
        if (face)
        {
            // Facing right uses a negative x scale, so demaping 1.4 gives (-1.4, 1, 1) facing
            // right and (1.4, 1, 1) facing left. Only the width changes.
            transform.localScale = new Vector3(-1 * demaping, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1 * demaping, 1, 1);
        }
    }


    //吐出方法（复制+修改）(P2)
    public void shoot2()
    {

        //如果没有吃东西并且按下了对应的键盘值
        if (!IsSwallowing && Input.GetKeyDown(KeyCode.LeftArrow))
        {
            shoottime = 1;
            anim.SetTrigger("attack");
            //实例化一个子弹，并取得发射点的位置和方向
            Instantiate(bullet, gun.position, gun.rotation);
        }
        else if (IsSwallowing && isswallowfish && Input.GetKeyDown(KeyCode.LeftArrow))
        {
            isswallowfish = false;
            shoottime = 1;
            anim.SetTrigger("attack");
            Instantiate(fish, gun.position, gun.rotation);
            demaping = 1f;
            IsSwallowing = false;
            FatOrThin();

        }
        //如果吃了东西
        else if (IsSwallowing && !isswallowfish)
        {
            //当按下了对应的键盘值且镜头朝右
            if (face && Input.GetKeyDown(KeyCode.LeftArrow))
            {
                anim.SetTrigger("attack");
                swObj.SetActive(true);
                swObj.transform.position = transform.position + offect;
                //当吐出时视可吞噬物的x方向速率值为10（同步子弹的速度，具体效果是像投掷出物体一样）
                swObj.GetComponent<Rigidbody2D>().velocity = new Vector2(10, rb.velocity.y);
                swObj.GetComponent<Collider2D>().isTrigger = false;
                swObj.GetComponent<Rigidbody2D>().gravityScale = 2;
                // For a held player, the rival's IsSwallowed is cleared and its gun turned toward
                // the throw: 0 degrees here for a rightward throw.
                if (swObj.gameObject.tag == "Player")
                {
                    //将可吞噬物状态改变为未吞噬
                    swObj.GetComponent<BaseState>().IsSwallowed = false;
                    //调整头部方向
                    swObj.GetComponent<PlayerControl>().gun.localEulerAngles = new Vector3(0, 0, 0);
                }
                else if (swObj.gameObject.tag == "Swallowed")
                {
                    swObj.GetComponent<Enemy>().IsSwallowed = false;
                    swObj.GetComponent<Enemy>().hurttime = 1.5f;
                }
                //对应的是吞噬状态对应取消
                IsSwallowing = false;
                //这个是使得方向为原方向的镜像有别于子弹prefab的镜头方向，为的是当子弹上翻一个方向值放置是会归为原始方向（毕竟肉眼不可能看到在极速下的整个变换而不是跳变）
                swObj.transform.localScale = new Vector3(-1, 1, 1);
                swObj = null;
                demaping = 1f;
                FatOrThin();
            }
            //吃到了可吞噬物，但是镜头朝左
            else if (!face && Input.GetKeyDown(KeyCode.LeftArrow))
            {
                anim.SetTrigger("attack");
                swObj.SetActive(true);
                swObj.transform.position = transform.position - offect;
                //同上，视吐出的放置方向也是和子弹一致的
                swObj.GetComponent<Rigidbody2D>().velocity = new Vector2(-10, rb.velocity.y);
                swObj.GetComponent<Collider2D>().isTrigger = false;
                swObj.GetComponent<Rigidbody2D>().gravityScale = 2;
                if (swObj.gameObject.tag == "Player")
                {
                    swObj.GetComponent<BaseState>().IsSwallowed = false;
                    //调整头部方向
                    swObj.GetComponent<PlayerControl>().gun.localEulerAngles = new Vector3(0, 180, 0);
                }
                else if (swObj.gameObject.tag == "Swallowed")
                {
                    swObj.GetComponent<Enemy>().IsSwallowed = false;
                    swObj.GetComponent<Enemy>().hurttime = 1.5f;
                }
                IsSwallowing = false;
                swObj.transform.localScale = new Vector3(1, 1, 1);
                swObj = null;
                demaping = 1f;
                FatOrThin();
            }
        }
    }

    //delete
    public void delete()
    {
        // Reads swObj, so callers set it first. GameObject.Find needs both players active and
        // named Player1 and Player2.
        GameObject.Find("Player2").GetComponent<PlayerControl>().SwallowableObj.RemoveAll(delegate (GameObject o) { return o == swObj; });
        GameObject.Find("Player1").GetComponent<PlayerControl>().SwallowableObj.RemoveAll(delegate (GameObject o) { return o == swObj; });
    }
   
    //让被吃到的可吞噬物缩小效果，并且不能操作
    public IEnumerator Swallowing()
    {
        // Runs for half a second of frame time. Each frame moves swObj 5 times the frame time of
        // the way toward the player, at z 0, and scales it to its current scale times the
        // remaining time plus 0.05. Example: scale 1 with f 0.48 gives 0.53, then f 0.46 gives
        // about 0.29, heading toward 0.05.
        float f = 0.5f;
        while (f > 0)
        {
            f -= Time.deltaTime;
            if (!isswallowfish)
            {
                Vector3 v = new Vector3(this.transform.position.x, this.transform.position.y, 0);
                swObj.transform.position = Vector3.Lerp(swObj.transform.position, v, 5 * Time.deltaTime);
                swObj.transform.localScale = new Vector3(swObj.transform.localScale.x * f + 0.05f, swObj.transform.localScale.y * f + 0.05f, 1);
            }

            yield return null;
        }
        // After the pull-in, a held non-fish object is hidden and control returns. In both cases
        // IsSwallowing stays set until a shoot method clears it.
        if (isswallowfish)
        {
            IsSwallowed = false;
            IsControl = true;
        }
        else if (!isswallowfish)
        {
            swObj.SetActive(false);
            IsSwallowed = false;
            IsControl = true;
        }
    }

    public IEnumerator Stun()
    {
        // Locks input for half a second of frame time. When stuns overlap, each one turns control
        // back on when its own half second ends.
        IsControl = false;
        float f = 0.5f;
        while (f>0)
        {
            f -= Time.deltaTime;
            yield return null;
        }
        IsControl = true;
        StopCoroutine("Stun");
    }
    public void hited()
    {
        // Started by name; PlayerHp calls this on contact with an Enemy or a fish.
        StartCoroutine("Stun");
    }

    public IEnumerator Dist()
    {
        while (true)
        {
            // Each pass compares the current position with the one saved on the previous pass,
            // 0.04 seconds earlier. For example, y 3.0 and then 3.1 gives chivalueY 0.1.
            nowpos = transform.position;
            chivalueY = nowpos.y - oldpos.y;
            chivalueX = nowpos.x - oldpos.x;
            yield return new WaitForSeconds(0.04f);
            oldpos = nowpos;
        }
    }

    public IEnumerator RespawnRival()
    {
        // Later changes to swObj do not affect which object comes back.
        GameObject rival = swObj;
        float f = 5;
        while(f > 0)
        {
            f -= Time.deltaTime;
            yield return null;
        }
        // After 5 seconds of frame time the rival is reactivated and placed through its own spawn
        // point's Respawn: Born2 for Player2 and Born1 for Player1. Its x scale becomes -1 or 1,
        // which FatOrThin treats as facing right or left.
        rival.SetActive(true);
        if (PlayerChoice)
        {
            GameObject.Find("Born2").GetComponent<Born>().Respawn();
            rival.transform.localScale = new Vector3(-1, 1, 1);
        }
        else if (!PlayerChoice)
        {
            GameObject.Find("Born1").GetComponent<Born>().Respawn();
            rival.transform.localScale = new Vector3(1, 1, 1);
        }
        StopCoroutine("RespawnRival");
    }

}
