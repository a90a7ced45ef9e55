/*
 * Runs the player's motorbike through its movement states: spawn, idle, riding straight, turning
 * left or right, three kinds of jump, stop, crash and respawn. Each state writes its STATUS into
 * the owner's m_eStatus on Enter, then steps a small tick machine in Execute with m_nTick, m_nTime
 * and m_nTimeMax; a tick of -1 matches no branch, so the state does nothing more until it is left.
 * The riding and jumping states add up frame time until a threshold passes, then hand that total
 * to Forward, so distance scales with real elapsed time. Death writes the crash position into
 * m_TempVector and ends with ChangeToReset, and Reset reads that position back, so the two run in
 * that order.
 */
using UnityEngine;

namespace MyMotoState
{
    //初始状态
    public class None : State<MyMoto>
    {
        /// <summary>
        /// Placeholder state. It records STATUS.NONE and has no tick logic, so the bike stays here
        /// until some other code changes state.
        /// </summary>
        public None(MyMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public override void Enter()
        {
            this.m_pOwner.m_eStatus = STATUS.NONE;
        }

        public override void Execute(float fTimeElapsed)
        {

        }

        public override void Exit()
        {

        }

    }

    public class Create : State<MyMoto>
    {
        public Create(MyMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.CREATE;

            // Tick 1 waits 0.01 s, then tick 2 goes straight to -1. Execute never leaves Create by
            // itself, so the bike stays in this state until something outside it changes state.
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.01f;

            // m_fSpeed is zeroed directly here, and Speed(0) is also called further down, after
            // the boost entries are cleared.
            m_pOwner.m_fSpeed = 0;
            // m_fSpeedinessOrg and m_fHeart are reloaded from m_MotoTemplate on every spawn, so values changed earlier in the run
            // do not carry over.
            m_pOwner.m_fSpeedinessOrg = m_pOwner.m_MotoTemplate.m_nRange;

            m_pOwner.m_fHeart = m_pOwner.m_MotoTemplate.m_nSpeed;

            // Both entries of m_fAddSpeed are cleared, so the array must hold at least two
            // elements or this throws IndexOutOfRangeException.
            m_pOwner.m_fAddSpeed[0] = 0;
            m_pOwner.m_fAddSpeed[1] = 0;
            m_pOwner.Speed(0);

            // The m_bOpenMagnet, m_bBeginAddSpeed, m_bNumberActive and m_bSpeedArea flags and
            // their timers are all cleared here, so none of them carries over into a new spawn.
            m_pOwner.m_bOpenMagnet = false;
            m_pOwner.m_fTimeMagnet = 0;

            m_pOwner.m_bBeginAddSpeed = false;
            m_pOwner.m_fBeginAddSpeed = 0;

            m_pOwner.m_bNumberActive = false;
            m_pOwner.m_fNitrogenValue = 0;

            // ShowNitrogen is called only after both m_fNitrogenValue (0) and its cap (8) are set,
            // so what it shows reflects the reset values.
            m_pOwner.m_fNitrogenValueMax = 8;
            m_pOwner.ShowNitrogen();

            m_pOwner.m_bSpeedArea = false;
            m_pOwner.m_fTimeInSpeedArea = 0;
        }

        public override void Execute(float fTimeElapsed)
        {
            // The camera keeps following the bike while the spawn countdown runs.
            m_pOwner.m_SceneWin.m_Scene.UpdateFollowCamera();
            if (m_nTick == 1)
            {
                m_nTime = m_nTime + fTimeElapsed;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0;
                    m_nTick = 2;
                }
            }
            else if (m_nTick == 2)
            {
                //准备就绪
                m_nTick = -1;
            }
        }

        public override void Exit()
        {

        }

        /// <summary>
        /// MoveEnd is not called by Execute. Whatever calls it moves the bike on by way of ChangeToIdle.
        /// </summary>
        public void MoveEnd()
        {
            m_pOwner.ChangeToIdle();
        }

    }


    public class Idle : State<MyMoto>
    {
        public Idle(MyMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        /// <summary>
        /// Idle only records STATUS.IDLE. It has no ticks, no movement and no camera update, and it
        /// has no exit of its own.
        /// </summary>
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.IDLE;
        }

        public override void Execute(float fTimeElapsed)
        {

        }

        public override void Exit()
        {

        }
    }

    /// <summary>
    /// Reset puts m_pMyMotoGameObject back at the saved position m_TempVector, which Death records at the moment of the crash.
    /// It then restores the stored rotations and local position, and calls ChangeToWalk on the next tick.
    /// </summary>
    public class Reset : State<MyMoto>
    {
        public Reset(MyMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.RESET;

            // Death calls StopAnotherMusic, and this starts the scene background track again as
            // the bike comes back.
            SoundManger.playAnotherMusic(Comm.Game_Music_Scenebg, true, 0.3f);

            Debug.Log("进入: " + m_pOwner.DebugString());


            m_nTick = 1;
            m_nTime = 0;
            // With m_nTimeMax at 0, tick 1 ends on the first frame, so ChangeToWalk runs one frame after the
            // transforms are restored.
            m_nTimeMax = 0;

            // The position is restored in Enter, in the same frame as the rotations below, so the
            // bike is fully back in place before tick 2 calls ChangeToWalk.
            m_pOwner.m_pMyMotoGameObject.transform.position = m_pOwner.m_TempVector;

            // Death turned m_PlayerTransform to -90° on Z and translated it forward; these stored
            // values put its rotation and local position back, and m_GeonTransform gets its stored
            // rotation.
            m_pOwner.m_GeonTransform.transform.localEulerAngles = m_pOwner.m_MyMotoEulerAngles;
            m_pOwner.m_PlayerTransform.transform.localEulerAngles = m_pOwner.m_PlayerEuleAngles;
            m_pOwner.m_PlayerTransform.transform.localPosition = m_pOwner.m_PlayerLocationPosition;

            // The ride animation plays only when m_pWeaponsObject is null, which is the same condition Walk uses
            // before it cross-fades.
            if (m_pOwner.m_AnimationCom != null && m_pOwner.m_pWeaponsObject == null)
            {
                m_pOwner.m_AnimationCom.CrossFade("Player1_Ride");
            }

            // This hides the crash overlay that Death shows during its second phase.
            m_pOwner.m_SceneWin.m_nDieTex.SetActive(false);

        }

        public override void Execute(float fTimeElapsed)
        {

            m_pOwner.m_SceneWin.m_Scene.UpdateFollowCamera();
            if (m_nTick == 1)
            {
                m_nTime = m_nTime + fTimeElapsed;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0;
                    m_nTick = 2;
                }
            }
            else if (m_nTick == 2)
            {

                // ChangeToWalk is requested once. Setting the tick to -1 afterwards stops any
                // repeat calls if this state keeps executing.
                m_pOwner.ChangeToWalk();

                m_nTick = -1;

            }
        }

        public override void Exit()
        {

        }
    }

    public class Walk : State<MyMoto>
    {
        /// <summary>
        /// Velocity state that Mathf.SmoothDampAngle carries between calls. Enter resets it to 0 so
        /// each ease back to upright starts from rest.
        /// </summary>
        float m_fAngleVelocity;
        public Walk(MyMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.WALK;

            // The ride clip plays only when no weapon object is held.
            if (m_pOwner.m_AnimationCom != null && m_pOwner.m_pWeaponsObject == null)
            {
                m_pOwner.m_AnimationCom.CrossFade("Player1_Ride");
            }

            m_nTick = 1;
            m_nTime = 0;
            // Movement goes forward in steps of at least 0.006 s. At 60 frames per second each
            // frame's 0.0167 s already passes this, so Forward runs every frame with the whole
            // frame time.
            m_nTimeMax = 0.006f;

            m_fAngleVelocity = 0;	//角度

            // A lean already within ±0.001° of zero is snapped to exactly 0, and the state goes
            // straight to tick 2, which only moves forward. localEulerAngles.z reads in 0–360, so
            // a small negative lean such as 359.99° fails this test and goes through tick 1's
            // easing instead.
            if (
                m_pOwner.m_MotoBodyTransform.transform.localEulerAngles.z >= (0 - 0.001f) &&
                m_pOwner.m_MotoBodyTransform.transform.localEulerAngles.z <= (0 + 0.001f)
                )
            {
                //直接进入
                m_nTick = 2;
                m_pOwner.m_MotoBodyTransform.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            else
            {
                m_nTick = 1;
            }


        }

        public override void Execute(float fTimeElapsed)
        {

            m_pOwner.m_SceneWin.m_Scene.UpdateFollowCamera();//摄影机跟踪
            if (m_nTick == 1)
            {
                m_nTime = m_nTime + fTimeElapsed;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTimeCount = m_nTime;
                    m_nTime = 0;

                    //摩托车前进
                    m_pOwner.Forward(m_nTimeCount, 0, true);


                    // Tick 1 accepts a looser ±0.01° window than Enter. Once the lean falls inside
                    // it, the lean is snapped to 0 and tick 2 takes over.
                    if (
                        m_pOwner.m_MotoBodyTransform.transform.localEulerAngles.z >= (0 - 0.01f) &&
                        m_pOwner.m_MotoBodyTransform.transform.localEulerAngles.z <= (0 + 0.01f)
                        )
                    {
                        //直接进入
                        m_nTick = 2;
                        m_pOwner.m_MotoBodyTransform.transform.localEulerAngles = new Vector3(0, 0, 0);

                        

                    }
                    else
                    {
                        // SmoothDampAngle with 0.1 s smoothing eases the shortest way round. A
                        // lean of 344° (the -16° MoveRight leaves) rises through 360 to 0 rather
                        // than swinging back through 180.
                        float leanAngle = Mathf.SmoothDampAngle(
                            m_pOwner.m_MotoBodyTransform.transform.eulerAngles.z,
                            0,
                            ref m_fAngleVelocity,
                            0.1f);
                        m_pOwner.m_MotoBodyTransform.transform.localEulerAngles = new Vector3(
                            0,
                            0,
                            leanAngle
                            );
                    }
                }
            }
            else if (m_nTick == 2)
            {
                // Tick 2 is the steady riding loop. It only moves forward and leaves the lean as
                // it is.
                m_nTime = m_nTime + fTimeElapsed;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTimeCount = m_nTime;
                    m_nTime = 0;

                    //摩托车前进
                    m_pOwner.Forward(m_nTimeCount, 0, true);

                }
            }
        }

        public override void Exit()
        {

        }

    }

    /// <summary>
    /// MoveLeft rotates ui by -m_fTurnSpeed degrees per second on the Y axis. The turn speed ramps
    /// up by m_fTurnSpeedStep on each step until it reaches m_fTurnSpeedMax, and the lean eases toward +16° on m_MotoBodyTransform.
    /// </summary>
    public class MoveLeft : State<MyMoto>
    {
        /// <summary>
        /// The current yaw rate in degrees per second. Every Enter restarts it at the mode's
        /// minimum.
        /// </summary>
        float m_fTurnSpeed;
        /// <summary>
        /// SmoothDampAngle velocity for the lean, reset on Enter so each turn eases in from rest.
        /// </summary>
        float m_fTiltVelocity;
        public MoveLeft(MyMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.MOVE_LEFT;

            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.006f;


            // m_nDirMode 0 turns faster (33 to 43 °/s, +0.6 each step) than any other value (16 to
            // 23 °/s, +0.3). The limits are written onto the owner, so MoveRight shares them, and
            // each Enter writes them again.
            if (m_pOwner.m_SceneWin.m_nDirMode == 0)
            {
                m_fTurnSpeed = 33;
                m_pOwner.m_fTurnSpeedMax = 43;
                m_pOwner.m_fTurnSpeedMin = 33;
                m_pOwner.m_fTurnSpeedStep = 0.6f;
            }
            else
            {
                m_fTurnSpeed = 16;
                m_pOwner.m_fTurnSpeedMax = 23;
                m_pOwner.m_fTurnSpeedMin = 16;
                m_pOwner.m_fTurnSpeedStep = 0.3f;
            }

            m_fTiltVelocity = 0;	//角度


        }

        public override void Execute(float fTimeElapsed)
        {

            m_pOwner.m_SceneWin.m_Scene.UpdateFollowCamera();//摄影机跟踪
            // Only tick 1 exists here, and nothing in this state leaves it, so the bike keeps
            // turning until another state is chosen.
            if (m_nTick == 1)
            {
                m_nTime = m_nTime + fTimeElapsed;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTimeCount = m_nTime;
                    m_nTime = 0;

                    float fSpeed = 0;
                    float leanAngle = 0;

                    // The yaw is applied before the rate grows, so the first step uses the
                    // starting rate. For example, in mode 0 with a 0.0167 s step: 33 × 0.0167 ≈
                    // 0.55°.
                    m_pOwner.m_pMyMotoGameObject.transform.Rotate(0, -m_fTurnSpeed * m_nTimeCount, 0);

                    // The increment is added once per processed step, not per second. In mode 0
                    // the rate hits 43 after about (43 − 33) / 0.6 ≈ 17 steps, roughly 0.28 s at
                    // 60 steps per second.
                    m_fTurnSpeed = m_fTurnSpeed + m_pOwner.m_fTurnSpeedStep;
                    // Turn speed is clamped between m_fTurnSpeedMin and m_fTurnSpeedMax. Because m_fTurnSpeedMin equals the starting
                    // speed, the lower clamp only matters if m_fTurnSpeedStep is negative.
                    if (m_fTurnSpeed >= m_pOwner.m_fTurnSpeedMax)
                    {
                        m_fTurnSpeed = m_pOwner.m_fTurnSpeedMax;
                    }
                    else if (m_fTurnSpeed <= m_pOwner.m_fTurnSpeedMin)
                    {
                        m_fTurnSpeed = m_pOwner.m_fTurnSpeedMin;
                    }

                    // The lean eases toward +16° with 0.3 s smoothing, and the result is written
                    // as the body's local Z angle.
                    leanAngle = Mathf.SmoothDampAngle(
                        m_pOwner.m_MotoBodyTransform.transform.eulerAngles.z,
                        16,
                        ref m_fTiltVelocity,
                        0.3f);
                    m_pOwner.m_MotoBodyTransform.transform.localEulerAngles = new Vector3(
                        0,
                        0,
                        leanAngle
                        );

                    //摩托车前进
                    m_pOwner.Forward(m_nTimeCount, 0, true);



                }
            }
        }

        public override void Exit()
        {

        }

    }

    public class MoveRight : State<MyMoto>
    {
        float m_fTurnSpeed;
        float m_fTiltVelocity;
        public MoveRight(MyMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        /// <summary>
        /// Mirrors MoveLeft: it sets the same per-mode turn limits on the owner, but yaws the other
        /// way and leans toward -16°.
        /// </summary>
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.MOVE_RIGHT;

            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.006f;


            if (m_pOwner.m_SceneWin.m_nDirMode == 0)
            {
                m_fTurnSpeed = 33;
                m_pOwner.m_fTurnSpeedMax = 43;
                m_pOwner.m_fTurnSpeedMin = 33;
                m_pOwner.m_fTurnSpeedStep = 0.6f;
            }
            else
            {
                m_fTurnSpeed = 16;
                m_pOwner.m_fTurnSpeedMax = 23;
                m_pOwner.m_fTurnSpeedMin = 16;
                m_pOwner.m_fTurnSpeedStep = 0.3f;
            }

            m_fTiltVelocity = 0;	//角度
        }

        public override void Execute(float fTimeElapsed)
        {

            m_pOwner.m_SceneWin.m_Scene.UpdateFollowCamera();//摄影机跟踪
            if (m_nTick == 1)
            {
                m_nTime = m_nTime + fTimeElapsed;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTimeCount = m_nTime;
                    m_nTime = 0;

                    float leanAngle = 0;

                    // Positive yaw turns the opposite way to MoveLeft's negative rotation, at the
                    // same ramping rate.
                    m_pOwner.m_pMyMotoGameObject.transform.Rotate(0, m_fTurnSpeed * m_nTimeCount, 0);

                    m_fTurnSpeed = m_fTurnSpeed + m_pOwner.m_fTurnSpeedStep;
                    if (m_fTurnSpeed >= m_pOwner.m_fTurnSpeedMax)
                    {
                        m_fTurnSpeed = m_pOwner.m_fTurnSpeedMax;
                    }
                    else if (m_fTurnSpeed <= m_pOwner.m_fTurnSpeedMin)
                    {
                        m_fTurnSpeed = m_pOwner.m_fTurnSpeedMin;
                    }

                    // The -16° target is reached as about 344° in eulerAngles.z, since
                    // SmoothDampAngle works across the 0/360 wrap.
                    leanAngle = Mathf.SmoothDampAngle(
                        m_pOwner.m_MotoBodyTransform.transform.eulerAngles.z,
                        -16,
                        ref m_fTiltVelocity,
                        0.3f);
                    m_pOwner.m_MotoBodyTransform.transform.localEulerAngles = new Vector3(
                        0,
                        0,
                        leanAngle
                        );

                    //摩托车前进
                    m_pOwner.Forward(m_nTimeCount, 0, true);

                }
            }
        }

        public override void Exit()
        {

        }

    }

    public class JumpLeft : State<MyMoto>
    {
        /// <summary>
        /// The current jump height. It is passed to Forward each step and, one step late, to
        /// UpdateJumpCamera.
        /// </summary>
        float m_fHeight;
        float m_fRollAngle;
        /// <summary>
        /// The camera field of view is captured once at takeoff and passed to UpdateJumpCamera on
        /// every frame of the jump.
        /// </summary>
        float m_fFieldOfView;
        float m_fRollStep;
        float m_fReserved;
        public JumpLeft(MyMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        /// <summary>
        /// In all three jumps, the height rises at 4.5 units/s to 2.5, then falls at 5 units/s to
        /// 0. At 0 the bike returns to the mWalk state. That takes about 0.56 s up and 0.5 s down, so
        /// about 1.06 s in total.
        /// </summary>
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.JUMP_LEFT;

            Debug.Log("进入: " + m_pOwner.DebugString());

            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.006f;

            // The roll starts at 15°, not 0, so the first rolled frame already shows a tilt.
            m_fRollAngle = 15;

            m_fHeight = 0;

            m_fFieldOfView = m_pOwner.m_SceneWin.m_Client.m_Camera.fieldOfView;

            m_fRollStep = 0;

            // The body lean is zeroed at takeoff, so a lean from MoveLeft or MoveRight does not
            // carry into the jump.
            m_pOwner.m_MotoBodyTransform.transform.localEulerAngles = new Vector3(0, 0, 0);


        }

        public override void Execute(float fTimeElapsed)
        {
            // The camera is updated before the height changes this frame, so it works from the
            // previous step's height.
            m_pOwner.m_SceneWin.m_Scene.UpdateJumpCamera(m_fHeight, m_fFieldOfView);//摄影机跟踪
            m_nTime = m_nTime + fTimeElapsed;
            if (m_nTime >= m_nTimeMax)
            {
                m_nTimeCount = m_nTime;
                m_nTime = 0;
                //加减速以及碰撞不处理
                //摩托车上升
                //上升
                if (m_nTick == 1)
                {
                    // The height grows with elapsed time, so it can pass 2.5 by part of a step.
                    // The fall in tick 2 starts from that overshoot.
                    m_fHeight = m_fHeight + (m_nTimeCount * 2.5f * 1.8f);
                    if (m_fHeight >= 2.5f)
                    {
                        m_nTick = 2;
                    }
                }
                else if (m_nTick == 2)
                {
                    m_fHeight = m_fHeight - (m_nTimeCount * 2.5f * 2f);
                    if (m_fHeight <= 0)
                    {
                        // The return right after the change skips the roll and Forward for this
                        // step, so Forward is never called with a negative height.
                        m_pOwner.mMyMotoStateMachine.ChangeState(m_pOwner.mWalk);
                        m_nTick = -1;
                        return;
                    }
                }

                
                //角度计算

                if (m_fHeight >= 1.25f && m_fRollAngle < 360)
                {
                    // The bike rolls only while above half the peak height (1.25) and short of a
                    // full turn. Each angle is applied before it advances, and the step grows by
                    // 2° (0, 2, 4, …), so after k steps the angle is 15 + k(k − 1). It reaches
                    // 395, past 360, on step 20.
                    m_pOwner.m_GeonTransform.transform.localEulerAngles = new Vector3(0, 0, m_fRollAngle);
                    m_fRollAngle = m_fRollAngle + m_fRollStep;
                    // Once the angle passes 360, the body is snapped to 0 on the same step, so an
                    // overshoot such as 395° is never shown.
                    if (m_fRollAngle >= 360)
                    {
                        //角度归正
                        m_pOwner.m_GeonTransform.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }

                    m_fRollStep = m_fRollStep + 2f;
                }

                //摩托车前进
                m_pOwner.Forward(m_nTimeCount, m_fHeight, true);

            }


        }

        public override void Exit()
        {
        }

    }

    public class JumpRight : State<MyMoto>
    {
        float m_fHeight;
        float m_fRollAngle;
        float m_fFieldOfView;
        float m_fRollStep;
        float m_fReserved;
        public JumpRight(MyMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.JUMP_RIGHT;

            Debug.Log("进入: " + m_pOwner.DebugString());

            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.006f;

            // Mirrors JumpLeft: the roll starts at -15° and goes down by the same growing step
            // until it passes -360.
            m_fRollAngle = -15;

            m_fHeight = 0;

            m_fRollStep = 0;


            m_fFieldOfView = m_pOwner.m_SceneWin.m_Client.m_Camera.fieldOfView;

            m_pOwner.m_MotoBodyTransform.transform.localEulerAngles = new Vector3(0, 0, 0);


        }
        public override void Execute(float fTimeElapsed)
        {
            m_pOwner.m_SceneWin.m_Scene.UpdateJumpCamera(m_fHeight, m_fFieldOfView);//摄影机跟踪
            m_nTime = m_nTime + fTimeElapsed;
            if (m_nTime >= m_nTimeMax)
            {
                m_nTimeCount = m_nTime;
                m_nTime = 0;
                //加减速以及碰撞不处理
                //摩托车上升
                //上升
                if (m_nTick == 1)
                {
                    m_fHeight = m_fHeight + (m_nTimeCount * 2.5f * 1.8f);
                    if (m_fHeight >= 2.5f)
                    {
                        m_nTick = 2;
                    }
                }
                else if (m_nTick == 2)
                {
                    m_fHeight = m_fHeight - (m_nTimeCount * 2.5f * 2f);
                    if (m_fHeight <= 0)
                    {
                        // As in JumpLeft, landing goes straight to mWalk and returns before any
                        // roll or Forward call at a negative height.
                        m_pOwner.mMyMotoStateMachine.ChangeState(m_pOwner.mWalk);
                        m_nTick = -1;
                        return;
                    }
                }

                //角度计算
                if (m_fHeight >= 1.25f && m_fRollAngle > -360)
                {
                    m_pOwner.m_GeonTransform.transform.localEulerAngles = new Vector3(0, 0, m_fRollAngle);
                    m_fRollAngle = m_fRollAngle - m_fRollStep;
                    if (m_fRollAngle <= -360)
                    {
                        //角度归正
                        m_pOwner.m_GeonTransform.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }

                    m_fRollStep = m_fRollStep + 2f;
                }

                //摩托车前进
                m_pOwner.Forward(m_nTimeCount, m_fHeight, true);

            }

        }

        public override void Exit()
        {
        }

    }

    public class Jump : State<MyMoto>
    {
        float m_fHeight;
        float m_fSpinAngle;
        float m_fFieldOfView;
        float m_fSpinStep;
        float m_fReserved;

        public Jump(MyMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.JUMP;

            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.006f;

            // A straight jump spins on Y around m_GeonTransform rather than rolling on Z, and plays the jump
            // animation.
            m_fSpinAngle = -15;

            m_fHeight = 0;

            m_fFieldOfView = m_pOwner.m_SceneWin.m_Client.m_Camera.fieldOfView;

            m_fSpinStep = 0;

            m_pOwner.m_MotoBodyTransform.transform.localEulerAngles = new Vector3(0, 0, 0);

            // The jump clip plays only without a weapon object. Landing enters mWalk, whose Enter
            // fades back to the ride clip under the same condition.
            if (m_pOwner.m_AnimationCom != null && m_pOwner.m_pWeaponsObject == null)
            {
                m_pOwner.m_AnimationCom.CrossFade("Player1_Jump1");
            }

        }

        public override void Execute(float fTimeElapsed)
        {

            m_pOwner.m_SceneWin.m_Scene.UpdateJumpCamera(m_fHeight, m_fFieldOfView);//摄影机跟踪
            m_nTime = m_nTime + fTimeElapsed;
            if (m_nTime >= m_nTimeMax)
            {
                m_nTimeCount = m_nTime;
                m_nTime = 0;
                //加减速以及碰撞不处理
                //摩托车上升
                //上升
                if (m_nTick == 1)
                {
                    m_fHeight = m_fHeight + (m_nTimeCount * 2.5f * 1.8f);
                    if (m_fHeight >= 2.5f)
                    {
                        m_nTick = 2;
                    }
                }
                else if (m_nTick == 2)
                {
                    m_fHeight = m_fHeight - (m_nTimeCount * 2.5f * 2f);
                    if (m_fHeight <= 0)
                    {
                        m_pOwner.mMyMotoStateMachine.ChangeState(m_pOwner.mWalk);
                        m_nTick = -1;
                        return;
                    }
                }

                //角度计算

                if (m_fHeight >= 1.25f && m_fSpinAngle > -360)
                {
                    // The spin turns m_GeonTransform about Y from -15°, using the same growing
                    // step and the same snap to 0 once it passes -360.
                    m_pOwner.m_GeonTransform.transform.localEulerAngles = new Vector3(0, m_fSpinAngle, 0);
                    m_fSpinAngle = m_fSpinAngle - m_fSpinStep;
                    if (m_fSpinAngle <= -360)
                    {
                        //角度归正
                        m_pOwner.m_GeonTransform.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }

                    m_fSpinStep = m_fSpinStep + 2f;
                }

                //摩托车前进
                m_pOwner.Forward(m_nTimeCount, m_fHeight, true);

            }


        }

        public override void Exit()
        {
        }

    }

    public class Stop : State<MyMoto>
    {
        public Stop(MyMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public override void Enter()
        {
            // The tick fields are set, but Execute's tick-1 branch is empty. The bike does not
            // move and the camera does not follow until another state is chosen.
            m_pOwner.m_eStatus = STATUS.STOP;

            Debug.LogError("进入: " + m_pOwner.DebugString());

            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.03f;

        }

        public override void Execute(float fTimeElapsed)
        {
            if (m_nTick == 1)
            {
                
            }
            
        }

        public override void Exit()
        {

        }

    }

    /// <summary>
    /// Death has two phases. First, 0.3 s of throw-up motion with the crash overlay hidden. Then
    /// 1.8 s with the overlay shown, after which the bike is marked with m_bMyMotoUseItemCanMove = true and m_fMyMotoControlTime = 0 and
    /// ChangeToReset is called.
    /// </summary>
    public class Death : State<MyMoto>
    {
        public Death(MyMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public override void Enter()
        {

            SoundManger.playOneShot(Comm.Game_Sound_die, 1f);
            SoundManger.StopAnotherMusic();
            m_pOwner.m_eStatus = STATUS.DEATH;

            Debug.LogError("进入: " + m_pOwner.DebugString());

            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.3f;

            //弹出	摄影机自由移动
            m_nFrame = 0;

            // The crash position is saved into m_TempVector, and Reset later puts the bike back at this
            // point.
            m_pOwner.m_TempVector.Set(
                m_pOwner.m_pMyMotoGameObject.transform.position.x,
                m_pOwner.m_pMyMotoGameObject.transform.position.y,
                m_pOwner.m_pMyMotoGameObject.transform.position.z
                );

            // Turning the body to 90° and the rider to -90° on Z gives the crash pose. Death's
            // second phase restores the body, and Reset restores the rider.
            m_pOwner.m_MotoBodyTransform.transform.localEulerAngles = new Vector3(0, 0, 90);
            m_pOwner.m_PlayerTransform.transform.localEulerAngles = new Vector3(0, 0, -90);

            // Unlike Walk and Jump, the death clip plays even while a weapon object is held; that
            // object is destroyed just below.
            if (m_pOwner.m_AnimationCom != null)
            {
                m_pOwner.m_AnimationCom.CrossFade("Player1_Death");
            }

            // A held item is destroyed and the scene's item reference m_Horn is cleared together with
            // it, so the weapon poll sees no item after a crash.
            if (m_pOwner.m_pWeaponsObject != null)
            {
                Object.Destroy(m_pOwner.m_pWeaponsObject);
                m_pOwner.m_pWeaponsObject = null;
                m_pOwner.m_SceneWin.m_Scene.m_Horn = null;
            }

            // Speed(0) stops the bike, but phase one still calls Forward with the growing time
            // total.
            m_pOwner.Speed(0);

            // Handheld.Vibrate makes the device vibrate on handheld platforms.
            Handheld.Vibrate();

            //记录死亡次数
            m_pOwner.m_nDeathCount++;
        }

        public override void Execute(float fTimeElapsed)
        {
            if (m_nTick == 1)
            {
                m_nTime = m_nTime + fTimeElapsed;
                // Phase one uses the total time since entry, not a per-frame step. Both the
                // translate and Forward get a growing value, so the motion speeds up over the 0.3 s.
                if (m_nTime <= m_nTimeMax)
                {
                    // For example, at 60 steps per second the roughly 18 frames pass values 0.017,
                    // 0.033, … up to 0.3. Together that adds up to about 2.85 s worth of
                    // translation and Forward time over 0.3 s of real time.
                    m_nTimeCount = m_nTime;
                    //摩托车上升
                    m_pOwner.m_PlayerTransform.transform.Translate(Vector3.forward * m_nTimeCount * m_pOwner.m_fSpeedinessOrg * 0.05f);

                    //摩托车前进
                    m_pOwner.Forward(m_nTimeCount, m_pOwner.m_fReserve, false);

                }
                else
                {
                    // On the first frame past 0.3 s no motion is applied. The timer starts again
                    // for a 1.8 s wait, and the crash overlay appears.
                    m_nTick = 2;
                    m_nTime = 0;
                    m_nTimeMax = 1.8f;
                    m_pOwner.m_SceneWin.m_nDieTex.SetActive(true);

                }
            }
            else if (m_nTick == 2)
            {
                m_nTime = m_nTime + fTimeElapsed;
                // The test uses a strict >, so the wait must go past 1.8 s. With the first phase,
                // a crash takes about 2.1 s before ChangeToReset is called.
                if (m_nTime > m_nTimeMax)
                {
                    m_nTime = 0;

                    // Scale and lean on m_MotoBodyTransform are restored before the respawn flag is set, so the
                    // bike does not come back in the 90° crash pose.
                    m_pOwner.m_MotoBodyTransform.transform.localScale = new Vector3(1, 1, 1);
                    m_pOwner.m_MotoBodyTransform.transform.localEulerAngles = new Vector3(0, 0, 0);

                    m_pOwner.m_bMyMotoUseItemCanMove = true;
                    m_pOwner.m_fMyMotoControlTime = 0;

                    //max速度
                    m_pOwner.ChangeToReset();

                    // Setting the tick to -1 makes sure ChangeToReset is requested only once, even
                    // if this state keeps executing.
                    m_nTick = -1;

                }
            }
        }

        public override void Exit()
        {

        }


    }
}
