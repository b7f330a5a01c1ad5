/*
 * A frame-based 2D platformer controller that keeps its own speedX and speedY and writes them to
 * the Rigidbody2D velocity on every physics step. Update reads input and drives animator
 * parameters. FixedUpdate runs StateCheck, Gravity, MoveControl and JumpControl in that order, so
 * each stage uses what the earlier ones chose. StateCheck copies the ground, glide or air
 * parameter set into the r-prefixed fields, which the later stages only read. Contacts with
 * Wall-tagged objects set the ground and air flags and zero any speed pointing into a surface;
 * other scripts change jumpTimes and the jump flags directly.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    [Header("角色状态")]
    public bool isOnGround = false;
    public bool isInAir = false;
    public bool isJumping = false;
    public bool isGliding = false;
    public int jumpTimes;
    public int dirX;
    public bool isCanControl = false;

    //组件
    private Rigidbody2D rb;
    private Animator anim;

    //按键输入变量
    [Header("按键输入")]
    public float inputX;
    public bool inputJump;

    [Header("角色数值（实时）")]
    //角色物理状态
    public Vector2 Velocity;
    /// <summary>
    /// speedX and speedY carry over between steps, so each stage adjusts the previous step's value
    /// rather than rebuilding it.
    /// </summary>
    public float speedX;
    public float speedY;
    public float rPoseAccX;
    public float rNoneAccX;
    public float rNegaAccX;
    public float rOverAccX;

    public float rAccY;
    public float rLimitSpeedX;
    public float rLimitSpeedY;

    //角色帧计数器
    public int rJumpFrame;
    /// <summary>
    /// Counts consecutive physics steps with jump held and returns to 0 on release; rJumpFrame
    /// above it counts the steps spent in the current jump.
    /// </summary>
    public int rInputJumpFrame;

    [Header("角色移动（地面）")]
    //角色地面移动参数
    public float poseAccX;
    public float noneAccX;
    public float negaAccX;
    public float overAccX;
    public float limitSpeedX;


    [Header("角色移动（滑翔）")]
    //角色滑翔移动参数
    public float poseGlideAccX;
    public float noneGlideAccX;
    public float negaGlideAccX;
    public float overGlideAccX;
    public float glideLimitSpeedX;

    public float glideAccY;
    public float overAccY;
    public float glideLimitSpeedY;

    [Header("角色移动（滞空）")]
    //角色滞空移动参数
    public float poseAirAccX;
    public float noneAirAccX;
    public float negaAirAccX;
    public float overAirAccX;
    public float airAccY;
    public float airLimitSpeedY;

    [Header("跳跃机关")]
    //角色跳跃参数
    public float spJumpSpeedY;
    /// <summary>
    /// Number of steps that a spring jump holds spJumpSpeedY.
    /// </summary>
    public int spJumpFrames;
    /// <summary>
    /// Set by the launcher. It selects the spring values in JumpControl, and a ceiling contact
    /// clears it.
    /// </summary>
    public bool isSpJumping = false;

    [Header("角色跳跃")]
    //角色跳跃参数
    public float jumpSpeedY;
    public int jumpFrames;
    /// <summary>
    /// A jump starts only if jump has been held for fewer than this many steps. StateCheck counts
    /// first, so a value of 1 never allows a jump, and 2 allows only the first step of a press.
    /// </summary>
    public int preJumpFrames;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        //获取按键
        GetInput();

        //动画切换
        AnimControl();
    }
    /// <summary>
    /// The stages share fields, so reordering them changes behaviour; for example, Gravity must see
    /// the isJumping value from the previous step's JumpControl.
    /// </summary>
    private void FixedUpdate()
    {
        //检测角色当前状态
        StateCheck();

        //判断是否受重力减速
        Gravity();

        //走跑控制
        MoveControl();

        //跳跃控制
        JumpControl();

        //应用用户输入的速度到真实速度
        Velocity.x = speedX;
        // Assigning rb.velocity replaces whatever velocity the physics engine produced, so
        // movement comes only from these speeds.
        Velocity.y = speedY;
        //真实速度赋值
        rb.velocity = Velocity;

    }

    /// <summary>
    /// Input is sampled per rendered frame but consumed in FixedUpdate, which sees the latest
    /// sampled values.
    /// </summary>
    private void GetInput()
    {
        if (isCanControl)
        {
            //获取X轴输入
            inputX = Input.GetAxisRaw("Horizontal");
            // This is the held state, not a press; StateCheck finds a fresh press by counting
            // rInputJumpFrame.
            inputJump = Input.GetButton("Jump");
        }
        else if (!isCanControl)
        {
            inputX = 0;
            inputJump = false;
        }
    }

    private void StateCheck()
    {

        if (inputJump)
        {
            rInputJumpFrame++;
        }
        else if (!inputJump)
        {
            rInputJumpFrame = 0;
        }


        // Gliding starts while falling with jump held and no jump running. The next check ends it
        // when jump is released, when a jump is running, or when the player is not marked in air.
        // Example: speedY -3, jump held and isJumping false starts a glide.
        if (speedY < 0 && rInputJumpFrame > 0 && !isJumping)
        {
            isGliding = true;
        }
        if (!inputJump || isJumping || !isInAir)
        {
            isGliding = false;
        }
        //更新物理移动参数
        if (inputX > 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (inputX < 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }

        // The vertical limit uses airLimitSpeedY whenever the player isn't gliding, including on
        // the ground.
        if (isGliding)
        {
            rLimitSpeedX = glideLimitSpeedX;
            rLimitSpeedY = glideLimitSpeedY;

        }
        else if (!isGliding)
        {
            rLimitSpeedX = limitSpeedX;
            rLimitSpeedY = airLimitSpeedY;
        }

        // Pickups may push jumpTimes past 3; it is clamped here.
        if (jumpTimes > 3)
        {
            jumpTimes = 3;
        }

        // isCanControl is only ever set true here, so input stays neutral until the first ground
        // contact.
        if (isOnGround)
        {
            isCanControl = true;
        }

        // The base accelerations are refreshed only while speedX is within ±rLimitSpeedX, and
        // rOverAccX only while outside it, so each keeps its last value from the other band.
        // Example: with limit 5 and speedX 7, only rOverAccX changes.
        if (speedX >= -1 * rLimitSpeedX && speedX <= rLimitSpeedX)
        {
            if (isOnGround)
            {
                //在地上
                rPoseAccX = poseAccX;
                rNoneAccX = noneAccX;
                rNegaAccX = negaAccX;
            }
            else if (isInAir && isGliding)
            {
                //在空中滑翔
                rPoseAccX = poseGlideAccX;
                rNoneAccX = noneGlideAccX;
                rNegaAccX = negaGlideAccX;
            }
            else if (isInAir && !isGliding)
            {
                //在空中
                rPoseAccX = poseAirAccX;
                rNoneAccX = noneAirAccX;
                rNegaAccX = negaAirAccX;
            }
        }
        else if (speedX > rLimitSpeedX || speedX < -1 * rLimitSpeedX)
        {
            if (isOnGround)
            {
                //在地上
                rOverAccX = overAccX;
            }
            else if (isInAir && isGliding)
            {
                //在空中滑翔
                rOverAccX = overGlideAccX;
            }
            else if (isInAir && !isGliding)
            {
                //在空中
                rOverAccX = overAirAccX;
            }
        }

        // rAccY is refreshed only when speedY is at or above the current limit and the player is
        // in air; otherwise it keeps its earlier value.
        if (speedY >= rLimitSpeedY)
        {
            if (isInAir && isGliding)
            {
                //在空中滑翔
                rAccY = glideAccY;
            }
            else if (isInAir && !isGliding)
            {
                //在空中
                rAccY = airAccY;
            }
        }
    }

    //下坠减速控制（修改speedY的值）
    private void Gravity()
    {
        //不受重力减速的情况
        //1.角色在地上
        //2.角色正在跳跃
        if (!isJumping && isInAir)
        {
            // This block runs only when no jump is applying its fixed upward speed and the player
            // is marked in air.
            if (isGliding)
            {
                // Within one rAccY of the limit, speedY snaps to it. Example: limit -2, rAccY 0.5:
                // -2.3 becomes -2, 0 becomes -0.5, and -4 rises by overAccY.
                if (speedY >= rLimitSpeedY - rAccY && speedY <= rLimitSpeedY + rAccY)
                {
                    speedY = rLimitSpeedY;
                }
                else if (speedY > rLimitSpeedY)
                {
                    speedY -= rAccY;
                }
                else if (speedY < rLimitSpeedY - rAccY)
                {
                    speedY += overAccY;
                }
            }

            // Without a glide, speedY drops by rAccY per step and is floored at rLimitSpeedY,
            // which acts as a terminal fall speed.
            if (!isGliding)
            {
                if (speedY > rLimitSpeedY)
                {
                    speedY -= rAccY;
                }
                else if (speedY < rLimitSpeedY)
                {
                    speedY = rLimitSpeedY;
                }
            }
        }

    }
    private void MoveControl()
    {
        if (inputX == 0)//玩家没有输入 一直减速直至停住
        {
            // Speeds within one rNoneAccX of zero snap to 0 instead of flipping sign. Example:
            // with rNoneAccX 0.5, 0.3 becomes 0 and 2 becomes 1.5.
            if (speedX > -1 * rNoneAccX && speedX < rNoneAccX)
            {
                speedX = 0;

            }
            else if (speedX >= rNoneAccX)
            {
                speedX -= rNoneAccX;
            }
            else if (speedX <= -1 * rNoneAccX)
            {
                speedX += rNoneAccX;
            }
        }
        else if (inputX > 0)//玩家朝右按
        {
            // Pressing against the current motion adds rNegaAccX with no snap, so speedX can cross
            // zero by up to one step before this branch takes over.
            if (speedX >= 0)//未反向
            {
                // Above the limit plus one step, speed decays by rOverAccX; within that step it
                // snaps to the limit; below the limit it gains rPoseAccX. Exactly at the limit
                // nothing changes. Example: limit 5, acceleration 1: 4.5 becomes 5.5, then 5.
                if (speedX > rLimitSpeedX + rPoseAccX)//横向速度超限
                {
                    speedX -= rOverAccX;
                }
                else if (speedX > rLimitSpeedX && speedX <= rLimitSpeedX + rPoseAccX)
                {
                    speedX = rLimitSpeedX;
                }
                else if (speedX < rLimitSpeedX)//横向速度未超限
                {
                    speedX += rPoseAccX;
                }
            }
            else if (speedX < 0)//已经反向
            {
                //转向时速度是否衰减
                speedX += rNegaAccX;
            }
        }
        else if (inputX < 0)//玩家朝左按
        {
            // This is the leftward mirror of the rightward branch, using -speedX.
            if (speedX <= 0)//未反向
            {
                if (-1 * speedX > rLimitSpeedX + rPoseAccX)//横向速度超限
                {
                    speedX += rOverAccX;
                }
                else if (-1 * speedX > rLimitSpeedX && -1 * speedX <= rLimitSpeedX + rPoseAccX)
                {
                    speedX = -1 * rLimitSpeedX;
                }
                else if (-1 * speedX < rLimitSpeedX)//横向速度未超限
                {
                    speedX -= rPoseAccX;
                }

            }
            else if (speedX > 0)//已经反向
            {
                //转向时速度是否衰减
                speedX -= rNegaAccX;
            }
        }

    }

    //更新跳跃参数
    private void JumpControl()
    {

        //检测跳跃状态
        if (jumpTimes > 0 && !isJumping && inputJump && rInputJumpFrame < preJumpFrames)
        {
            //赋值跳跃状态
            isJumping = true;
            // A new jump needs a stored jump, no running jump and a fresh press. A jump that is
            // still running blocks chaining, even while jump is held.
            isOnGround = false;
            isInAir = true;

            //跳跃次数减一
            jumpTimes--;
        }

        // A spring jump holds speedY at spJumpSpeedY for spJumpFrames steps, not accelerating,
        // then clears both flags.
        if (isSpJumping)
        {

            if (isJumping && rJumpFrame < spJumpFrames)//还在跳跃
            {
                rJumpFrame += 1;
                speedY = spJumpSpeedY;
            }
            else if (isJumping && rJumpFrame >= spJumpFrames)//达到最大跳跃帧数
            {
                isSpJumping = false;
                isJumping = false;
                rJumpFrame = 0;
            }
        }
        else if (!isSpJumping)
        {

            if (isJumping && rJumpFrame < jumpFrames)//还在跳跃
            {
                rJumpFrame += 1;
                speedY = jumpSpeedY;
            }
            else if (isJumping && rJumpFrame >= jumpFrames)//达到最大跳跃帧数
            {
                // Once the frames run out, Gravity starts lowering speedY from jumpSpeedY on the
                // next step.
                isJumping = false;
                rJumpFrame = 0;
            }
        }

        // This also clears a counter left behind when a ceiling contact ended a jump early.
        if (!isJumping)
        {
            rJumpFrame = 0;
        }
    }

    //动画切换
    private void AnimControl()
    {
        // Animator parameters are set from the values of the last physics step.
        anim.SetBool("IsJumping", isJumping);
        anim.SetBool("IsOnGround", isOnGround);
        anim.SetFloat("SpeedY", speedY);
        if (speedX != 0)
        {
            anim.SetBool("IsMoving", true);
        }
        else if (speedX == 0)
        {
            anim.SetBool("IsMoving", false);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.CompareTag("Wall"))
        {
            // Only the first contact is checked here. A normal with y above 0.9, within about 25
            // degrees of straight up, counts as floor.
            Vector2 normal = collision.GetContact(0).normal;
            if (normal.y > 0.9f)
            {
                isOnGround = true;
                isInAir = false;

                // Only a falling speed is cancelled; upward speed is left as it is.
                if(speedY < 0)
                {
                    speedY = 0;
                }

            }
            // Hitting a ceiling ends the jump, a spring jump too, so gravity takes over.
            if (normal.y < -0.9)
            {
                isJumping = false;
                isSpJumping = false;

                if(speedY > 0)
                {
                    speedY = 0;
                }
            }

            
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.transform.CompareTag("Wall"))
        {
            // All contacts are scanned. A floor contact is ignored while jumping so the jump can
            // leave the ground, and the first floor or ceiling contact found ends the loop.
            for(int i = 0; i < collision.contactCount; i++)
            {
                Vector2 normal = collision.GetContact(i).normal;
                if (normal.y > 0.9f)
                {
                    if (!isJumping)
                    {
                        isOnGround = true;
                        isInAir = false;

                        if (speedY < 0)
                        {
                            speedY = 0;
                        }
                        break;
                    }
                }
                else if (normal.y < -0.9)
                {
                    isJumping = false;
                    isSpJumping = false;

                    if (speedY > 0)
                    {
                        speedY = 0;
                    }
                    break;
                }
            }

            // A second pass handles side walls: a normal pointing right stops leftward speed, and
            // the reverse. Only the first side contact is used.
            for (int i = 0; i < collision.contactCount; i++)
            {
                Vector2 normal = collision.GetContact(i).normal;
                if (normal.x > 0.9)
                {
                    if (speedX < 0)
                    {
                        speedX = 0;
                    }
                    break;
                }
                else if (normal.x < -0.9)
                {
                    if (speedX > 0)
                    {
                        speedX = 0;
                    }
                    break;
                }
            }
        }


    }
    /// <summary>
    /// Leaving any Wall collider marks the player airborne, even while touching another one, until
    /// a later OnCollisionStay2D on a floor sets ground again.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.CompareTag("Wall"))
        {
            isOnGround = false;
            isInAir = true;
        }
    }
}
