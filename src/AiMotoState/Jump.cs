/*
 * Drives the rival rider's jump as a tick-based state. Enter resets the inherited counters and
 * plays the jump animation. Each Execute adds frame time until at least 0.006 seconds have
 * gathered, then spends all of it on one step. A step raises or lowers the height, turns the spin
 * object while the height is at least 1.25, and passes the height to the owner's Forward. Landing
 * switches the owner to its walk state.
 */
using UnityEngine;

namespace AiMotoState
{
    /// <summary>
    /// Rival rider's jump: climbs to a height of 2.5, spins one full turn while high enough, then
    /// falls back and rides on (walk), as JumpLeft and JumpRight do.
    /// </summary>
    public class Jump : State<AiMoto> 
    {
        private float  m_fJumpHeight;
        private float  m_fDegreeAngle;
        private float  m_fAngleTime;
        private float  m_fAngelStep;
        private float  m_fCameraFOV;

        public Jump(AiMoto owner)
        {
            m_pOwner = owner;
        }

        public virtual void __init()
        {
            m_pOwner.m_CurStatus = STATUS.JUMP;
            m_nTick      = 1;
            m_nTime      = 0;
            m_nTimeMax   = 0.006f;
            // The spin starts at -15 degrees with a step of 0, so the first two spin steps both
            // show -15. After n steps the angle is -15 - n(n-1), so it passes -360 on the
            // twentieth step (-395), and the model is then set back to 0.
            m_fDegreeAngle = -15;
            m_fJumpHeight = 0f;
            m_fCameraFOV = m_pOwner.m_SceneWin.m_Client.m_Camera.fieldOfView;
            m_fAngelStep = 0f;
            m_pOwner.m_ModelObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            if (m_pOwner.m_Animation != null)
                m_pOwner.m_Animation.CrossFade("Player1_Jump1");
        }

        public virtual void __stepTick(float dt)
        {
            m_nTime += dt;
            if (m_nTime >= m_nTimeMax)
            {
                m_nTimeCount = m_nTime;
                m_nTime = 0;
                if (m_nTick == 1)
                {
                    // Rises at 4 units per second (2.5 × 1.6), so climbing from 0 to 2.5 takes
                    // about 0.625 seconds.
                    m_fJumpHeight += m_nTimeCount * 2.5f * 1.6f;
                    if (m_fJumpHeight >= 2.5f)
                    {
                        m_nTick = 2;
                    }
                }
                else if (m_nTick == 2)
                {
                    // Falls at 4.75 units per second, faster than the climb, so the rider lands
                    // about 0.53 seconds after the peak.
                    m_fJumpHeight -= m_nTimeCount * 2.5f * 1.9f;
                    if (m_fJumpHeight <= 0)
                    {
                        m_pOwner.m_StateMachine.ChangeState(m_pOwner.m_StateWalk);
                        // -1 matches neither phase, so the height stops changing if this state is
                        // stepped again. The return keeps the landing step from spinning or
                        // moving.
                        m_nTick = -1;
                        return;
                    }
                }

                // The spin runs only while the rider is at least halfway up, on the way up and on
                // the way down.
                if (m_fJumpHeight >= 1.25f && m_fDegreeAngle > -360)
                {
                    m_pOwner.m_TurnObj.transform.localEulerAngles = new Vector3(0f, m_fDegreeAngle, 0f);
                    m_fDegreeAngle -= m_fAngelStep;
                    if (m_fDegreeAngle <= -360f)
                    {
                        m_pOwner.m_TurnObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    }
                    m_fAngelStep += 2f;       
                }

                m_pOwner.Forward(m_nTimeCount, m_fJumpHeight, false, true);
            }
        }

        public override void Exit()
        {
        }
        public override void Enter()
        {
            __init();  
        }
        public override void Execute(float dt) 
        {
            __stepTick(dt);
        }
    }
}
