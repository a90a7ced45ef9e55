/*
 * States for AiMoto's second machine, which tracks attacks separately from movement. Each Enter
 * calls a virtual EnterState that records the matching status in the owner's m_nSecondState. Idle
 * also logs its entry and runs a timer; no other Execute or Exit here does anything. m_pOwner and
 * the tick fields come from State<AiMoto>.
 */
using UnityEngine;

namespace AiMotoSecondState
{
    public class None : State<AiMoto>
    {
        public None(AiMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        /// <summary>
        /// Enter goes through this virtual method, so a subclass can change what entering does.
        /// </summary>
        public virtual void EnterState()
        {
            m_pOwner.m_nSecondState = STATUS.NONE;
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

    public class Idle : State<AiMoto>
    {
        public Idle(AiMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public virtual void EnterState()
        {
            m_pOwner.m_nSecondState = STATUS.IDLE;
            Debug.Log("进入: " + m_pOwner.GetDescription());
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.01f;
        }

        /// <summary>
        /// The timer wraps back to zero every 0.01 s while m_nTick is 1 and triggers nothing else.
        /// </summary>
        public virtual void ExecuteState(float delta)
        {
            if (m_nTick == 1)
            {
                m_nTime += delta;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0;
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

    public class AttackLeft : State<AiMoto>
    {
        public AttackLeft(AiMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public virtual void EnterState()
        {
            m_pOwner.m_nSecondState = STATUS.ATTACK_LEFT;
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

    public class AttackRight : State<AiMoto>
    {
        public AttackRight(AiMoto pOwner)
        {
            m_pOwner = pOwner;
        }

        public virtual void EnterState()
        {
            m_pOwner.m_nSecondState = STATUS.ATTACK_RIGHT;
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
}
