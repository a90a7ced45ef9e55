/*
 * Holds the car's six states, each bound to one Car and switched through its StateMachine. Every
 * Enter writes the matching STATUS to the car. Create waits a short delay and hands over to Walk,
 * Walk moves the car each tick, and Death hides and then releases the prefab. None and Idle only
 * set the status, and Stop also logs its entry.
 */
using UnityEngine;

namespace CarState
{
    /// <summary>
    /// 驾车状态
    /// </summary>
    public class None : State<Car>
    {
        public None(Car owner)
        {
            m_pOwner = owner;
        }

        public virtual void __nit()
        {
            m_pOwner.m_nStatus = STATUS.NONE;
        }

        public override void Execute(float dt)
        {
            
        }

        public override void Exit()
        {
        }

        public override void Enter()
        {
            __nit();
        }
    }

    /// <summary>
    /// 创建车子
    /// </summary>
    public class Create : State<Car>
    {
        public Create(Car car)
        {
            m_pOwner = car;
        }
        /// <summary>
        /// Requires Car.Create to have set the prefab, the path and m_nTowardIndex. The starting
        /// rotation target faces the first waypoint to be driven to.
        /// </summary>
        public virtual void __Init()
        {
            m_pOwner.m_nStatus = STATUS.CREATE;
            m_nTick = 1;
            m_nTime    = 0f;
            m_nTimeMax = 0.01f;
            //计算起始朝向点
            Vector3 _vCurPos = m_pOwner.m_nPrefab.transform.position;
            Vector3 _vTagPos = m_pOwner.m_vListPathWayPoint[m_pOwner.m_nTowardIndex];
            //旋转朝向点
            m_pOwner.m_QRotTarget = Quaternion.LookRotation(_vTagPos - _vCurPos);
        }
        public virtual void __stepTick(float dt)
        {
            // Needs at least two Execute calls: one in which 0.01 seconds have gathered, and the
            // next, which switches to Walk. Setting m_nTick to -1 then stops any further switch.
            if (m_nTick == 1)
            {
                m_nTime += dt;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0f;
                    m_nTick = 2;
                }
            }
            else if (m_nTick == 2)
            {
                m_pOwner.ChangeToWalk();
                m_nTick = -1;
            }
        }
        public override void Exit()
        {
        }
        /// <summary>
        /// MoveEnd goes through here to Idle. That leaves the car where it is, since Idle's Execute
        /// does nothing.
        /// </summary>
        public void Exit_Car()
        {
            m_pOwner.ChangeToIdle();
        }
        public override void Enter()
        {
            __Init();
        }
        public override void Execute(float dt)
        {
            __stepTick(dt);
        }
        public void MoveEnd()
        {
            Exit_Car();
        }
    }

    /// <summary>
    /// 待机
    /// </summary>
    public class Idle : State<Car>
    {
        public Idle(Car car)
        {
            m_pOwner = car;
        }

        public virtual void __init()
        {
            m_pOwner.m_nStatus = STATUS.IDLE;
        }

        public override void Execute(float dt)
        {
        }

        public override void Exit()
        {
        }

        public override void Enter()
        {
            __init();
        }
    }

    /// <summary>
    /// 移动
    /// </summary>
    public class Walk : State<Car>
    {
        public Walk(Car ai)
        {
            m_pOwner = ai;
        }

        public virtual void __init()
        {
            m_pOwner.m_nStatus = STATUS.WALK;
            m_nTick      = 1;
            m_nTime      = 0;
            m_nTimeMax   = 0.006f;
        }

        public virtual void __stepTick(float dt)
        {
            
            if(m_nTick == 1)
            {
                m_nTime += dt;
                // Frame time is gathered until it reaches 0.006 seconds and then spent on one
                // Forward call with rotation blending on. The whole gathered amount is used, and
                // the timer restarts from 0.
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTimeCount = m_nTime;
                    m_nTime = 0;
                    m_pOwner.Forward(m_nTimeCount, 0f, true);
                }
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

    /// <summary>
    /// 停止
    /// </summary>
    public class Stop : State<Car>
    {
        public Stop(Car car)
        {
            m_pOwner = car;
        }
        public virtual void __init()
        {
            m_pOwner.m_nStatus = STATUS.STOP;
            // Logged at error level, so each stop shows up in the log with the car's name and
            // state.
            Debug.LogError("进入: " + m_pOwner.__toString());
            m_nTick = 1;
            m_nTime = 0f;
            m_nTimeMax = 0.03f;
        }
        /// <summary>
        /// Stop's tick has no actions, so the car stays where it stopped.
        /// </summary>
        public virtual void __stepTick(float dt)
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
            __init();
        }
        public override void Execute(float dt)
        {
            __stepTick(dt);
        }
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public class Death : State<Car>
    {
        public Death(Car car)
        {
            m_pOwner = car;
        }
        public virtual void __init()
        {
            m_pOwner.m_nStatus = STATUS.DEATH;
            m_nTick = 1;
            m_nTime = 0f;
            m_nTimeMax = 0.03f;
            // Hiding first removes the car from view at once; destruction follows after the delay.
            if (m_pOwner.m_nPrefab != null)
            {
                m_pOwner.m_nPrefab.SetActive(false);
            }
        }
        public virtual void __stepTick(float dt)
        {
            if (m_nTick == 1)
            {
                m_nTime += dt;
                if (m_nTime > m_nTimeMax)
                {
                    m_nTime = 0f;
                    // Release destroys and clears the prefab. Setting m_nTick to -1 makes this
                    // happen only once.
                    m_pOwner.Release();
                    m_nTick = -1;
                }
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
