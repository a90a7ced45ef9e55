/*
 * Drives the player's motorcycle in a Unity race: one state machine handles movement and a second
 * handles attacks, and per-frame timers run magnet, nitrogen, speed-zone and item boosts.
 * CreateMoto must run first, because it builds the model, effects and sparks and then starts both
 * machines, and every later method reads the objects it stores. Each frame, Update ticks both
 * machines, then the timers, then eases m_fSpeed toward m_fMoveTargetSpeed. Speed derives that
 * target from the base speed plus two bonus slots, and every boost routes through it. Raycast
 * helpers share the m_Ray buffer and the m_Hit result, so Rank relies on the ground hit Forward
 * has just made.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds the player bike's scene objects, its boost and timer state, and two state machines that
/// share this instance as their owner.
/// </summary>
public class MyMoto
{
    private Client m_pClient;//初始化数据类
    public SceneWin m_SceneWin;//场景界面	
    public MyMotoState.STATUS m_eStatus;///摩托车状态
    public string m_szName;					//摩托车名
    public StateMachine<MyMoto> mMyMotoStateMachine;//我的摩托车状态机
    public MyMotoState.None mNone;//无状态
    public MyMotoState.Create mCreate;//摩托车Create状态
    public MyMotoState.Idle mIdle;//摩托车Idle状态
    public MyMotoState.Reset mReset;//摩托车reset状态
    public MyMotoState.Walk mWalk;
    public MyMotoState.MoveLeft mMoveLeft;
    public MyMotoState.MoveRight mMoveRight;
    public MyMotoState.JumpLeft mJumpLeft;
    public MyMotoState.JumpRight mJumpRight;
    public MyMotoState.Jump mJump;
    public MyMotoState.Stop mStop;
    public MyMotoState.Death mDeath;
    public MyMotoState.Ready mStateReady;

    /// <summary>
    /// Mirrors the attack machine's current state and is checked by ChangeToSecondAutoAttack to
    /// avoid re-entering auto attack.
    /// </summary>
    public MyMotoSecondState.STATUS m_eAttackStatus;///我的摩托车攻击状态
    public StateMachine<MyMoto> mMyMotoAttackStateMachine;//我的摩托车火炮状态机
    public MyMotoSecondState.None mNone2;
    public MyMotoSecondState.Idle mIdle2;
    public MyMotoSecondState.AttackLeft mAttackLeft;
    public MyMotoSecondState.AttackRight mAttackRight;
    public MyMotoSecondState.AttackForward mAttackForward;
    public MyMotoSecondState.AutoAttack mAutoAttack;
    public GameObject m_pMyMotoGameObject;		//摩托车游戏对像  
    public GameObject m_PlayerTransform;//玩家
    public GameObject m_MotoBodyTransform;//摩托车身
    public GameObject m_GeonTransform;//根节点
    public GameObject m_WheelBackTransform;//后轮
    public Animation m_AnimationCom;//动画组件
    public AiMoto m_AiEnemy;
    public float m_fMoveTargetSpeed;//目标速度
    public float m_fSpeed;					//当前速度
    /// <summary>
    /// The ranged bonus slots feed Speed. Index 0 is set by AddSpeedArea and by BeginAddSpeed.
    /// Index 1 is written by ChangeToNumber, BeginAddSpeed and the crash path, so clearing it for
    /// one boost also removes the other's bonus.
    /// </summary>
    public float m_fWait;
    public float m_fHp;
    public float m_fAttackTime;
    public float m_fBrakeDistance;
    public float[] m_fAddSpeed = new float[2];//下标0是区域加速 下标1是氮气加速
    public float m_fTimeScale = 1.0f;			//时间减速
    public float m_fBulletTime;
    public Vector3 m_PropPostion = new Vector3(0f, -0.5f, -0.56f);	//车身偏移位置
    public Vector3 m_MotoEulerAngles = new Vector3();
    public bool m_bOpenMagnet;//磁铁是否开启
    public float m_fTimeMagnet;//磁铁时间
    public bool m_bBeginAddSpeed;//获得氮气状态
    public float m_fBeginAddSpeed;//获得氮气计时
    public bool m_bNumberActive;//氮气是否开启
    public float m_fNitrogenValue;//氮气值
    public float m_fNitrogenValueMax;//氮气最大值
    /// <summary>
    /// Time accumulated since the last nitrogen tick. UpdateNitrogen processes it in batches once
    /// it reaches 0.3 s and then zeroes it.
    /// </summary>
    public float m_fBeginTime;
    public bool m_bSpeedArea;//是否在加速区域
    public float m_fTimeInSpeedArea;//加速区域计时
    public GameObject m_pMagnetEffect;//磁铁效果体
    public ParticleSystem m_ParticleSystemLeft;//左侧火花
    public ParticleSystem m_ParticleSystemRight;//右侧火花

    public GameObject m_pGoldEffect;//金币效果
    public GameObject m_pGetN2OEffect;//得到N2O气的效果
    public GameObject m_pSpeedEffect;//加速状态效果
    public GameObject m_pScreenEffect;//屏幕效果
    /// <summary>
    /// Counts time while m_bMyMotoUseItemCanMove is set. Update clears the flag at 2 s but never
    /// resets this counter.
    /// </summary>
    public float m_fMyMotoControlTime;//我的摩托车控制时间
    /// <summary>
    /// While set, CheckItem skips gold and jewel pickups and ignores objects whose name is 10000 or
    /// more instead of crashing.
    /// </summary>
    public bool m_bMyMotoUseItemCanMove;
    /// <summary>
    /// Set by DestinationBegin and cleared by DestinationEnd, so each pass through the destination
    /// is counted once.
    /// </summary>
    public bool m_bICollideWithTheProps;
    /// <summary>
    /// Counts completed destination passes. DestinationEnd ends the race when it equals the road's
    /// m_nLaps.
    /// </summary>
    public int m_nSceneIndex;
    public float m_fReserve;
    public GameObject m_pMotoBodyGameObject;
    /// <summary>
    /// True while the boost started by BeginAddSpeed runs. m_fTimeSpeedUp times it against the TNG
    /// item value.
    /// </summary>
    public bool m_bMagnetizationOfVelvet;
    public float m_fTimeSpeedUp;
    public GameObject m_pWeapons;//武器挂接点;使用摩托车骨骼
    public GameObject m_pWeaponsObject;//手上拿着的武器
    public float m_fHeart;//加速度
    public float m_fTurnSpeedMax;//转弯角速度上限
    public float m_fTurnSpeedMin;//转弯角速度下限
    public float m_fTurnSpeedStep;//转弯角速度每步增量
    public float m_fLength;//行驶了的距离
    public MotoTemplate m_MotoTemplate;//摩托车模版
    public Transform m_ItemT;//上一次经过的路面
    public Material m_Material;
    public Vector3 m_MyMotoEulerAngles;//摩托车身的欧拉角度
    public Vector3 m_PlayerEuleAngles;//车手的euleAngles
    public Vector3 m_PlayerLocationPosition;
    public int m_nRank;
    public int m_nDeathCount;//死亡次数
    /// <summary>
    /// Name of the last object passed to Impact. Only a hit on a differently named object applies
    /// force again.
    /// </summary>
    public string m_targetItem;
    public float m_fGroundHeight;
    /// <summary>
    /// Result of whichever raycast ran last, shared by every ray helper. Rank reads its transform,
    /// so nothing may raycast between Forward's ground hit and Rank.
    /// </summary>
    public RaycastHit m_Hit;
    public Vector3 m_TempVector;//死亡时的位置, Reset 回到这里
    /// <summary>
    /// Rank splits distance into length on the current ground piece (segment) and length summed
    /// from earlier piece changes (passed). m_fLength is their sum.
    /// </summary>
    private float m_fSegmentLength;
    private float m_fPassedLength;
    /// <summary>
    /// Becomes the spawned object's name and is passed to Item.Collect. Raycast helpers parse hit
    /// object names as integers too.
    /// </summary>
    public int m_nID = 8;
    public float m_fSpeedinessOrg = 3.0f;//角色基础速度
    /// <summary>
    /// Reused origin buffer for all raycasts here, so no temporary vectors are created per frame.
    /// </summary>
    private Vector3 m_Ray = new Vector3();
    private string m_szTemp = string.Empty;

    /// <summary>
    /// Builds one instance of every movement and attack state bound to this bike. No state is
    /// entered yet, because entering Create needs the objects CreateMoto sets up.
    /// </summary>
    public MyMoto()
    {
        m_pClient = Client.GetInstance();
        m_SceneWin = m_pClient.m_SceneWin;
        m_eStatus = MyMotoState.STATUS.NONE;
        mMyMotoStateMachine = new StateMachine<MyMoto>(this);
        mNone = new MyMotoState.None(this);
        mCreate = new MyMotoState.Create(this);
        mIdle = new MyMotoState.Idle(this);
        mReset = new MyMotoState.Reset(this);
        mWalk = new MyMotoState.Walk(this);
        mMoveLeft = new MyMotoState.MoveLeft(this);
        mMoveRight = new MyMotoState.MoveRight(this);
        mJumpLeft = new MyMotoState.JumpLeft(this);
        mJumpRight = new MyMotoState.JumpRight(this);
        mJump = new MyMotoState.Jump(this);
        mStop = new MyMotoState.Stop(this);
        mDeath = new MyMotoState.Death(this);
        mStateReady = new MyMotoState.Ready(this);

        m_eAttackStatus = MyMotoSecondState.STATUS.NONE;
        mMyMotoAttackStateMachine = new StateMachine<MyMoto>(this);
        mNone2 = new MyMotoSecondState.None(this);
        mIdle2 = new MyMotoSecondState.Idle(this);
        mAttackLeft = new MyMotoSecondState.AttackLeft(this);
        mAttackRight = new MyMotoSecondState.AttackRight(this);
        mAttackForward = new MyMotoSecondState.AttackForward(this);
        mAutoAttack = new MyMotoSecondState.AutoAttack(this);


        m_fLength = 0.0f;
        m_nSceneIndex = 0;
        m_MyMotoEulerAngles = Vector3.zero;
        m_PlayerEuleAngles = Vector3.zero;
        m_PlayerLocationPosition = Vector3.zero;
        m_nRank = 0;
        m_targetItem = string.Empty;
    }
    /// <summary>
    /// Used by ToString, so logging the bike prints its name and both state enums.
    /// </summary>
    public virtual string DebugString()
    {
        return string.Format(" 我的摩托 name = {0}, state = {1}, attack state = {2}", m_szName, m_eStatus, m_eAttackStatus);
    }

    /// <summary>
    /// The order matters. Both state machines run first, so their changes to target speed or status
    /// affect this frame's easing. Then the boost timers run, and each may call Speed to recompute
    /// the target.
    /// </summary>
    public void Update(float fDeltaTime)
    {
        mMyMotoStateMachine.Update(fDeltaTime);
        mMyMotoAttackStateMachine.Update(fDeltaTime);
        UpdateMagnet(fDeltaTime);

        UpdateNitrogen(fDeltaTime);
        UpdateAddSpeedArea(fDeltaTime);
        UpdateBeginAddSpeed(fDeltaTime);

        // Speed easing and wheel spin are skipped while creating, readying, resetting or dead. The
        // wheel turns a fixed 30 degrees per call whatever the frame time is.
        if (m_eStatus != MyMotoState.STATUS.CREATE && m_eStatus != MyMotoState.STATUS.READY &&
            m_eStatus != MyMotoState.STATUS.RESET && m_eStatus != MyMotoState.STATUS.DEATH)
        {
            if (m_fSpeed < m_fMoveTargetSpeed)
            {

                // Speed climbs toward the target at twice m_fHeart per second and is clamped so it
                // never overshoots. For example, with m_fHeart 5 and a 0.02 s frame it gains 0.2,
                // and it stops exactly at m_fMoveTargetSpeed.
                m_fSpeed += m_fHeart * 2.0f * fDeltaTime;
                if (m_fSpeed > m_fMoveTargetSpeed)
                {
                    m_fSpeed = m_fMoveTargetSpeed;
                }
            }
            else if (m_fSpeed > m_fMoveTargetSpeed)
            {

                // Deceleration uses the template's m_nSpeed as a rate per second. For example, at
                // speed 20 with target 5, a rate of 10 and a 0.1 s frame, speed becomes 19. It is
                // clamped so it never drops below the target.
                m_fSpeed -= m_MotoTemplate.m_nSpeed * fDeltaTime;
                if (m_fSpeed < m_fMoveTargetSpeed)
                {
                    m_fSpeed = m_fMoveTargetSpeed;
                }
            }
            m_WheelBackTransform.transform.RotateAround(m_WheelBackTransform.transform.position, m_WheelBackTransform.transform.right, 30);
        }

        if (m_bMyMotoUseItemCanMove)
        {
            m_fMyMotoControlTime += fDeltaTime;
            if (m_fMyMotoControlTime >= 2.0f)
            {
                m_bMyMotoUseItemCanMove = false;
            }
        }
    }

    /// <summary>
    /// Loads the current template's prefab from Resources, parents it under the map and places it
    /// at the road's start x, z and yaw. It then locates the body, turn node, back wheel and rider
    /// by fixed child names. Spark, magnet, gold, N2O, speed and screen effects are attached under
    /// the turn node and start inactive. Always returns true.
    /// </summary>
    public bool CreateMoto()
    {
        m_MotoTemplate = m_pClient.m_nPlayerBase.GetCurrentTemplate();
        UnityEngine.GameObject tpl = UnityEngine.Resources.Load("Perfabs/" + m_MotoTemplate.m_szLogo) as UnityEngine.GameObject;
        m_pMyMotoGameObject = UnityEngine.Object.Instantiate(tpl) as UnityEngine.GameObject;
        // The name is the numeric id, which matches how the ray helpers identify bikes by parsing
        // names as integers.
        m_pMyMotoGameObject.name = m_nID.ToString();
        m_pMyMotoGameObject.transform.parent = m_pClient.m_MapObj.transform;
        m_MotoBodyTransform = m_pMyMotoGameObject.transform.Find("moto").gameObject;
        m_GeonTransform = m_MotoBodyTransform.transform.Find("TurnNode").gameObject;
        m_WheelBackTransform = m_GeonTransform.transform.Find("Motorcycle").Find("WheelBack").gameObject;
        m_PlayerTransform = m_GeonTransform.transform.Find("Player").gameObject;

        if (m_PlayerTransform != null)
        {
            m_AnimationCom = m_PlayerTransform.transform.animation;
        }

        // Follows a fixed bone path under the rider to the left hand, which holds the weapon
        // mount.
        UnityEngine.GameObject root = m_GeonTransform.transform.Find("Player").Find("Root").Find("Waist").Find("Chest").Find("Neck").Find("LShoulder").Find("LArm").Find("Lforearm").Find("LHand").gameObject;

        if (root == null)
        {
            UnityEngine.Debug.LogError("武器挂接点查找错误!!");
        }
        else
        {
            // Reuses an existing "Weapons" child if the prefab has one, otherwise creates it.
            // Either way it is zeroed in local space so weapons sit exactly at the hand.
            UnityEngine.Transform weaponsTrans = root.transform.Find("Weapons");
            if (weaponsTrans == null)
            {
                m_pWeapons = new UnityEngine.GameObject();
                m_pWeapons.transform.name = "Weapons";
                m_pWeapons.transform.parent = root.transform;
            }
            else
            {
                m_pWeapons = weaponsTrans.gameObject;
            }

            m_pWeapons.transform.localPosition = UnityEngine.Vector3.zero;
            m_pWeapons.transform.localEulerAngles = UnityEngine.Vector3.zero;
        }

        RoadTemplate roadInfo = m_pClient.m_SceneWin.m_Scene.m_Road;
        m_pMyMotoGameObject.transform.position = new Vector3(roadInfo.m_fPlayerStart[0], 1, roadInfo.m_fPlayerStart[1]);
        // The body is offset from the root by m_PropPostion at a fixed height of 1. For example, a
        // root at (10, 1, 20) puts the body at (10, -0.5 + 1, 19.44).
        m_MotoBodyTransform.transform.position = new Vector3(m_pMyMotoGameObject.transform.position.x + m_PropPostion.x, 1 + m_PropPostion.y, m_pMyMotoGameObject.transform.position.z + m_PropPostion.z);
        m_pMyMotoGameObject.transform.localEulerAngles = new Vector3(0.0f, roadInfo.m_fPlayerStart[2], 0.0f);
        m_pMyMotoGameObject.transform.Find("Shadow").localPosition = new Vector3(0, -0.45f, m_PropPostion.z);

        // The spark prefab is loaded once and cloned only for sides whose spark child is missing
        // from the model. Forward later plays or stops these particle systems.
        UnityEngine.GameObject tpl0 = UnityEngine.Resources.Load("effect/Sparks") as UnityEngine.GameObject;
        UnityEngine.Transform leftSparksT = m_GeonTransform.transform.Find("LSparks");
        if (leftSparksT == null)
        {
            UnityEngine.GameObject tpl1 = UnityEngine.Object.Instantiate(tpl0) as UnityEngine.GameObject;
            tpl1.name = "LSparks";
            tpl1.transform.parent = m_GeonTransform.transform;
            tpl1.transform.localPosition = new Vector3(-0.2306778f, 0, 0.267811f);
            tpl1.transform.localEulerAngles = new Vector3(-30f, -180.0f, 0.0f);
            leftSparksT = tpl1.transform;
        }
        m_ParticleSystemLeft = leftSparksT.gameObject.GetComponent<ParticleSystem>();

        UnityEngine.Transform rightSparksT = m_GeonTransform.transform.Find("RSparks");
        if (rightSparksT == null)
        {
            UnityEngine.GameObject tpl2 = UnityEngine.Object.Instantiate(tpl0) as UnityEngine.GameObject;
            tpl2.name = "RSparks";
            tpl2.transform.parent = m_GeonTransform.transform;
            tpl2.transform.localPosition = new Vector3(0.3534843f, 0, 0.267811f);
            tpl2.transform.localEulerAngles = new Vector3(-30f, -180.0f, 0.0f);
            rightSparksT = tpl2.transform;
        }
        m_ParticleSystemRight = rightSparksT.GetComponent<ParticleSystem>();


        UnityEngine.GameObject magnetEffectTpl = UnityEngine.Resources.Load("effect/effect_pick_magnet") as UnityEngine.GameObject;
        m_pMagnetEffect = UnityEngine.Object.Instantiate(magnetEffectTpl) as UnityEngine.GameObject;
        m_pMagnetEffect.name = "magnetEffect";
        m_pMagnetEffect.transform.parent = m_GeonTransform.transform;
        m_pMagnetEffect.transform.localPosition = new Vector3(0, -0.6f, 0);
        m_pMagnetEffect.transform.localEulerAngles = new Vector3(-90, 0, 0);
        m_pMagnetEffect.SetActive(false);

        UnityEngine.GameObject goldEffectTpl = UnityEngine.Resources.Load("effect/Effect_GetGold") as UnityEngine.GameObject;
        m_pGoldEffect = UnityEngine.Object.Instantiate(goldEffectTpl) as UnityEngine.GameObject;
        m_pGoldEffect.name = "goldEffect";
        m_pGoldEffect.transform.parent = m_GeonTransform.transform;
        m_pGoldEffect.transform.localPosition = new Vector3(0, -0.6f, 0);
        m_pGoldEffect.transform.localEulerAngles = new Vector3(0, 0, 0);
        m_pGoldEffect.SetActive(false);

        UnityEngine.GameObject effectGetN20Tpl = UnityEngine.Resources.Load("effect/Effect_GetN2O") as UnityEngine.GameObject;
        m_pGetN2OEffect = UnityEngine.Object.Instantiate(effectGetN20Tpl) as UnityEngine.GameObject;
        m_pGetN2OEffect.name = "getn20Effect";
        m_pGetN2OEffect.transform.parent = m_GeonTransform.transform;
        m_pGetN2OEffect.transform.localPosition = new Vector3(0, 1.29f, 0);
        m_pGetN2OEffect.transform.localEulerAngles = new Vector3(180f, 0, 0);
        m_pGetN2OEffect.SetActive(false);

        //速度特效
        UnityEngine.GameObject speedEffectTpl = UnityEngine.Resources.Load("effect/Effect_Speed") as UnityEngine.GameObject;
        m_pSpeedEffect = UnityEngine.Object.Instantiate(speedEffectTpl) as UnityEngine.GameObject;
        m_pSpeedEffect.name = "speedEffect";
        m_pSpeedEffect.transform.parent = m_GeonTransform.transform;
        m_pSpeedEffect.transform.localPosition = new Vector3(0, 0, 0);
        m_pSpeedEffect.transform.localEulerAngles = new Vector3(0, 0, 0);
        m_pSpeedEffect.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        m_pSpeedEffect.SetActive(false);

        //屏幕
        UnityEngine.GameObject screenEffectTpl = UnityEngine.Resources.Load("effect/Effect_Screen") as UnityEngine.GameObject;
        m_pScreenEffect = UnityEngine.Object.Instantiate(screenEffectTpl) as UnityEngine.GameObject;
        m_pScreenEffect.name = "screenEffect";
        m_pScreenEffect.transform.parent = m_GeonTransform.transform;
        m_pScreenEffect.transform.localPosition = new Vector3(0, 0, 0);
        m_pScreenEffect.transform.localEulerAngles = new Vector3(180f, 0, 0);
        m_pScreenEffect.transform.localScale = new Vector3(1, 1, 1);
        m_pScreenEffect.SetActive(false);

        m_ItemT = null;
        m_fLength = 0.0f;
        // Captures the turn node's and rider's rest rotations and the rider's rest position now
        // that the hierarchy exists.
        m_MyMotoEulerAngles = m_GeonTransform.transform.localEulerAngles;
        m_PlayerEuleAngles = m_PlayerTransform.transform.localEulerAngles;
        m_PlayerLocationPosition = m_PlayerTransform.transform.localPosition;

        // The movement machine enters Create only after all references above are assigned. The
        // attack machine then starts in Idle.
        CreateMyMoto();
        ChangeToSecondIdle();
        return true;
    }

    /// <summary>
    /// Consumes at most one of each owned item, then saves the counts. A magnet multiplies the
    /// nitrogen maximum by its item value: for example, a max of 10 with a value of 1.5 gives 15.
    /// NTFI adds to the base speed, FGLO adds to m_fHeart, and TNG starts BeginAddSpeed.
    /// </summary>
    public void MyMotoUseItem()
    {
        if (m_pClient.m_nPlayerBase.m_ItemCount[(int)PlayerTemplate.ItemType.ItemType_Magnet] > 0)
        {
            m_fNitrogenValueMax *= Comm.ItemValue[(int)PlayerTemplate.ItemType.ItemType_Magnet];
            --m_pClient.m_nPlayerBase.m_ItemCount[(int)PlayerTemplate.ItemType.ItemType_Magnet];
        }

        if (m_pClient.m_nPlayerBase.m_ItemCount[(int)PlayerTemplate.ItemType.ItemType_NTFI] > 0)
        {
            m_fSpeedinessOrg += Comm.ItemValue[(int)PlayerTemplate.ItemType.ItemType_NTFI];
            --m_pClient.m_nPlayerBase.m_ItemCount[(int)PlayerTemplate.ItemType.ItemType_NTFI];
        }

        if (m_pClient.m_nPlayerBase.m_ItemCount[(int)PlayerTemplate.ItemType.ItemType_FGLO] > 0)
        {
            m_fHeart += Comm.ItemValue[(int)PlayerTemplate.ItemType.ItemType_FGLO];
            --m_pClient.m_nPlayerBase.m_ItemCount[(int)PlayerTemplate.ItemType.ItemType_FGLO];
        }

        if (m_pClient.m_nPlayerBase.m_ItemCount[(int)PlayerTemplate.ItemType.ItemType_TNG] > 0)
        {
            BeginAddSpeed();
            --m_pClient.m_nPlayerBase.m_ItemCount[(int)PlayerTemplate.ItemType.ItemType_TNG];
        }

        m_pClient.m_nPlayerBase.SaveItemCount();//更新数据
    }

    public void Release()
    {
    }

    /// <summary>
    /// The target is the base speed plus both bonus slots, capped at 46. For example, a base of 3
    /// plus zone 2 plus nitrogen 2 gives 7. Effects are then toggled to match the active boost
    /// flags.
    /// </summary>
    public void Speed(int nIndex)
    {
        m_fMoveTargetSpeed = m_fSpeedinessOrg + m_fAddSpeed[0] + m_fAddSpeed[1];

        if (m_fMoveTargetSpeed >= 46.0f)
        {
            m_fMoveTargetSpeed = 46.0f;
        }

        ShowAddSpeed();
    }

    /// <summary>
    /// ShowAddSpeed runs after nitrogen is turned off but while the zone and TNG flags may still be
    /// set. Those effects can therefore stay visible until their own timers clear.
    /// </summary>
    public void Brake()
    {
        SoundManger.playOneShot(Comm.Game_Sound_Reduce_Speed, 1.0f);
        // The brake removes 10 speed with a floor of 3 and cancels both boosts. m_fMoveTargetSpeed is
        // only recomputed on the next Speed call.
        m_fBrakeDistance = 1.3f;
        m_fSpeed -= 10.0f;

        if (m_fSpeed <= 3.0f)
        {
            m_fSpeed = 3.0f;
        }

        m_bNumberActive = false;
        ShowAddSpeed();
        m_fAddSpeed[0] = 0.0f;
        m_fAddSpeed[1] = 0.0f;
    }

    /// <summary>
    /// m_fTimeScale multiplies the distance Forward moves. At 0.1 the bike covers a tenth of its
    /// normal distance per frame. Resume restores 1.
    /// </summary>
    public void Slow()
    {
        m_fTimeScale = 0.1f;
    }

    public void Resume()
    {
        m_fTimeScale = 1.0f;
    }

    public void Gold()
    {
    }

    /// <summary>
    /// Repeated calls while the magnet is on do not extend it. All scene items get SetCollider(16,
    /// false) until UpdateMagnet restores them.
    /// </summary>
    public void Magnet()
    {
        if (!m_bOpenMagnet)
        {
            m_bOpenMagnet = true;
            m_fTimeMagnet = 0;

            foreach (Item itemT in m_SceneWin.m_Scene.m_Items)
            {
                itemT.SetCollider(16, false);
            }

            m_pMagnetEffect.SetActive(true);
        }
    }

    /// <summary>
    /// After 3 s of accumulated time the magnet turns off, its effect hides, and every item gets
    /// SetCollider(1.6f, true).
    /// </summary>
    public void UpdateMagnet(float fDeltaTime)
    {
        if (m_bOpenMagnet)
        {
            m_fTimeMagnet += fDeltaTime;
            if (m_fTimeMagnet >= 3f)
            {
                m_bOpenMagnet = false;
                m_pMagnetEffect.SetActive(false);

                foreach (Item itemT in m_SceneWin.m_Scene.m_Items)
                {
                    itemT.SetCollider(1.6f, true);
                }
            }
        }
    }

    //氮气
    public void Nitrogen()
    {
        // A pickup only counts when no pickup is pending. UpdateNitrogen clears m_bBeginAddSpeed
        // once the batched time reaches 1 s, so pickups within about a second of each other add
        // only 4 once. The value is capped at the maximum.
        if (!m_bBeginAddSpeed)
        {
            m_bBeginAddSpeed = true;
            m_fBeginAddSpeed = 0.0f;
            m_fNitrogenValue += 4;
            if (m_fNitrogenValue > m_fNitrogenValueMax)
            {
                m_fNitrogenValue = m_fNitrogenValueMax;
            }

            ShowNitrogen();
        }
    }
    /// <summary>
    /// Ends the BeginAddSpeed boost once the elapsed time reaches the TNG item value. It clears
    /// bonus slot 1 and recomputes the target speed.
    /// </summary>
    public void UpdateBeginAddSpeed(float i)
    {
        if (m_bMagnetizationOfVelvet)
        {
            m_fTimeSpeedUp += i;
            if (m_fTimeSpeedUp >= Comm.ItemValue[(int)PlayerTemplate.ItemType.ItemType_TNG])
            {
                m_bMagnetizationOfVelvet = false;
                m_fAddSpeed[1] = 0.0f;
                Speed(0);
            }
        }
    }

    /// <summary>
    /// Only starts when not already running. Current speed drops to base minus 2 (a base of 3 gives
    /// 1), while the target becomes base plus 2. The zone bonus is cleared, but m_bSpeedArea stays
    /// as it is.
    /// </summary>
    public void BeginAddSpeed()
    {
        if (!m_bMagnetizationOfVelvet)
        {
            m_bMagnetizationOfVelvet = true;
            m_fTimeSpeedUp = 0f;
            m_fSpeed = m_fSpeedinessOrg - 2.0f;
            m_fAddSpeed[1] = 2.0f;
            m_fAddSpeed[0] = 0.0f;
            Speed(0);
        }
    }

    /// <summary>
    /// Work happens in 0.3 s batches. While nitrogen is active, the value drains by the batch's
    /// seconds, so a value of 4 lasts about 4 s. At zero it clamps, deactivates, drops slot 1 and
    /// recomputes the target.
    /// </summary>
    public void UpdateNitrogen(float i)
    {
        m_fBeginTime += i;
        if (m_fBeginTime >= 0.3f)
        {
            if (m_bBeginAddSpeed)
            {
                m_fBeginAddSpeed += m_fBeginTime;
                if (m_fBeginAddSpeed >= 1.0f)
                {
                    m_bBeginAddSpeed = false;
                }
            }

            if (m_bNumberActive)
            {
                m_fNitrogenValue -= m_fBeginTime;
                ShowNitrogen();
                if (m_fNitrogenValue <= 0.0f)
                {
                    m_fNitrogenValue = 0.0f;
                    m_bNumberActive = false;
                    m_fAddSpeed[1] = 0.0f;
                    Speed(0);
                }
            }

            m_fBeginTime = 0;
        }
    }
    /// <summary>
    /// Sets the HUD bar to the fraction of the maximum. For example, 3 of 12 fills a quarter.
    /// </summary>
    public void ShowNitrogen()
    {
        m_SceneWin.m_NitrogenValueSprite.fillAmount = m_fNitrogenValue / m_fNitrogenValueMax;
    }

    /// <summary>
    /// Works as a toggle. It turns on only with nitrogen left and not already active. Any other
    /// call, including one made while active, turns nitrogen off and clears slot 1. Returns the
    /// resulting active state.
    /// </summary>
    public bool ChangeToNumber()
    {
        if (m_fNitrogenValue > 0.0f && !m_bNumberActive)
        {
            SoundManger.playOneShot(Comm.Game_Sound_Add_Speed, 1.0f);
            m_bNumberActive = true;
            m_fAddSpeed[1] = 2.0f;
            Speed(2);
        }
        else
        {
            m_bNumberActive = false;
            m_fAddSpeed[1] = 0.0f;
            Speed(0);
        }

        return m_bNumberActive;
    }


    public void AddSpeedArea(int nArea)
    {
        // Entering a zone while its bonus is already active is ignored, so the counter for nArea
        // increments once per activation.
        if (!m_bSpeedArea)
        {
            SoundManger.playOneShot(Comm.Game_Sound_Add_Speed, 1.0f);
            m_bSpeedArea = true;
            m_fTimeInSpeedArea = 0.0f;
            // The zone adds 2 for 1 s: UpdateAddSpeedArea clears index 0 and calls Speed(0)
            // then, so another boost recalculating speed within that second keeps the zone bonus.
            m_fAddSpeed[0] = 2.0f;
            Speed(1);
            m_SceneWin.m_Scene.m_Counters[nArea]++;
        }
    }

    /// <summary>
    /// Clears the zone bonus after 1 s and recomputes the target speed.
    /// </summary>
    public void UpdateAddSpeedArea(float i)
    {
        if (m_bSpeedArea)
        {
            m_fTimeInSpeedArea += i;
            if (m_fTimeInSpeedArea >= 1.0f)
            {
                m_bSpeedArea = false;
                m_fAddSpeed[0] = 0.0f;
                Speed(0);
            }
        }
    }

    /// <summary>
    /// Both speed visuals show while any of nitrogen, the speed zone or the TNG boost is active.
    /// They hide only when all three are off.
    /// </summary>
    public void ShowAddSpeed()
    {
        if (m_bNumberActive || m_bSpeedArea || m_bMagnetizationOfVelvet)
        {
            m_pSpeedEffect.SetActive(true);
            m_pScreenEffect.SetActive(true);
        }
        else
        {
            m_pSpeedEffect.SetActive(false);
            m_pScreenEffect.SetActive(false);
        }
    }

    //撞击现象
    public void Impact(UnityEngine.GameObject hitMoto, int nIndex)
    {
        // Only the most recent name is remembered, so alternating between two objects applies
        // force on every switch.
        if (hitMoto.name == m_targetItem)//如果是刚刚碰撞的物体
        {
            return;
        }
        m_targetItem = hitMoto.name;

        Vector3 dir = UnityEngine.Vector3.zero;
        float maxImpact = 40f;
        //判断摩托车在左边还是右边
        if (m_pMyMotoGameObject.transform.localPosition.x - hitMoto.transform.localPosition.x < 0)
        {
            dir = hitMoto.transform.TransformDirection(new Vector3(-5, 0, maxImpact));
        }
        else
        {
            dir = hitMoto.transform.TransformDirection(new Vector3(5, 0, maxImpact));
        }
        hitMoto.transform.gameObject.rigidbody.AddForce(dir * 15);
        m_SceneWin.m_Scene.m_Counters[nIndex]++;

        if (nIndex != 8)
        {
            m_fSpeed--;//出现了碰撞所以速度减了1
            if (m_fSpeed <= 3.0f)
            {
                m_fSpeed = 3.0f;
            }
        }
    }

    /// <summary>
    /// Crashes first, so the state change sees the speed before it is zeroed, then counts the bump.
    /// </summary>
    public void Bump(int nIndex)
    {
        ChangeToMyMotoCrash();
        m_fSpeed = 0.0f;
        m_SceneWin.m_Scene.m_Counters[nIndex]++;
    }

    public void Weapons()
    {
    }

    //计算地面高度
    public float GetGroundHeight()
    {
        return GetGroundHeight(m_pMyMotoGameObject.transform.position.x, m_pMyMotoGameObject.transform.position.y, m_pMyMotoGameObject.transform.position.z);
    }

    /// <summary>
    /// Casts down from 16 units above the given point, up to 100 units, against the mask passed in.
    /// The hit height is stored in m_fGroundHeight and m_Hit. With no hit it falls back to 1.5.
    /// </summary>
    public float GetGroundHeight(float x, float y, float z)
    {
        m_Ray.Set(x, y + 16f, z);
        if (Physics.Raycast(m_Ray, Vector3.down, out m_Hit, 100, 256))
        {
            m_fGroundHeight = m_Hit.point.y;
        }
        else
        {
            m_fGroundHeight = 1.5f;
        }
        return m_fGroundHeight;
    }

    //前方坡度检测
    public int CheckSlope(out float fAngle)
    {
        m_Ray.Set(m_pMyMotoGameObject.transform.position.x, m_pMyMotoGameObject.transform.position.y + 0.6f, m_pMyMotoGameObject.transform.position.z);
        Debug.DrawRay(m_Ray, m_pMyMotoGameObject.transform.forward * 3f);
        if (Physics.Raycast(m_Ray, m_pMyMotoGameObject.transform.forward, out m_Hit, 3f, 3072))
        {
            fAngle = -(Vector3.Angle(m_Hit.normal, m_pMyMotoGameObject.transform.forward) - 90f);
            Debug.DrawRay(m_Hit.point, m_Hit.normal);
            return 2;
        }

        if (Physics.Raycast(m_Ray, m_pMyMotoGameObject.transform.forward, out m_Hit, 3f, 4608))
        {
            fAngle = Vector3.Angle(m_Hit.normal, m_pMyMotoGameObject.transform.forward) + 270f;
            Debug.DrawRay(m_Hit.point, m_Hit.normal);
            return 1;
        }

        fAngle = 0f;
        return 0;
    }

    /// <summary>
    /// Projects target onto the line through the origin along direction, then measures from point
    /// to that projection. For example, target (3, 0, 4) on direction (0, 0, 1) projects to (0, 0,
    /// 4), which is 4 from an origin point.
    /// </summary>
    public float CalculateDistance(Vector3 point, Vector3 target, Vector3 direction)
    {
        Vector3 projection = Vector3.Project(target, direction);
        float distance = (point - projection).magnitude;
        Debug.DrawLine(point, projection, Color.yellow);
        Debug.DrawLine(target, projection, Color.white);
        Debug.DrawLine(point, target, Color.red);
        Debug.DrawLine(point, direction, Color.green);
        return distance;
    }

    /// <summary>
    /// Number of ground pieces changed since the first Rank call.
    /// </summary>
    public int m_nPassedSegments;

    /// <summary>
    /// Uses m_Hit from the ground raycast just made. The first call only records the piece and
    /// zeroes all progress. Later calls add the straight distance between the old and new pieces on
    /// each change, then add fDistance. For example, passed 50 plus a piece 10 away plus a 0.5 step
    /// gives 60.5.
    /// </summary>
    public void Rank(float fDistance)
    {
        if (m_ItemT != null)
        {
            if (m_ItemT.name != m_Hit.transform.name)
            {
                m_fPassedLength = m_fPassedLength + Vector3.Distance(m_Hit.transform.position, m_ItemT.position);
                m_ItemT = m_Hit.transform;
                m_nPassedSegments++;
                m_fSegmentLength = 0.0f;
            }

            m_fSegmentLength += fDistance;
            m_fLength = m_fPassedLength + m_fSegmentLength;
        }
        else
        {
            m_ItemT = m_Hit.transform;
            m_fSegmentLength = 0.0f;
            m_fPassedLength = 0.0f;
            m_fLength = 0.0f;
            m_nPassedSegments = 0;
        }
    }

    //向前行驶
    public void Forward(float dt, float motoHigh, bool bCalucateRank)
    {
        Vector3 src = m_pMyMotoGameObject.transform.position;
        float diatance = dt * m_fSpeed * m_fTimeScale;
        Vector3 pst = src + m_pMyMotoGameObject.transform.forward * diatance;

        // The ray starts 1.6 above the current height at the target x and z, so raised ground just
        // ahead can still be hit from above.
        m_Ray.Set(pst.x, src.y + 1.6f, pst.z);
        if (Physics.Raycast(m_Ray, UnityEngine.Vector3.down, out m_Hit, 100, 256))
        {
            if (m_ParticleSystemLeft.isPlaying)
            {
                m_ParticleSystemLeft.Stop();
            }
            if (m_ParticleSystemRight.isPlaying)
            {
                m_ParticleSystemRight.Stop();
            }

            if (bCalucateRank)
            {
                Rank(diatance);
            }

            m_pMyMotoGameObject.transform.position = new Vector3(pst.x, m_Hit.point.y + 0.5f, pst.z);
            m_MotoBodyTransform.transform.localPosition = new Vector3(m_PropPostion.x, m_PropPostion.y + motoHigh, m_PropPostion.z);
        }
        else
        {
            // Fifteen angles are each tried in both directions. The first hit loses 5 speed (floor
            // 3), turns the bike by that angle, places it and plays the matching side's sparks. If
            // every probe misses, the bike does not move this frame.
            for (float i = 6; i <= 90; i += 6)
            {
                pst = src + Quaternion.Euler(0, i, 0) * m_pMyMotoGameObject.transform.rotation * Vector3.forward * diatance;
                m_Ray.Set(pst.x, src.y + 1.6f, pst.z);
                if (Physics.Raycast(m_Ray, Vector3.down, out m_Hit, 100, 256))
                {
                    m_ParticleSystemLeft.Play();

                    if (bCalucateRank)
                    {
                        Rank(diatance);
                    }

                    m_fSpeed -= 5;
                    if (m_fSpeed <= 3.0f)
                    {
                        m_fSpeed = 3.0f;
                    }
                    m_pMyMotoGameObject.transform.Rotate(0, i, 0);
                    m_pMyMotoGameObject.transform.position = new Vector3(pst.x, m_Hit.point.y + 0.5f, pst.z);
                    m_MotoBodyTransform.transform.localPosition = new Vector3(m_PropPostion.x, m_PropPostion.y + motoHigh, m_PropPostion.z);
                    return;
                }
                else
                {
                    pst = src + Quaternion.Euler(0, -1 * i, 0) * m_pMyMotoGameObject.transform.rotation * Vector3.forward * diatance;
                    m_Ray.Set(pst.x, src.y + 1.6f, pst.z);
                    if (Physics.Raycast(m_Ray, Vector3.down, out m_Hit, 100, 256))
                    {
                        m_ParticleSystemRight.Play();

                        if (bCalucateRank)
                        {
                            Rank(diatance);
                        }

                        m_fSpeed -= 5;
                        if (m_fSpeed <= 3.0f)
                        {
                            m_fSpeed = 3.0f;
                        }
                        m_pMyMotoGameObject.transform.Rotate(0, -1 * i, 0);
                        m_pMyMotoGameObject.transform.position = new Vector3(pst.x, m_Hit.point.y + 0.5f, pst.z);
                        m_MotoBodyTransform.transform.localPosition = new Vector3(m_PropPostion.x, m_PropPostion.y + motoHigh, m_PropPostion.z);
                        return;
                    }
                }
            }
        }

    }

    //计算摩托车转向
    public float CalucateRotation(Vector3 forward)
    {
        forward.y = 0.0f;
        float rotation = 0.0f;
        if (forward.x > 0)
        {
            rotation = Vector3.Angle(m_pMyMotoGameObject.transform.forward, forward);
        }
        else
        {
            rotation = (360 - Vector3.Angle(m_pMyMotoGameObject.transform.forward, forward));
        }

        return rotation;
    }

    //左发射检测
    public AiMoto CheckLeftAttack()
    {
        m_Ray.Set(m_pMyMotoGameObject.transform.position.x, m_pMyMotoGameObject.transform.position.y + .1f, m_pMyMotoGameObject.transform.position.z);
        if (Physics.Raycast(m_Ray, m_pMyMotoGameObject.transform.right * (-1.0f), out m_Hit, 3, 8192))
        {
            int nIndex = int.Parse(m_Hit.transform.gameObject.name);
            if (nIndex < 8)
            {
                return m_SceneWin.m_Scene.m_AiMotos[nIndex];
            }
            Debug.DrawRay(m_Hit.point, m_Hit.normal);
        }
        return null;
    }

    //右发射检测
    public AiMoto CheckRightAttack()
    {
        m_Ray.Set(m_pMyMotoGameObject.transform.position.x, m_pMyMotoGameObject.transform.position.y + .1f, m_pMyMotoGameObject.transform.position.z);
        if (Physics.Raycast(m_Ray, m_pMyMotoGameObject.transform.right, out m_Hit, 3, 8192))
        {
            int nIndex = int.Parse(m_Hit.transform.gameObject.name);
            if (nIndex < 8)
            {
                return m_SceneWin.m_Scene.m_AiMotos[nIndex];
            }
            Debug.DrawRay(m_Hit.point, m_Hit.normal);
        }
        return null;
    }

    //正方向检测
    public AiMoto CheckForwardAttack()
    {
        m_Ray.Set(m_pMyMotoGameObject.transform.position.x, m_pMyMotoGameObject.transform.position.y + .1f, m_pMyMotoGameObject.transform.position.z);
        if (Physics.Raycast(m_Ray, m_pMyMotoGameObject.transform.forward, out m_Hit, 3, 8192))
        {
            int nIndex = int.Parse(m_Hit.transform.gameObject.name);
            if (nIndex < 8)
            {
                return m_SceneWin.m_Scene.m_AiMotos[nIndex];
            }
            Debug.DrawRay(m_Hit.point, m_Hit.normal);
        }
        return null;
    }

    //正方向检测
    public AiMoto CheckForwardAttack(float fForwardDis)
    {
        m_Ray.Set(m_pMyMotoGameObject.transform.position.x, m_pMyMotoGameObject.transform.position.y + .1f, m_pMyMotoGameObject.transform.position.z);
        Vector3 dir = m_pMyMotoGameObject.transform.position + m_pMyMotoGameObject.transform.forward * 20;
        Vector3 point = m_pClient.m_Camera.WorldToScreenPoint(dir);
        Vector3 pos = m_pClient.m_UiCamera.ScreenToWorldPoint(point);
        pos.z = 0;
        m_SceneWin.m_AimSprte.gameObject.SetActive(true);
        m_SceneWin.m_AimSprte.transform.position = pos;
        Debug.DrawRay(m_Ray, m_pMyMotoGameObject.transform.forward * fForwardDis, Color.white);
        if (Physics.Raycast(m_Ray, m_pMyMotoGameObject.transform.forward, out m_Hit, fForwardDis, 8192))
        {
            int nIndex = int.Parse(m_Hit.transform.gameObject.name);
            if (nIndex < 8)
            {
                float dis = Vector3.Distance(m_Hit.transform.position, m_pMyMotoGameObject.transform.position);
                if (dis > 3)
                {
                    return m_SceneWin.m_Scene.m_AiMotos[nIndex];
                }
            }
        }
        return null;
    }

    //client获取道具
    public Item CheckItem()
    {
        m_Ray.Set(m_pMyMotoGameObject.transform.position.x, m_MotoBodyTransform.transform.position.y + .5f, m_pMyMotoGameObject.transform.position.z);
        Debug.DrawRay(m_Ray, m_pMyMotoGameObject.transform.forward * 3.6f, Color.red);
        if (Physics.Raycast(m_Ray, m_pMyMotoGameObject.transform.forward, out m_Hit, 3.6f, 16384))
        {
            int nIndex = int.Parse(m_Hit.transform.gameObject.name);

            if (nIndex < 10000)
            {
                Item pItem = m_SceneWin.m_Scene.m_Items[nIndex - 100];
                if (m_bMyMotoUseItemCanMove)
                {
                    if (pItem.m_Template.Type == (byte)GameConst.SceneObject.SceneObject_Gold ||
                         pItem.m_Template.Type == (byte)GameConst.SceneObject.SceneObject_Jewel)
                    {
                        return null;
                    }
                }

                pItem.Collect(m_nID);

            }
            else if (!m_bMyMotoUseItemCanMove)
            {
                ChangeToMyMotoCrash();
                m_fSpeed = 0.0f;
            }
        }
        return null;
    }

    public void DestinationBegin(int nIndex)
    {
        if (!m_bICollideWithTheProps)
        {
            m_bICollideWithTheProps = true;
            m_SceneWin.m_Scene.m_Counters[nIndex]++;
        }
    }

    /// <summary>
    /// Acts only after DestinationBegin. With m_nLaps at 2, the passes at index 0 and 1 advance the
    /// index, and the pass at index 2 ranks the player and ends the race.
    /// </summary>
    public void DestinationEnd(int i)
    {
        if (m_bICollideWithTheProps)
        {
            m_bICollideWithTheProps = false;
            // Leaving the destination of the last scene ends the race. Otherwise the scene index
            // advances and the lap label is refreshed.
            if (m_nSceneIndex == m_SceneWin.m_Scene.m_Road.m_nLaps)
            {
                m_SceneWin.m_Scene.GetPlayerRank();
                m_SceneWin.m_Scene.SetEndState();
            }
            else
            {
                m_nSceneIndex++;
                m_pClient.m_SceneWin.ShowSceneCircle();
                m_SceneWin.m_Scene.m_Counters[i]++;
            }
        }
    }

    /// <summary>
    /// Enters the None state. ChangeToReady is the method that enters the Ready state.
    /// </summary>
    public bool ChangeToMyMotoReady()
    {
        mMyMotoStateMachine.ChangeState(mNone);
        return true;
    }

    public bool CreateMyMoto()
    {
        mMyMotoStateMachine.ChangeState(mCreate);
        return true;
    }

    /// <summary>
    /// Turns nitrogen off first so its bonus does not survive the crash. Death is never re-entered,
    /// so repeated hits do not restart it.
    /// </summary>
    public bool ChangeToMyMotoCrash()
    {
        if (m_bNumberActive)
        {
            m_bNumberActive = false;
            m_fAddSpeed[1] = 0.0f;
            Speed(0);
        }

        if (m_eStatus != MyMotoState.STATUS.DEATH)
        {
            mMyMotoStateMachine.ChangeState(mDeath);
        }
        return true;
    }

    public void ChangeToIdle()
    {
        mMyMotoStateMachine.ChangeState(mIdle);
    }

    public void ChangeToReset()
    {
        mMyMotoStateMachine.ChangeState(mReset);
    }

    public void ChangeToReady()
    {
        mMyMotoStateMachine.ChangeState(mStateReady);
    }

    public void ChangeToStop()
    {
        if (m_eStatus != MyMotoState.STATUS.STOP)
        {
            mMyMotoStateMachine.ChangeState(mStop);
        }
    }

    /// <summary>
    /// Walking is refused during any jump and after death, and re-entering Walk is skipped.
    /// </summary>
    public void ChangeToWalk()
    {
        if (m_eStatus != MyMotoState.STATUS.WALK && m_eStatus != MyMotoState.STATUS.JUMP_LEFT &&
            m_eStatus != MyMotoState.STATUS.JUMP_RIGHT && m_eStatus != MyMotoState.STATUS.JUMP
            && m_eStatus != MyMotoState.STATUS.DEATH)
        {
            mMyMotoStateMachine.ChangeState(mWalk);
        }
    }

    /// <summary>
    /// Steering moves are refused during any jump and after death. The right-hand version below
    /// uses the same guard.
    /// </summary>
    public void ChangeToMoveLeft()
    {
        if (m_eStatus != MyMotoState.STATUS.MOVE_LEFT && m_eStatus != MyMotoState.STATUS.JUMP && m_eStatus != MyMotoState.STATUS.JUMP_LEFT &&
             m_eStatus != MyMotoState.STATUS.JUMP_RIGHT && m_eStatus != MyMotoState.STATUS.DEATH)
        {
            mMyMotoStateMachine.ChangeState(mMoveLeft);
        }
    }

    public void ChangeToMoveRight()
    {
        if (m_eStatus != MyMotoState.STATUS.MOVE_RIGHT && m_eStatus != MyMotoState.STATUS.JUMP && m_eStatus != MyMotoState.STATUS.JUMP_LEFT &&
            m_eStatus != MyMotoState.STATUS.JUMP_RIGHT && m_eStatus != MyMotoState.STATUS.DEATH)
        {
            mMyMotoStateMachine.ChangeState(mMoveRight);
        }
    }

    /// <summary>
    /// A jump may interrupt walking, moving or a different jump, but not the same jump or death.
    /// The scene counter is bumped only when the change happens. The other two jump methods follow
    /// the same pattern.
    /// </summary>
    public void ChangeToJumpLeft(int nIndex)
    {
        if (m_eStatus != MyMotoState.STATUS.JUMP_LEFT && m_eStatus != MyMotoState.STATUS.DEATH)
        {
            mMyMotoStateMachine.ChangeState(mJumpLeft);
            m_SceneWin.m_Scene.m_Counters[nIndex]++;
        }
    }

    public void ChangeToJumpRight(int nIndex)
    {
        if (m_eStatus != MyMotoState.STATUS.JUMP_RIGHT && m_eStatus != MyMotoState.STATUS.DEATH)
        {
            mMyMotoStateMachine.ChangeState(mJumpRight);
            m_SceneWin.m_Scene.m_Counters[nIndex]++;
        }
    }

    public void ChangeToJump(int nIndex)
    {
        if (m_eStatus != MyMotoState.STATUS.JUMP && m_eStatus != MyMotoState.STATUS.DEATH)
        {
            mMyMotoStateMachine.ChangeState(mJump);
            m_SceneWin.m_Scene.m_Counters[nIndex]++;
        }
    }

    /// <summary>
    /// The three aimed attacks have no guard, so calling one again re-enters its state.
    /// </summary>
    public void ChangeToSecondAttackLeft()
    {
        mMyMotoAttackStateMachine.ChangeState(mAttackLeft);
    }

    public void ChangeToSecondAttackRight()
    {
        mMyMotoAttackStateMachine.ChangeState(mAttackRight);
    }

    public void ChangeToSecondAttackForward()
    {
        mMyMotoAttackStateMachine.ChangeState(mAttackForward);
    }

    /// <summary>
    /// Auto attack is entered only once. A repeated request just logs an error.
    /// </summary>
    public void ChangeToSecondAutoAttack()
    {
        if (m_eAttackStatus != MyMotoSecondState.STATUS.AUTO_ATTACK)
        {
            mMyMotoAttackStateMachine.ChangeState(mAutoAttack);
        }
        else
        {
            Debug.LogError("已经是自动攻击状态");
        }
    }

    public void ChangeToSecondIdle()
    {
        mMyMotoAttackStateMachine.ChangeState(mIdle2);
    }
    public override string ToString()
    {
        return DebugString();
    }
}
