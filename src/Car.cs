/*
 * Manages one traffic car on the road. The constructor builds its state objects once. Create loads
 * the item template and prefab, places the car on one of three waypoint paths and starts the
 * Create state. Update eases the current speed toward the target before stepping the state
 * machine. The states call Forward to move the prefab from waypoint to waypoint and Release to
 * destroy it. Each state's Enter writes m_nStatus, which the ChangeTo guards read.
 */
using System;
using UnityEngine;

//表现以及管理驾车对象
public class Car 
{
    public int m_nID;

    private Client m_nClient;
    public SceneWin m_nSceneWin;
    public Scene m_Scene;
    public CarState.STATUS  m_nStatus;
    public string m_nName;
    public StateMachine<Car>  m_nCarStateMachine;

    public CarState.None m_nCarNone;
    public CarState.Create m_nCarCreate;
    public CarState.Idle m_nCarIdle;
    public CarState.Walk m_nCarWalk;
    public CarState.Stop m_nCarStop;
    public CarState.Death m_nCarDeath;

    public GameObject m_nPrefab;
    
    /// <summary>
    /// 车子的速度
    /// </summary>
    public float m_fSpeed = 10;

    /// <summary>
    /// Current speed used by Forward. Update moves it toward m_fSpeed at 1 unit per second, so a
    /// change of target speed takes effect gradually.
    /// </summary>
    public float m_fSpeedFactorh;

    /// <summary>
    /// 加速因子
    /// </summary>
    public float m_fSpeed_Factor = 1f;

    /// <summary>
    /// 车子的路径点
    /// </summary>
    public Vector3[] m_vListPathWayPoint;

    public int m_nTowardIndex;                 //点的角标
    public Quaternion m_QRotTarget;            //旋转值
    /// <summary>
    /// 移动的朝向（1：正向  -1：反向）
    /// </summary>
    public int m_nMoveDir;

    public ItemTemplate m_nItemTemplate;

    public float m_fCarY;

    /// <summary>
    /// 载体
    /// </summary>
    public RaycastHit M_Hint;

    /// <summary>
    /// The lane number doubles as the car's ID and indexes the road template's car arrays.
    /// </summary>
    public Car(int lane, Scene scene)
    {
        this.m_nID = lane;
        this.m_Scene = scene;
        this.m_nClient = Client.GetInstance();
        this.m_nSceneWin = this.m_nClient.m_SceneWin;

        m_nStatus = CarState.STATUS.NONE;
        m_nCarStateMachine = new StateMachine<Car>(this);
        m_nCarNone = new CarState.None(this);
        m_nCarCreate = new CarState.Create(this);
        m_nCarIdle = new CarState.Idle(this);
        m_nCarWalk = new CarState.Walk(this);
        m_nCarStop = new CarState.Stop(this);
        m_nCarDeath = new CarState.Death(this);
    }

    public virtual string __toString()
    {
        return string.Format(" 卡车 name = {0}, state = {1}", m_nName, m_nStatus);
    }

    public void Update(float dt)
    {
        //匀速
        if (m_fSpeedFactorh < m_fSpeed)
        {
            // Example: at 10 with a target of 12, the speed takes 2 seconds to catch up. The clamp
            // stops it overshooting.
            m_fSpeedFactorh += 1f * dt;
            if (m_fSpeedFactorh > m_fSpeed)
            {
                m_fSpeedFactorh = m_fSpeed;
            }
        }
        else if (m_fSpeedFactorh > m_fSpeed)
        {
            m_fSpeedFactorh -= 1f * dt;
            if (m_fSpeedFactorh < m_fSpeed)
            {
                m_fSpeedFactorh = m_fSpeed;
            }
        }
        m_nCarStateMachine.Update(dt);
    }
    ///
    /// 创建车子
    ///
    public bool Create()
    {
        RoadTemplate tmp = m_Scene.m_Road;
        int id = tmp.m_nCarIDs[m_nID];
        //获取车子的系统内的对象
        m_nItemTemplate = m_nClient.m_ItemManager.GetTemplateAt(id);

        // m_nID % 3 + 3 picks one of paths 3, 4 or 5; lane 7 uses path 4.
        m_vListPathWayPoint = m_nSceneWin.m_Scene.m_ObstaclePaths[m_nID % 3 + 3];
        m_nMoveDir = tmp.m_nMoveDir;
        
        if (m_nMoveDir == 1)
        {
            m_nTowardIndex = 1;
        }
        else if (m_nMoveDir == -1)
        {
            // Moving backwards starts toward the last waypoint. Both defaults are replaced below
            // when the birth entry is valid.
            m_nTowardIndex = m_vListPathWayPoint.Length - 1;
        }

        GameObject kPrefab = (GameObject)Resources.Load("Perfabs/" + m_nItemTemplate.Model);
        m_nPrefab = (GameObject)GameObject.Instantiate(kPrefab); 
        m_nPrefab.name = (m_nID + 10000).ToString();
        m_nPrefab.transform.parent = m_nClient.m_MapObj.transform;
        // Set before m_fSpeed is read from the template, so the car starts at the old m_fSpeed (10
        // at first) and Update then eases it toward the template speed.
        m_fSpeedFactorh = m_fSpeed;
        
        //创建位置
        float[] birthPos = tmp.m_fCarStart[m_nID];
        try
        {
            int nBirthIndex = (int)birthPos[0];
            m_nPrefab.transform.position = m_vListPathWayPoint[nBirthIndex];
            m_nTowardIndex = nBirthIndex;
            m_nPrefab.transform.localEulerAngles = new Vector3(0f, birthPos[1], 0f);
        }
        catch (System.IndexOutOfRangeException)
        {
            // On a bad birth index, the prefab keeps its instantiated position and the
            // direction-based target index.
            Debug.LogError("错误的卡车出生位置: index = " + m_nID);
        }
        
        //创建速度
        try
        {
            m_fSpeed = tmp.m_fCarSpeed[m_nID];
        }
        catch (System.IndexOutOfRangeException)
        {
            Debug.LogError("错误卡车速度： index = " + m_nID);
            // Fallback target speed, drawn between 9 and 13.
            m_fSpeed = UnityEngine.Random.Range(9f, 13f);
        }

        // Only templates flagged with IsEffect 1 are added to the scene's m_ItemListD list.
        if (m_nItemTemplate.IsEffect == 1)
        {
            m_Scene.m_ItemListD.Add(this);
        }

        // Started last, because Create's Enter reads the prefab position and the waypoint at
        // m_nTowardIndex.
        ChangeToCreate();
        return true;
    }

    ///
    /// 销毁车子
    ///
    public void Release()
    {
        GameObject.Destroy(m_nPrefab);
        m_nPrefab = null;
    }

    private Vector3 pos = new Vector3();
    /// <summary>
    /// 计算高度值
    /// </summary>
    public void Ground()
    {
        pos.Set(m_nPrefab.transform.position.x, m_nPrefab.transform.position.y + 16f, m_nPrefab.transform.position.z);
        // Casts from 16 units above the car straight down for 100 units, against layer 8 only.
        // Ground more than 84 units below the car is therefore missed.
        if (Physics.Raycast(pos, Vector3.down, out M_Hint, 100.0f, 1 << 8))
        {
            // 0.73 is subtracted from the hit height to get the stored car height.
            m_fCarY = M_Hint.point.y - 0.73f;
        }
        else
        {
            m_fCarY = -10.0f;
            Debug.LogError("无地面");
        }
    }

    ///
    /// 移动到下一个路径节点
    ///
    public void Forward(float dt, float y, bool state)
    {
        // Two passes: a pass that reaches the target waypoint only advances the index, and the
        // second pass moves toward the new one. If both passes reach waypoints, the car does not
        // move on this call.
        for(int i = 0; i < 2; ++i)
        {
            Vector3 _vCurPos = m_nPrefab.transform.position;
            Vector3 _vTagPos = m_vListPathWayPoint[m_nTowardIndex];
            Vector3 _vMoveDir = _vTagPos - _vCurPos;
            float _fMoveLen = _vMoveDir.magnitude;
            // Example: speed 10, factor 1 and a 0.006 second tick give a step of 0.06 units.
            float _fStep = dt * m_fSpeedFactorh * m_fSpeed_Factor;
            
            if (_fMoveLen < _fStep || _fMoveLen == 0)
            {
                if (m_nMoveDir == 1)
                {
                    // Forward travel wraps from the last waypoint back to 0, so the path is driven
                    // as a loop. The backward branch wraps to the end the same way.
                    m_nTowardIndex++;
                    if (m_nTowardIndex >= m_vListPathWayPoint.Length)
                    {
                        m_nTowardIndex = 0;
                    }
                }
                else if (m_nMoveDir == -1)
                {
                    m_nTowardIndex--;
                    if (m_nTowardIndex <= -1)
                    {
                        m_nTowardIndex = m_vListPathWayPoint.Length - 1;                    
                    }
                }
                
                // The target rotation faces the leg just finished. It is applied gradually by the
                // Lerp in later moves.
                m_QRotTarget = Quaternion.LookRotation(_vMoveDir);
            }
            else
            {
                if (state)
                {
                    // With a 0.006 second tick, the blend factor is about 0.22 per move.
                    m_nPrefab.transform.rotation = Quaternion.Lerp(m_nPrefab.transform.rotation, m_QRotTarget, dt * 36.6f);
                }
                // Moves exactly one step along the unit direction. This branch runs only when the
                // step is shorter than the distance, so the car does not pass the waypoint.
                m_nPrefab.transform.position  =  _vCurPos + _vMoveDir / _fMoveLen * _fStep; 
                return;
            }
        }
    }

    public bool ChangeToNone()
    {
        m_nCarStateMachine.ChangeState(m_nCarNone);
        return true;
    }

    public bool ChangeToCreate()
    {
        m_nCarStateMachine.ChangeState(m_nCarCreate);
        return true;
    }

    public void ChangeToIdle()
    {
        m_nCarStateMachine.ChangeState(m_nCarIdle);
    }

    public void ChangeToStop()
    {
        // Entering Stop twice only logs an error, while a repeated Death is ignored silently.
        if (m_nStatus != CarState.STATUS.STOP)
        {
            m_nCarStateMachine.ChangeState(m_nCarStop);
        }
        else
        {
            Debug.LogError("Car已经是停止状态");
        }
    }
    
    public void ChangeToWalk()
    {
        m_nCarStateMachine.ChangeState(m_nCarWalk);
    }

    public void ChangeToDeath()
    {
        if (m_nStatus != CarState.STATUS.DEATH)
        {
            m_nCarStateMachine.ChangeState(m_nCarDeath);
        }
    }

    public override string ToString()
    {
        return __toString();
    }
}
