/*
 * States for AiMoto's main machine. Each Enter stores its STATUS in m_CurStatus and resets the
 * tick fields inherited from State<AiMoto>: m_nTick is the phase (-1 once finished), m_nTime
 * accumulates delta, and m_nTimeMax is the phase interval. Walk, Hit and the two side jumps move
 * the bike by passing the time gathered since their last step to the owner's Forward. A crash runs
 * Hit, then Reset, then Walk on its own, and the side jumps land back in Walk.
 */
using UnityEngine;

namespace AiMotoState
{
    public class None : State<AiMoto>
    {
        public None(AiMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public virtual void EnterState()
        {
            m_pOwner.m_CurStatus = STATUS.NONE;
        }

        public override void Execute(float delta)
        {
        }

        public override void Exit()
        {
        }

        public override void Enter()
        {
            EnterState();
        }

    }

    public class Create : State<AiMoto>
    {
        public Create(AiMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        /// <summary>
        /// Aims the bike at its current target waypoint, so Load must set m_pointList and
        /// m_nPointIndex before entering.
        /// </summary>
        public virtual void EnterState()
        {
            m_pOwner.m_CurStatus = STATUS.CREATE;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.01f;
            Vector3 src = m_pOwner.m_SkatingboardObj.transform.position;
            Vector3 target = m_pOwner.m_pointList[m_pOwner.m_nPointIndex];
            m_pOwner.m_targetRotation = Quaternion.LookRotation(target - src);
        }

        /// <summary>
        /// Runs one 0.01 s phase, then goes quiet at tick -1 without changing state. Leaving Create
        /// needs MoveEnd, which switches to Idle, or a state change from outside.
        /// </summary>
        public virtual void ExecuteState(float nDelta)
        {
            if (m_nTick == 1)
            {
                m_nTime += nDelta;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0;
                    m_nTick = 2;
                }
            }
            else if (m_nTick == 2)
            {
                m_nTick = -1;
            }
        }

        public override void Exit()
        {
        }

        public void OnMoveEnd()
        {
            m_pOwner.SetStateIdle();
        }

        public override void Enter()
        {
            EnterState();
        }

        public override void Execute(float nDelta)
        {
            ExecuteState(nDelta);
        }

        public void MoveEnd()
        {
            OnMoveEnd();
        }

    }

    public class Idle : State<AiMoto>
    {
        public Idle(AiMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public virtual void EnterState()
        {
            m_pOwner.m_CurStatus = STATUS.IDLE;
        }

        public override void Execute(float delta)
        {
        }

        public override void Exit()
        {
        }

        public override void Enter()
        {
            EnterState();
        }

    }

    public class Reset : State<AiMoto>
    {
        public Reset(AiMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        /// <summary>
        /// Respawns at m_ResetPosition, which Hit stored at the crash point, and restores the rest
        /// pose captured in Load. Speed is zeroed, so Update ramps it up again once Walk starts.
        /// </summary>
        public virtual void EnterState()
        {
            m_pOwner.m_CurStatus = STATUS.RESET;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.1f;

            m_pOwner.m_SkatingboardObj.transform.position = m_pOwner.m_ResetPosition;
            m_pOwner.m_TurnObj.transform.localEulerAngles = m_pOwner.m_ResetTurnObjRotation;
            m_pOwner.m_GameObj.transform.localEulerAngles = m_pOwner.m_ResetPlayerObjRotation;
            m_pOwner.m_GameObj.transform.localPosition = m_pOwner.m_ResetPlayerObjPosition;
            m_pOwner.m_fMoveTargetSpeed = 0;
            if (m_pOwner.m_Animation != null)
            {
                m_pOwner.m_Animation.CrossFade("Player1_Ride");
            }
        }

        /// <summary>
        /// After 0.1 s switches to Walk and marks the phase finished.
        /// </summary>
        public virtual void ExecuteState(float nDelta)
        {
            if (m_nTick == 1)
            {
                m_nTime += nDelta;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0;
                    m_nTick = 2;
                }
            }
            else if (m_nTick == 2)
            {
                m_pOwner.SetStateWalk();
                m_nTick = -1;
            }
        }

        public override void Exit()
        {
        }

        public override void Enter()
        {
            EnterState();
        }

        public override void Execute(float nDelta)
        {
            ExecuteState(nDelta);
        }

    }

    public class Walk : State<AiMoto>
    {
        public Walk(AiMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public virtual void EnterState()
        {
            m_pOwner.m_CurStatus = STATUS.WALK;
            if (m_pOwner.m_Animation != null)
            {
                m_pOwner.m_Animation.CrossFade("Player1_Ride");
            }
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.006f;
        }

        /// <summary>
        /// Steps the bike once at least 0.006 s has gathered, passing that whole time to Forward
        /// with turning and rank updates on. At 60 fps each frame gives a step of about 0.0167 s.
        /// </summary>
        public virtual void ExecuteState(float delta)
        {
            if (m_nTick == 1)
            {
                m_nTime += delta;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTimeCount = m_nTime;
                    m_nTime = 0;
                    m_pOwner.Forward(m_nTimeCount, 0f, true, true);
                }
            }
        }

        public override void Exit()
        {
        }

        public override void Enter()
        {
            EnterState();
        }

        public override void Execute(float delta)
        {
            ExecuteState(delta);
        }

    }

    public class Hit : State<AiMoto>
    {
        public Hit(AiMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public virtual void EnterState()
        {
            m_pOwner.m_CurStatus = STATUS.HIT;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.1f;
            m_nFrame = 0;

            // A boosting bike hands back its m_AiBoostCount slot here, since a crash keeps Update from easing
            // out of the boost.
            if (m_pOwner.m_nSpeedFlag == 1)
            {
                m_pOwner.m_nSpeedFlag = 0;
                m_pOwner.m_Scene.m_AiBoostCount--;
            }
            // The crash point becomes the respawn point that Reset uses.
            m_pOwner.m_ResetPosition.Set(m_pOwner.m_SkatingboardObj.transform.position.x, m_pOwner.m_SkatingboardObj.transform.position.y,
                m_pOwner.m_SkatingboardObj.transform.position.z);
            // The model is rolled 90 degrees and the rider -90 to show the fall; the model's
            // rotation and scale are restored just before Reset.
            m_pOwner.m_ModelObj.transform.localEulerAngles = new Vector3(0, 0, 90);
            m_pOwner.m_GameObj.transform.localEulerAngles = new Vector3(0, 0, -90);

            if (m_pOwner.m_Animation != null)
            {
                m_pOwner.m_Animation.CrossFade("Player1_Death");
            }
        }

        /// <summary>
        /// Phase 1 makes two 0.1 s steps. Each slides the rider forward by time × cruise × 0.05
        /// (0.1 s at cruise 30 gives 0.15) and carries the bike along the path without rank
        /// updates. Phase 2 waits just over 1 s, straightens the model and enters Reset.
        /// </summary>
        public virtual void ExecuteState(float delta)
        {
            if (m_nTick == 1)
            {
                m_nTime += delta;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTimeCount = m_nTime;
                    m_nTime = 0;
                    m_pOwner.m_GameObj.transform.Translate(
                        Vector3.forward * m_nTimeCount * m_pOwner.m_fCruiseSpeed * 0.05f);
                    m_pOwner.Forward(m_nTimeCount, 0, true, false);
                    m_nFrame++;
                    if (m_nFrame > 1)
                    {
                        m_nTick = 2;
                        m_nTime = 0;
                        m_nTimeMax = 1f;
                    }
                }
            }
            else if (m_nTick == 2)
            {
                m_nTime += delta;
                if (m_nTime > m_nTimeMax)
                {
                    m_nTime = 0;
                    m_pOwner.m_ModelObj.transform.localScale = new Vector3(1, 1, 1);
                    m_pOwner.m_ModelObj.transform.localEulerAngles = new Vector3(0, 0, 0);
                    m_pOwner.SetStateReset();
                    m_nTick = -1;
                }
            }
        }

        public override void Exit()
        {
        }

        public override void Enter()
        {
            EnterState();
        }

        public override void Execute(float delta)
        {
            ExecuteState(delta);
        }

    }

    public class Stop : State<AiMoto>
    {
        public Stop(AiMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public virtual void EnterState()
        {
            m_pOwner.m_CurStatus = STATUS.STOP;
            Debug.LogError("进入: " + m_pOwner.GetDescription());
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.03f;

            // Stop calls iTween's Stop on the bike object; the state's tick does nothing afterwards.
            iTween.Stop(m_pOwner.m_SkatingboardObj);
        }

        public virtual void ExecuteState(float delta)
        {
            if (m_nTick == 1)
            {
            }
        }

        public override void Exit()
        {
        }

        public override void Enter()
        {
            EnterState();
        }

        public override void Execute(float delta)
        {
            ExecuteState(delta);
        }

    }

    public class JumpLeft : State<AiMoto>
    {
        /// <summary>
        /// m_fHeight is the jump height passed to Forward as offsetY. m_fRoll is the turn node's z
        /// angle and m_fRollSpeed its per-step increment.
        /// </summary>
        private float m_fHeight;
        private float m_fRoll;
        private float m_fFieldOfView;
        private float m_fRollSpeed;

        public JumpLeft(AiMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public virtual void EnterState()
        {
            m_pOwner.m_CurStatus = STATUS.JUMP_LEFT;
            Debug.Log("进入: " + m_pOwner.GetDescription());
            m_nTick = 1;
            m_nTime = 0f;
            m_nTimeMax = 0.006f;

            m_fRoll = 15;
            m_fHeight = 0;
            m_fFieldOfView = m_pOwner.m_SceneWin.m_Client.m_Camera.fieldOfView;
            m_fRollSpeed = 0;
            // Starts the flip from an upright model.
            m_pOwner.m_ModelObj.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        /// <summary>
        /// Each step of at least 0.006 s raises the height at 4 units/s (2.5 × 1.6) up to 2.5,
        /// about 0.63 s. The height then falls at 4.75 units/s to 0, about 0.53 s. Landing switches
        /// straight to Walk without a final Forward call.
        /// </summary>
        public virtual void ExecuteState(float delta)
        {
            m_nTime += delta;
            if (m_nTime >= m_nTimeMax)
            {
                m_nTimeCount = m_nTime;
                m_nTime = 0f;
                if (m_nTick == 1)
                {
                    m_fHeight += m_nTimeCount * 2.5f * 1.6f;
                    if (m_fHeight >= 2.5f)
                    {
                        m_nTick = 2;
                    }
                }
                else if (m_nTick == 2)
                {
                    m_fHeight -= m_nTimeCount * 2.5f * 1.9f;
                    if (m_fHeight <= 0)
                    {
                        m_pOwner.m_StateMachine.ChangeState(m_pOwner.m_StateWalk);
                        m_nTick = -1;
                        return;
                    }
                }

                // Above half height the turn node spins from 15 degrees, with a roll speed growing
                // by 2 each step (applied angles 15, 15, 17, 21, 27...). Each angle is applied
                // before it is advanced, and the node is set back to 0 once the roll reaches 360.
                if (m_fHeight >= 1.25f && m_fRoll < 360)
                {
                    m_pOwner.m_TurnObj.transform.localEulerAngles = new Vector3(0, 0, m_fRoll);
                    m_fRoll += m_fRollSpeed;
                    if (m_fRoll >= 360)
                    {
                        m_pOwner.m_TurnObj.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }

                    m_fRollSpeed += 2;
                }
                m_pOwner.Forward(m_nTimeCount, m_fHeight, false, true);
            }
        }

        public override void Exit()
        {
        }

        public override void Enter()
        {
            EnterState();
        }

        public override void Execute(float delta)
        {
            ExecuteState(delta);
        }

    }

    public class JumpRight : State<AiMoto>
    {
        private float m_fHeight;
        private float m_fRoll;
        private float m_fFieldOfView;
        private float m_fRollSpeed;

        public JumpRight(AiMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public virtual void EnterState()
        {
            m_pOwner.m_CurStatus = STATUS.JUMP_RIGHT;
            Debug.Log("进入: " + m_pOwner.GetDescription());
            m_nTick = 1;
            m_nTime = 0f;
            m_nTimeMax = 0.006f;
            // Mirrors JumpLeft: the roll starts at -15 and decreases toward -360.
            m_fRoll = -15;
            m_fHeight = 0f;
            m_fRollSpeed = 0;
            m_fFieldOfView = m_pOwner.m_SceneWin.m_Client.m_Camera.fieldOfView;
            m_pOwner.m_ModelObj.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        public virtual void ExecuteState(float delta)
        {
            m_nTime += delta;
            if (m_nTime >= m_nTimeMax)
            {
                m_nTimeCount = m_nTime;
                m_nTime = 0f;
                if (m_nTick == 1)
                {
                    m_fHeight += m_nTimeCount * 2.5f * 1.6f;
                    if (m_fHeight >= 2.5f)
                    {
                        m_nTick = 2;
                    }
                }
                else if (m_nTick == 2)
                {
                    m_fHeight -= m_nTimeCount * 2.5f * 1.9f;
                    if (m_fHeight <= 0)
                    {
                        m_pOwner.m_StateMachine.ChangeState(m_pOwner.m_StateWalk);
                        m_nTick = -1;
                        return;
                    }
                }

                // Same schedule as JumpLeft with the roll sign flipped.
                if ((m_fHeight >= 1.25f) && (m_fRoll > -360))
                {
                    m_pOwner.m_TurnObj.transform.localEulerAngles = new Vector3(0, 0, m_fRoll);
                    m_fRoll -= m_fRollSpeed;
                    if (m_fRoll <= -360)
                    {
                        m_pOwner.m_TurnObj.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }

                    m_fRollSpeed += 2;
                }
                m_pOwner.Forward(m_nTimeCount, m_fHeight, false, true);
            }
        }

        public override void Exit()
        {
        }

        public override void Enter()
        {
            EnterState();
        }

        public override void Execute(float delta)
        {
            ExecuteState(delta);
        }

    }

}
