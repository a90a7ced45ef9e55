/*
 * Runs one AI-controlled race bike. Load builds its model from a prefab and the road's per-bike
 * data, chooses a waypoint path and enters the Create state. Each frame, Update eases
 * m_fMoveTargetSpeed toward m_fCruiseSpeed and ticks two state machines: a main one for movement
 * and a second one for attacks. The walking, jumping and crash states call Forward, which steps
 * along m_pointList, drops the model onto the ground by raycast and feeds UpdateRank. Speed boosts
 * are rationed through the scene's shared m_AiBoostCount, which SetSpeedFlag takes and Update or
 * the Hit state gives back. Every raycast writes the shared m_hitInfo, so call order matters.
 */
using AiMotoState;
using System;
using UnityEngine;

/// <summary>
/// ai摩托
/// </summary>
public class AiMoto
{
    /// <summary>
    /// Index into the road's per-bike arrays. It also names the spawned object, picks path mId % 3
    /// in Load and scales the side threshold in CheckPlayerSide.
    /// </summary>
    public int mId;
    /// <summary>
    /// Client singleton taken in the constructor; Load uses it for the template manager and the map
    /// parent object.
    /// </summary>
    private Client m_Client;
    public SceneWin m_SceneWin;
    /// <summary>
    /// Scene passed to the constructor. It supplies the road data, the player's template and the
    /// shared boost counter, while paths, items and cars come through m_SceneWin.m_Scene.
    /// </summary>
    public Scene m_Scene;

    /// <summary>
    /// ai当前状态
    /// </summary>
    public STATUS m_CurStatus;

    /// <summary>
    /// 名字
    /// </summary>
    public string m_strName;

    //---------------第一状态机 ---

    /// <summary>
    /// 状态机
    /// </summary>
    public StateMachine<AiMoto> m_StateMachine;

    /// <summary>
    /// 状态 - 没有状态
    /// </summary>
    public None m_StateNone;

    /// <summary>
    /// 状态 - 创建
    /// </summary>
    public Create m_StateCreate;

    /// <summary>
    /// 状态 - 闲置
    /// </summary>
    public Idle m_StateIdle;

    /// <summary>
    /// 状态 - 重置复位
    /// </summary>
    public Reset m_StateReset;

    /// <summary>
    /// 状态 - 行走
    /// </summary>
    public Walk m_StateWalk;

    /// <summary>
    /// 状态 - 攻击行为
    /// </summary>
    public Hit m_StateHit;

    /// <summary>
    /// 状态 - 跳跃左边
    /// </summary>
    public JumpLeft m_StateJumpLeft;

    /// <summary>
    /// 状态 - 跳跃右边
    /// </summary>
    public JumpRight m_StateJumpRight;

    /// <summary>
    /// 停止
    /// </summary>
    public Stop m_StateStop;


    /// <summary>
    /// Entered through SetStateJump and SetStateReady; Update skips speed easing while m_CurStatus
    /// is READY.
    /// </summary>
    public Jump m_StateJump;

    public Ready m_StateReady;

    //------------------ 第二状态机 ---------
    //摩托车当前状态
    public AiMotoSecondState.STATUS m_nSecondState;

    /// <summary>
    /// 状态机
    /// </summary>
    public StateMachine<AiMoto> m_SecondStateMachine;

    /// <summary>
    /// 状态 - 没有状态
    /// </summary>
    public AiMotoSecondState.None m_SecondStateNone;

    /// <summary>
    /// 状态 - 闲置
    /// </summary>
    public AiMotoSecondState.Idle m_SecondStateIdle;

    /// <summary>
    /// Attack states of the second machine, entered through SetSecondStateAttackLeft and
    /// SetSecondStateAttackRight.
    /// </summary>
    public AiMotoSecondState.AttackLeft m_SecondStateAttackLeft;

    public AiMotoSecondState.AttackRight m_SecondStateAttackRight;

    //-------------------- 外观模型 ---------------
    public GameObject m_GameObj;

    /// <summary>
    /// The "moto" child of m_SkatingboardObj. Forward sets its height from the ground ray plus a
    /// jump offset while the parent keeps the path position, and Hit lays it on its side.
    /// </summary>
    public GameObject m_ModelObj;

    /// <summary>
    /// 滑行车的一切逻辑都是这个物体
    /// </summary>
    public GameObject m_SkatingboardObj;

    /// <summary>
    /// 转向节点
    /// </summary>
    public GameObject m_TurnObj;

    /// <summary>
    /// 摩托车后轮
    /// </summary>
    public GameObject m_WheelBackObj;

    /// <summary>
    /// 动画组件
    /// </summary>
    public Animation m_Animation;

    /// <summary>
    /// Looked up in Load by this bike's moto id. Its m_nSpeed sets the acceleration in Update and
    /// its m_szLogo names the prefab.
    /// </summary>
    public MotoTemplate m_MotoTemplate;

    /// <summary>
    /// 当前速度
    /// </summary>
    public float m_fMoveTargetSpeed;

    /// <summary>
    /// Waypoints, possibly shared with other bikes on the same path. Forward walks them in the
    /// m_nPointType direction and wraps at the ends, so the path is a loop.
    /// </summary>
    public Vector3[] m_pointList;

    /// <summary>
    /// Waypoint currently steered toward. Load starts it at 1 when going forward or at the last
    /// index when going backward.
    /// </summary>
    public int m_nPointIndex;

    /// <summary>
    /// Facing set in Create and on each waypoint arrival. Forward turns toward it only when called
    /// with turn true, which the jumps do not pass.
    /// </summary>
    public Quaternion m_targetRotation;

    /// <summary>
    /// ai摩托的跑完的总长度
    /// </summary>
    public float m_fLength;

    /// <summary>
    /// Track piece hit by the last ground ray. While this is null, the next UpdateRank restarts
    /// every distance counter from zero.
    /// </summary>
    public Transform m_LastTrackTransform;

    /// <summary>
    /// Copy of the road's m_nMoveDir: 1 walks the waypoints upward and -1 downward. Any other value
    /// never advances m_nPointIndex.
    /// </summary>
    public int m_nPointType;
    /// <summary>
    /// Rest pose of the turn node and rider, captured at the end of Load and restored by the Reset
    /// state after a crash.
    /// </summary>
    public Vector3 m_ResetTurnObjRotation;
    public Vector3 m_ResetPlayerObjRotation;
    public Vector3 m_ResetPlayerObjPosition;

    /// <summary>
    /// 速度标志
    /// </summary>
    public int m_nSpeedFlag;

    public int m_nRank; // place in the race, set by Scene.GetPlayerRank

    /// <summary>
    /// Number of track-piece changes UpdateRank has seen since its counters last restarted.
    /// </summary>
    public int m_nPassedSegments;

    /// <summary>
    /// 已跑完的赛道段总长度
    /// </summary>
    private float m_fPassedLength;

    /// <summary>
    /// Shared result of every raycast in this class. UpdateRank reads the hit that Forward's ground
    /// ray has just left here.
    /// </summary>
    public RaycastHit m_hitInfo;

    /// <summary>
    /// 当前赛道段已跑的长度
    /// </summary>
    private float m_fSegmentLength;

    /// <summary>
    /// 目标速度
    /// </summary>
    public float m_fCruiseSpeed = 6f;

    /// <summary>
    /// 到达地面的高度
    /// </summary>
    public float arr_offsetY;

    /// <summary>
    /// Added to the model's position once, in Load; with y 0.02 the model starts at height 0.62.
    /// </summary>
    public Vector3 arr_offset = new Vector3(0, 0.02f, 0);

    /// <summary>
    /// 每秒速度因子
    /// </summary>
    public float m_fSpeedFactor = 1.0f;

    /// <summary>
    /// 重置位置
    /// </summary>
    public Vector3 m_ResetPosition = new Vector3();

    /// <summary>
    /// Scratch ray origin reused by all raycasts. CheckPlayerSide does not set it, so it casts from
    /// whatever origin the previous raycast method left.
    /// </summary>
    private Vector3 m_vtFrcPosition = new Vector3();
    /// <summary>
    /// Creates every state object for both machines up front but enters none. Load must run before
    /// Update, because Update reads m_MotoTemplate and m_WheelBackObj, which only Load sets.
    /// </summary>
    public AiMoto(int nID, Scene sence)
    {
        mId = nID;
        m_Scene = sence;
        m_Client = Client.Singleton();
        m_SceneWin = m_Client.m_SceneWin;
        m_CurStatus = STATUS.NONE;
        //---- 第一状态机
        m_StateMachine = new StateMachine<AiMoto>(this);
        m_StateNone = new None(this);
        m_StateCreate = new Create(this);
        m_StateIdle = new Idle(this);
        m_StateReset = new Reset(this);
        m_StateWalk = new Walk(this);
        m_StateHit = new Hit(this);
        m_StateStop = new Stop(this);
        m_StateJumpLeft = new JumpLeft(this);
        m_StateJumpRight = new JumpRight(this);
        m_StateJump = new Jump(this);
        m_StateReady = new Ready(this);

        //---- 第二状态机
        m_nSecondState = AiMotoSecondState.STATUS.NONE;
        m_SecondStateMachine = new StateMachine<AiMoto>(this);
        m_SecondStateNone = new AiMotoSecondState.None(this);
        m_SecondStateIdle = new AiMotoSecondState.Idle(this);
        m_SecondStateAttackLeft = new AiMotoSecondState.AttackLeft(this);
        m_SecondStateAttackRight = new AiMotoSecondState.AttackRight(this);

        m_fLength = 0;
        m_ResetTurnObjRotation = Vector3.zero;
        m_ResetPlayerObjRotation = Vector3.zero;
        m_ResetPlayerObjPosition = Vector3.zero;
    }

    /// <summary>
    /// Used in state-entry log lines and by ToString.
    /// </summary>
    public virtual string GetDescription()
    {
        return string.Format(" Ai摩托 name = {0}, state = {1}, attack state = {2}", m_strName, m_CurStatus, m_nSecondState);
    }

    public void Update(float delta)
    {
        // Speed easing and wheel spin are frozen while creating, ready, respawning or crashed; the
        // state machines below still tick.
        if (m_CurStatus != AiMotoState.STATUS.CREATE && m_CurStatus != AiMotoState.STATUS.READY && m_CurStatus != AiMotoState.STATUS.RESET && m_CurStatus != AiMotoState.STATUS.HIT)
        {
            if (m_fMoveTargetSpeed < m_fCruiseSpeed)
            {
                // Eases toward cruise at twice the template's m_nSpeed per second; with m_nSpeed 5 and a 60
                // fps delta, each frame adds about 0.17.
                m_fMoveTargetSpeed += m_MotoTemplate.m_nSpeed * 2f * delta;

                // Overshoot is clamped to cruise; reaching cruise ends a boost, so the scene's
                // boost counter m_AiBoostCount is given back here.
                if (m_fMoveTargetSpeed > m_fCruiseSpeed)
                {
                    m_fMoveTargetSpeed = m_fCruiseSpeed;
                    if (m_nSpeedFlag == 1)
                    {
                        // Releases the boost slot taken in SetSpeedFlag; without it m_AiBoostCount would only
                        // grow and boosts would stop being granted.
                        m_Scene.m_AiBoostCount--;
                    }

                    m_nSpeedFlag = 0;
                }
            }
            else if (m_fMoveTargetSpeed > m_fCruiseSpeed)
            {
                // A boost usually starts above cruise, so easing down to cruise ends it too and
                // gives its m_AiBoostCount slot back.
                m_fMoveTargetSpeed -= m_MotoTemplate.m_nSpeed * 2f * delta;
                if (m_fMoveTargetSpeed < m_fCruiseSpeed)
                {
                    m_fMoveTargetSpeed = m_fCruiseSpeed;
                    if (m_nSpeedFlag == 1)
                    {
                        m_Scene.m_AiBoostCount--;
                    }
                    m_nSpeedFlag = 0;
                }
            }
            else
            {
                // At exactly cruise the flag is cleared, including a -1 slow-down flag, so
                // SetSpeedFlag accepts a new request.
                m_nSpeedFlag = 0;
            }

            // Turns the rear wheel 30 degrees about its own axis on every call, regardless of
            // delta or speed.
            m_WheelBackObj.transform.RotateAround(m_WheelBackObj.transform.position, m_WheelBackObj.transform.right, 30);
        }

        // The main machine ticks first, after this frame's speed has been eased.
        m_StateMachine.Update(delta);
        m_SecondStateMachine.Update(delta);
    }


    /// <summary>
    /// Requests are taken only while m_nSpeedFlag is 0, so a boost or slow-down must finish in
    /// Update before another is accepted. A value of 1 boosts, -1 slows and 2 restores the road's
    /// cruise speed without setting the flag; other values do nothing.
    /// </summary>
    public void SetSpeedFlag(int nSpeedFlag)
    {
        if (m_nSpeedFlag == 0)
        {
            // Flag 1 is a boost capped by the scene counter m_AiBoostCount: at most three bikes boost at once
            // (m_AiBoostCount 0, 1, 2 admit one more).
            if (nSpeedFlag == 1 && m_Scene.m_AiBoostCount <= 2)
            {
                m_Scene.m_AiBoostCount++;
                m_nSpeedFlag = 1;
                // Cruise becomes 34 to 38 plus 6% of the player's m_nRange, capped at 39; with m_nRange 50
                // the range is 37 to 41, clamped to 39.
                m_fCruiseSpeed = UnityEngine.Random.Range(34f, 38f) + m_Scene.m_Player.m_MotoTemplate.m_nRange * 0.06f;

                if (m_fCruiseSpeed > 39)
                {
                    m_fCruiseSpeed = 39;
                }

                // The boost starts above its cruise so that Update eases it back down. With
                // m_nRange 50 the start is 39 to 42, clamped to 40.
                m_fMoveTargetSpeed = UnityEngine.Random.Range(36f, 39f) + m_Scene.m_Player.m_MotoTemplate.m_nRange * 0.06f;
                if (m_fMoveTargetSpeed > 40)
                {
                    m_fMoveTargetSpeed = 40;
                }
            }
            else if (nSpeedFlag == -1)
            {
                m_nSpeedFlag = -1;
                // Slow-down cuts cruise to 60% with a floor of 23: 30 becomes 23 (from 18) and 45
                // becomes 27. The lowered cruise stays after Update clears the flag; only a later
                // flag 2 or boost sets it again.
                m_fCruiseSpeed = m_fCruiseSpeed * 0.6f;
                if (m_fCruiseSpeed < 23)
                {
                    m_fCruiseSpeed = 23;
                }
            }
            else if (nSpeedFlag == 2)
            {
                // Same per-bike speed that Load starts from.
                m_fCruiseSpeed = m_Scene.m_Road.m_fAiSpeed[mId];
            }
        }
    }

    /// <summary>
    /// 加载
    /// </summary>
    /// <returns></returns>
    public bool Load()
    {
        // Everything per bike is indexed by mId in the road data, so mId must be in range for m_nAiMotoIDs,
        // m_fAiStart and m_fAiSpeed.
        RoadTemplate roadData = m_Scene.m_Road;
        int motoID = roadData.m_nAiMotoIDs[mId];
        m_MotoTemplate = m_Client.m_MotoTemplateManager.GetTemplate(motoID);
        // The prefab path is "Perfabs/" plus the template's logo; an Instantiate failure is logged
        // with that logo.
        GameObject motoPrefab = Resources.Load("Perfabs/" + m_MotoTemplate.m_szLogo) as GameObject;
        try
        {
            m_SkatingboardObj = UnityEngine.Object.Instantiate(motoPrefab) as GameObject;
        }
        catch (ArgumentException e)
        {
            Debug.LogError(m_MotoTemplate.m_szLogo + e.ToString());
        }
        m_SkatingboardObj.name = mId.ToString();
        m_SkatingboardObj.transform.parent = m_Client.m_MapObj.transform;
        // Spawn record layout: x, z, yaw in degrees and a starting length, with y fixed at 0.75. A
        // short record is logged, and any fields set before the missing one stay.
        float[] bornData = roadData.m_fAiStart[mId];
        try
        {
            m_SkatingboardObj.transform.position = new Vector3(bornData[0], 0.75f, bornData[1]);
            m_SkatingboardObj.transform.localEulerAngles = new Vector3(0, bornData[2], 0);
            m_fLength = bornData[3];
        }
        catch (System.IndexOutOfRangeException)
        {
            Debug.LogError("错误的ai摩托出生位置: index = " + mId);
        }
        // Because this is null, the first UpdateRank zeroes m_fLength and replaces the starting
        // length from the spawn record.
        m_LastTrackTransform = null;
        try
        {
            m_fCruiseSpeed = roadData.m_fAiSpeed[mId];
        }
        catch (System.IndexOutOfRangeException)
        {
            Debug.LogError("错误ai摩托速度： index = " + mId);
            // A missing speed falls back to a random cruise between 25 and 35.
            m_fCruiseSpeed = UnityEngine.Random.Range(25f, 35f);
        }
        // The bike starts from standstill; Update ramps it up once it leaves the create and ready
        // states.
        m_fMoveTargetSpeed = 0;

        // The prefab must hold a "moto" child with TurnNode/Motorcycle/WheelBack and
        // TurnNode/Player beneath it, plus a "Shadow" child. A missing node makes Find return null
        // and throws at .gameObject.
        m_ModelObj = m_SkatingboardObj.transform.Find("moto").gameObject;
        m_ModelObj.transform.position = new Vector3(m_SkatingboardObj.transform.position.x + arr_offset.x, 0.6f + arr_offset.y,
            m_SkatingboardObj.transform.position.z + arr_offset.z);
        m_SkatingboardObj.transform.Find("Shadow").localPosition = new Vector3(0, -0.1f, 0);
        // Bikes share three paths by index, so bikes 0, 3 and 6 all follow path 0.
        m_pointList = m_SceneWin.m_Scene.m_ObstaclePaths[mId % 3];
        m_nPointType = roadData.m_nMoveDir;

        // Moving forward starts at index 1 and moving backward at the last point; any other
        // direction leaves the index at 0.
        if (m_nPointType == 1)
        {
            m_nPointIndex = 1;
        }
        else if (m_nPointType == -1)
        {
            m_nPointIndex = m_pointList.Length - 1;
        }
        m_TurnObj = m_ModelObj.transform.Find("TurnNode").gameObject;
        m_WheelBackObj = m_TurnObj.transform.Find("Motorcycle").Find("WheelBack").gameObject;

        // The "Player" node supplies both m_GameObj and the legacy Animation component; the second
        // assignment below wins.
        var animation = m_TurnObj.transform.Find("Player");
        if (animation != null)
        {
            m_Animation = animation.animation;
        }

        m_GameObj = m_TurnObj.transform.Find("Player").gameObject;

        if (m_GameObj != null)
        {
            m_Animation = m_GameObj.transform.animation;
        }
        // The rest pose is taken before any state runs, so Reset can undo the crash and jump
        // rotations.
        m_ResetTurnObjRotation = m_TurnObj.transform.localEulerAngles;
        m_ResetPlayerObjRotation = m_GameObj.transform.localEulerAngles;
        m_ResetPlayerObjPosition = m_GameObj.transform.localPosition;

        // Create aims at m_pointList[m_nPointIndex], so the path and index must be set before this
        // call.
        SetStateCreate();

        return true;
    }

    public void Release()
    {
    }

    /// <summary>
    /// 到地面
    /// </summary>
    public void UpdateGroundHeight()
    {
        // Casts straight down from 16 units above the bike, up to 100 units, on layer 8 (mask
        // 256), the same layer Forward's ground ray uses.
        m_vtFrcPosition.Set(m_SkatingboardObj.transform.position.x, m_SkatingboardObj.transform.position.y + 16f,
            m_SkatingboardObj.transform.position.z);
        if (Physics.Raycast(m_vtFrcPosition, Vector3.down, out m_hitInfo, 100f, 256))
        {
            // Ground at y 0.75 gives 0.02; a miss stores -10 and logs an error.
            arr_offsetY = m_hitInfo.point.y - 0.73f;
        }
        else
        {
            arr_offsetY = -10;
            Debug.LogError("无地面");
        }
    }

    /// <summary>
    /// Casts 3 units forward from just above the bike on layer 14 (mask 16384) and acts on whatever
    /// it hits. It returns null in every case.
    /// </summary>
    public Item CheckItemAhead()
    {
        m_vtFrcPosition.Set(m_SkatingboardObj.transform.position.x, m_SkatingboardObj.transform.position.y + 0.1f,
            m_SkatingboardObj.transform.position.z);
        // 前方设置
        if (Physics.Raycast(m_vtFrcPosition, m_SkatingboardObj.transform.forward, out m_hitInfo, 3f, 16384))
        {
            // The hit object's name must be an integer id, or int.Parse throws. Ids below 10000
            // are items at index id - 100 (105 is m_Items[5]); larger ids are cars at index id -
            // 10000 (10002 is m_Cars[2]).
            var itemId = int.Parse((m_hitInfo.transform.gameObject).name);
            Debug.DrawRay(m_hitInfo.point, m_hitInfo.normal);
            if (itemId < 10000)
            {
                Item item = m_SceneWin.m_Scene.m_Items[itemId - 100];
                item.Collect(mId);
            }
            else
            {
                Car car = m_SceneWin.m_Scene.m_Cars[itemId - 10000];
                //制造车祸
                var r = UnityEngine.Random.Range(0, 1000);
                // Integer Range(0, 1000) yields 0 to 999, so only 0 causes a crash: a 1 in 1000
                // chance per check. Otherwise the bike matches the car's speed.
                if (r < 1)
                {
                    SetStateHit();
                }
                else
                {
                    m_fMoveTargetSpeed = car.m_fSpeed;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 慢速
    /// </summary>
    public void SlowDown()
    {
        // iTween.SetSpeed scales the iTween animations on the bike object: 0.1 runs them at a
        // tenth of normal speed, and ResumeSpeed sets 1.
        iTween.SetSpeed(m_SkatingboardObj, 0.1f);
    }

    /// <summary>
    /// 恢复, 取消ITween
    /// </summary>
    public void ResumeSpeed()
    {
        iTween.SetSpeed(m_SkatingboardObj, 1f);
    }

    /// <summary>
    /// 射线检测obj
    /// </summary>
    public int RaycastObstacle(out float angle)
    {
        // Casts 6 units forward from 0.6 above the bike, checking layer 10 before layer 9. A
        // layer-10 hit returns 2 with angle 90 minus the normal-to-forward angle, so a head-on
        // face at 180 gives -90. A layer-9 hit returns 1 with that angle plus 270 (450 head-on).
        // No hit returns 0 with angle 0.
        m_vtFrcPosition.Set(m_SkatingboardObj.transform.position.x, m_SkatingboardObj.transform.position.y + 0.6f,
            m_SkatingboardObj.transform.position.z);
        Debug.DrawRay(m_vtFrcPosition, m_SkatingboardObj.transform.forward * 3f);

        if (Physics.Raycast(m_vtFrcPosition, m_SkatingboardObj.transform.forward, out m_hitInfo, 6, 1 << 10))
        {
            angle = -(Vector3.Angle(m_hitInfo.normal, m_SkatingboardObj.transform.forward) - 90);
            Debug.DrawRay(m_hitInfo.point, m_hitInfo.normal);
            return 2;
        }
        else if (Physics.Raycast(m_vtFrcPosition, m_SkatingboardObj.transform.forward, out m_hitInfo, 6, 1 << 9))
        {
            angle = Vector3.Angle(m_hitInfo.normal, m_SkatingboardObj.transform.forward) + 270;
            Debug.DrawRay(m_hitInfo.point, m_hitInfo.normal);
            return 1;
        }

        angle = 0;
        return 0;
    }

    /// <summary>
    /// Distance from triPoint to the infinite line through the two side points, found by projecting
    /// onto that line. For example, point (2,0,3) against the x axis projects to (2,0,0) and gives
    /// 3.
    /// </summary>
    public float PointToLineDistance(Vector3 triPoint, Vector3 sidePoint1, Vector3 sidePoint2)
    {
        Vector3 projectDir = sidePoint1 + Vector3.Project(triPoint - sidePoint1, sidePoint2 - sidePoint1);
        float distance = (triPoint - projectDir).magnitude;
        Debug.DrawLine(triPoint, projectDir, Color.yellow);
        Debug.DrawLine(sidePoint1, projectDir, Color.white);

        Debug.DrawLine(triPoint, sidePoint1, Color.red);
        Debug.DrawLine(triPoint, sidePoint2, Color.green);

        return distance;
    }

    /// <summary>
    /// 排名
    /// </summary>
    /// <param name="nDelta"></param>
    public void UpdateRank(float nDelta)
    {
        // nDelta is the distance Forward just moved, not a time. On a new track piece (compared by
        // name), the straight-line distance between the two pieces' positions is banked and
        // segment progress restarts. Pieces at z 0 and z 20 bank 20, and later steps add to
        // m_fSegmentLength on top.
        if (m_LastTrackTransform != null)
        {
            if (m_LastTrackTransform.name != m_hitInfo.transform.name)
            {
                m_fPassedLength += Vector3.Distance(m_hitInfo.transform.position, m_LastTrackTransform.position);
                m_LastTrackTransform = m_hitInfo.transform;
                m_nPassedSegments++;
                m_fSegmentLength = 0;
            }

            m_fSegmentLength += nDelta;
            m_fLength = m_fPassedLength + m_fSegmentLength;
        }
        else
        {
            // First ground hit since Load: all counters restart from this piece.
            m_LastTrackTransform = m_hitInfo.transform;
            m_fSegmentLength = 0;
            m_fPassedLength = 0;
            m_fLength = 0;
            m_nPassedSegments = 0;
        }
    }

    /// <summary>
    /// Moves at most one step per call. A pass that finds the target waypoint within step distance
    /// only advances the index and sets the new facing, and the second pass then moves toward the
    /// next waypoint. If that one is also within reach, nothing moves this call.
    /// </summary>
    public void Forward(float deltaTime, float offsetY, bool turn, bool arr)
    {
        for (int i = 0; i < 2; ++i)
        {
            Vector3 curPos = m_SkatingboardObj.transform.position;
            Vector3 dst = m_pointList[m_nPointIndex];
            Vector3 dstDir = dst - curPos;

            float magnitude = dstDir.magnitude;
            // Distance covered this call: 0.006 s at speed 30 with factor 1 is 0.18 units.
            float step = deltaTime * m_fMoveTargetSpeed * m_fSpeedFactor;
            if ((magnitude < step) || ((magnitude == 0)))
            {
                if (m_nPointType == 1)
                {
                    m_nPointIndex++;
                    if (m_nPointIndex >= m_pointList.Length)
                    {
                        m_nPointIndex = 0;
                    }
                }
                else if (m_nPointType == -1)
                {
                    m_nPointIndex--;
                    if (m_nPointIndex <= -1)
                    {
                        m_nPointIndex = m_pointList.Length - 1;
                    }
                }
                // Faces along the leg just finished, toward the waypoint that was reached.
                m_targetRotation = Quaternion.LookRotation(dstDir);
            }
            else
            {
                if (turn)
                {
                    // The Lerp weight is deltaTime × 36.6, about 0.22 for a 0.006 s tick;
                    // Quaternion.Lerp clamps weights above 1.
                    m_SkatingboardObj.transform.rotation = Quaternion.Lerp(m_SkatingboardObj.transform.rotation, m_targetRotation, deltaTime * 36.6f * 1);
                }

                Vector3 dir = dstDir / magnitude * step;
                Vector3 deltaPos = curPos + dir;

                var delta = Vector3.Distance(deltaPos, m_SkatingboardObj.transform.position);
                m_SkatingboardObj.transform.position = deltaPos;
                curPos = m_SkatingboardObj.transform.position;
                m_vtFrcPosition.Set(curPos.x, curPos.y + 1.6f, curPos.z);
                // The ground ray starts 1.6 above the new position and hits only layer 8. The
                // model takes the ground height plus offsetY, which the jumps use for their arc.
                // Rank updates only on a ground hit and only when arr is true, which Hit does not
                // pass.
                if (Physics.Raycast(m_vtFrcPosition, Vector3.down, out m_hitInfo, 100f, 1 << 8))
                {
                    m_ModelObj.transform.position = new Vector3(m_SkatingboardObj.transform.position.x, m_hitInfo.point.y + offsetY, m_SkatingboardObj.transform.position.z);

                    if (arr)
                    {
                        UpdateRank(delta);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// 射线检测主角
    /// </summary>
    public int CheckPlayerSide()
    {
        // Casts right up to 13 units on layer 10 from the leftover m_vtFrcPosition, against a
        // threshold of 0.8 × mId. For bike 2, a hit at 3 returns 2 and a hit at 1 returns 1. Any
        // hit at or inside the threshold passes the second test, so every hit gives 1 or 2 and
        // only a miss gives -1.
        if (Physics.Raycast(m_vtFrcPosition, m_SkatingboardObj.transform.right, out m_hitInfo, 13f, 1 << 10))
        {
            if (m_hitInfo.distance > 0.8f * mId)
            {
                return 2;
            }
            else if (m_hitInfo.distance - 0.9f < 0.8f * mId)
            {
                return 1;
            }
        }

        return -1;
    }
    /// <summary>
    /// 改变状态 -- 没有状态
    /// </summary>
    /// <returns>操作是否成功</returns>
    public bool SetStateNone()
    {
        m_StateMachine.ChangeState(m_StateNone);
        return true;
    }

    /// <summary>
    /// 改变状态 -- 创建
    /// </summary>
    /// <returns>操作是否成功</returns>
    public bool SetStateCreate()
    {
        m_StateMachine.ChangeState(m_StateCreate);
        return true;
    }

    /// <summary>
    /// 改变状态 -- 闲置
    /// </summary>
    public void SetStateIdle()
    {
        m_StateMachine.ChangeState(m_StateIdle);
    }

    /// <summary>
    /// 改变状态 -- 重置复位
    /// </summary>
    public void SetStateReset()
    {
        m_StateMachine.ChangeState(m_StateReset);
    }

    /// <summary>
    /// 停止行走
    /// </summary>
    public void SetStateStop()
    {
        // Entering Stop while already stopped is refused with an error log.
        if (m_CurStatus != AiMotoState.STATUS.STOP)
        {
            m_StateMachine.ChangeState(m_StateStop);
        }
        else
        {
            Debug.LogError("Ai摩托已经是停止状态");
        }
    }

    /// <summary>
    /// 改变状态 -- 行走
    /// </summary>
    public void SetStateWalk()
    {
        m_StateMachine.ChangeState(m_StateWalk);
    }

    /// <summary>
    /// 改变状态 -- 攻击行为
    /// </summary>
    public void SetStateHit()
    {
        // A crash is refused while already crashed or respawning, which also prevents double
        // handling of the m_AiBoostCount slot.
        if (m_CurStatus != AiMotoState.STATUS.HIT && m_CurStatus != AiMotoState.STATUS.RESET)
        {
            m_StateMachine.ChangeState(m_StateHit);
        }
        else
        {
            Debug.LogError("受击时，错误的Ai摩托状态： " + m_CurStatus);
        }
    }

    /// <summary>
    /// 跳跃左边
    /// </summary>
    public void SetStateJumpLeft()
    {
        // A jump is ignored while that same jump runs or the bike is crashed; a different jump can
        // interrupt it.
        if (m_CurStatus != AiMotoState.STATUS.JUMP_LEFT && m_CurStatus != AiMotoState.STATUS.HIT)
        {
            m_StateMachine.ChangeState(m_StateJumpLeft);
        }
    }

    /// <summary>
    /// 改变状态 -- 跳跃右边
    /// </summary>
    public void SetStateJumpRight()
    {
        if (m_CurStatus != AiMotoState.STATUS.JUMP_RIGHT && m_CurStatus != AiMotoState.STATUS.HIT)
        {
            m_StateMachine.ChangeState(m_StateJumpRight);
        }
    }

    public void SetStateJump()
    {
        if (m_CurStatus != AiMotoState.STATUS.JUMP && m_CurStatus != AiMotoState.STATUS.HIT)
        {
            m_StateMachine.ChangeState(m_StateJump);
        }
    }



    /// <summary>
    /// 改变状态 -- 准备
    /// </summary>
    public void SetStateReady()
    {
        m_StateMachine.ChangeState(m_StateReady);
    }

    /// <summary>
    /// 改变状态 -- 左边攻击
    /// </summary>
    public void SetSecondStateAttackLeft()
    {
        m_SecondStateMachine.ChangeState(m_SecondStateAttackLeft);
    }

    /// <summary>
    /// 改变状态 -- 右边攻击
    /// </summary>
    public void SetSecondStateAttackRight()
    {
        m_SecondStateMachine.ChangeState(m_SecondStateAttackRight);
    }

    /// <summary>
    /// 改变状态 -- 闲置
    /// </summary>
    public void SetSecondStateIdle()
    {
        m_SecondStateMachine.ChangeState(m_SecondStateIdle);
    }

    //------------------------------ override 虚函数 ----------------
    public override string ToString()
    {
        return GetDescription();
    }

    /// <summary>
    /// These one-line methods each forward to the method they name with the same arguments.
    /// </summary>
    public void SpeedFlag(int nSpeedFlag)
    {
        SetSpeedFlag(nSpeedFlag);
    }

    public void Ground()
    {
        UpdateGroundHeight();
    }

    public Item CheckItem()
    {
        return CheckItemAhead();
    }

    public void Slow()
    {
        SlowDown();
    }

    public void Resume()
    {
        ResumeSpeed();
    }

    public void Rank(float nDelta)
    {
        UpdateRank(nDelta);
    }

    public void ChangeToIdle()
    {
        SetStateIdle();
    }

    public void ChangeToReset()
    {
        SetStateReset();
    }

    public void ChangeToStop()
    {
        SetStateStop();
    }

    public void ChangeToWalk()
    {
        SetStateWalk();
    }

    public void ChangeToHit()
    {
        SetStateHit();
    }

    public void ChangeToJumpLeft()
    {
        SetStateJumpLeft();
    }

    public void ChangeToJumpRight()
    {
        SetStateJumpRight();
    }

    public void ChangeToJump()
    {
        SetStateJump();
    }

    public void ChangeToReady()
    {
        SetStateReady();
    }

    public void ChangeToSecondAttackLeft()
    {
        SetSecondStateAttackLeft();
    }

    public void ChangeToSecondAttackRight()
    {
        SetSecondStateAttackRight();
    }

    public void ChangeToSecondIdle()
    {
        SetSecondStateIdle();
    }
}
