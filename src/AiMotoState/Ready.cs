/*
 * Plays a waiting shake on the rival's board. Enter stores the board's position. Then, every 0.15
 * seconds of gathered ticks, the board is pushed forward for four steps and snapped back to the
 * stored position on the fifth.
 */
using UnityEngine;

namespace AiMotoState
{
    public class Ready : State<AiMoto>
    {
        private float m_fOffsetX;
        private Vector3 m_vPos = new Vector3();
    
        public Ready(AiMoto owner)
        {
            m_pOwner = owner;
        }
        
        public virtual void __Init()
        {
            m_pOwner.m_CurStatus = STATUS.READY;
            m_nTick       = 1;
            m_nTime       = 0;
            m_nTimeMax    = 0.15f;
            m_nFrame      = 0;
            m_fOffsetX    = 0.01f;
            // This is the position held when the state is entered. Each cycle returns the board
            // here, so the shake cannot drift over cycles.
            m_vPos.Set(m_pOwner.m_SkatingboardObj.transform.position.x, m_pOwner.m_SkatingboardObj.transform.position.y, m_pOwner.m_SkatingboardObj.transform.position.z);
        }

        public virtual void __stepTick(float dt)
        {
            if(m_nTick == 1)
            {
                m_nTime += dt;
                // Any time left over past 0.15 seconds is dropped when the timer resets, so one
                // cycle of five steps takes at least 0.75 seconds.
                if(m_nTime > m_nTimeMax)
                {
                    m_nTime = 0;
                    if(m_nFrame < 4)
                    {
                        // The offset grows before it is used, so the four pushes are 0.011, 0.012,
                        // 0.013 and 0.014 along the board's forward axis, 0.05 in all.
                        m_fOffsetX += 0.001f;                             
                        m_pOwner.m_SkatingboardObj.transform.position += m_pOwner.m_SkatingboardObj.transform.forward * m_fOffsetX;
                        m_nFrame++;
                    }
                    else
                    {
                        m_pOwner.m_SkatingboardObj.transform.position = m_vPos;
                        m_nFrame = 0;
                        m_fOffsetX = 0.01f;
                    }
                }
            }
        }

        public override void Exit()
        {
           
        }
        public override void Enter()
        {
           __Init();
        }
        public override void Execute(float dt)
        {
            __stepTick(dt);
        }
    }
}
