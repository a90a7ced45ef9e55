/*
 * Drives the race screen. Start collects the widgets under the "SceneWin" object and binds their
 * buttons. It then builds a fresh "Map" root holding the map, six path prefabs and a hidden attack
 * effect, and creates and loads a Scene. Each frame, Update turns held buttons or, in tilt mode,
 * smoothed accelerometer x into left, right or straight steering on m_Scene.m_Player. FixedUpdate
 * advances the scene unless m_bIsPase is set. ShowResultPanelInfo grades rank and tasks, then pays
 * rewards one at a time through ShowTaskReward and Task_GetWardBt_Event. The exit, restart and
 * next buttons destroy the Map root and path lines before handing control to other windows of the
 * shared Client.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class SceneWin : MonoBehaviour
{
    #region Instance Filed
    public Client m_Client;
    public GameObject m_Win;
    public GameObject m_MapObj;
    /// <summary>
    /// 氮气值
    /// </summary>
    public UISprite m_NitrogenValueSprite;

    /// <summary>
    /// Held state of each steering button, set on press and cleared on release, so releasing one
    /// button can fall back to the other one if it is still held.
    /// </summary>
    public bool m_bLeftMouseDown = false;
    public bool m_bRightMouseDown = false;
    /// <summary>
    /// Current steering request read by ButtonDir: 0 straight, 1 left, 2 right.
    /// </summary>
    public int m_nLeftRight = 0;
    /// <summary>
    /// Which steering button was pressed last (1 left, 2 right, 0 before any press); a repeat press
    /// of the same button counts toward m_nSerialCount.
    /// </summary>
    public int m_nLastButton = 0;
    /// <summary>
    /// Timer for repeated presses: negative means idle, a press sets it to 0, and Update advances
    /// it until it passes 0.2 seconds, then makes it negative again and clears m_nSerialCount.
    /// </summary>
    public float m_nSerialTime = -0.1f;
    public float m_nPos = 0;
    public float m_nLeftPos = 0.0f;
    public float m_nRightPos = 0.0f;
    /// <summary>
    /// Steering source: 0 uses the on-screen buttons through ButtonDir, 1 uses the accelerometer
    /// through GravityDir; toggled by Mode_Event.
    /// </summary>
    public int m_nDirMode = 0;
    /// <summary>
    /// Overall race result, recomputed by ShowResultPanelInfo: true only when the rank is 3 or
    /// better and no graded task row fails.
    /// </summary>
    public bool m_bIsWind = false;
    public int m_nSerialCount = 0;
    public Transform m_LeftTransform;
    public Transform m_RightTransform;
    public float m_nTime = 0;
    public Scene m_Scene;
    public LevelItem m_nLevelItem;
    private UILabel m_nScenSpeedLabel;
    private UILabel m_nScenTimeLabel;
    private UILabel m_nScenRankLabel;
    private UILabel m_nScenCircleLabel;
    private UILabel m_nScenMissleLabel;
    private GameObject m_nPasuePanel;
    private UISprite m_nDirSwitch;
    private GameObject m_nResultPanel;
    private UISprite m_NitrogenNeedleSpr;
    private UILabel m_nTaskPromptLable;
    public UISprite m_AimSprte;
    /// <summary>
    /// While true, FixedUpdate stops advancing the scene; set by the pause button and by
    /// Missle_Event when no missiles remain, cleared by the continue button.
    /// </summary>
    public bool m_bIsPase = false;
    public GameObject m_AttackEffect;
    public GameObject m_nDieTex;
    public UISprite m_NumberSprite;
    public GameObject m_nPromteObj;
    /// <summary>
    /// One flag per road task, set to 1 once TaskPrompt has announced that task, so each task is
    /// announced at most once per race.
    /// </summary>
    private int[] m_bIsWindTask;
    /// <summary>
    /// Per-task grade from ShowResultPanelInfo, 1 completed and 0 otherwise, read by ShowTaskReward
    /// with the same index as the rewards.
    /// </summary>
    private int[] m_nTaskResult;
    /// <summary>
    /// Position of the reward currently shown; advanced by the get button and by skipping tasks
    /// that were not completed.
    /// </summary>
    private int m_nTaskRewardIndex;
    public GameObject m_nTaskRewardWin;
    /// <summary>
    /// Seconds the task prompt has been visible; Update hides the prompt once this reaches 2 while
    /// m_bIsTaskPrompt is set.
    /// </summary>
    private float m_fTaskPromptTime;
    private bool m_bIsTaskPrompt;
    private float m_fTmpDeltaTime;
    /// <summary>
    /// Smoothed accelerometer reading used by GravityDir; seeded with the current reading when tilt
    /// mode is switched on.
    /// </summary>
    private Vector3 m_nOldGravity = Vector3.zero;
    /// <summary>
    /// Blend factor for that smoothing, computed in Mode_Event as m_fInGravityTime /
    /// m_fGravityUpdateTime, about 1.28 with the values below.
    /// </summary>
    private float m_fGravityFactor;
    private float m_fInGravityTime = 0.016666668f;
    private float m_fGravityUpdateTime = 0.013f;
    #endregion

    #region Monobehaviour Events
    // Use this for awake
    void Awake()
    {
        // Registers this window on the shared Client in Awake, before any Start runs; OnDestroy
        // clears the reference again.
        m_Client = Client.Singleton();
        m_Client.m_SceneWin = this;
    }

    // Use this for initialization
    void Start()
    {
        // The level is picked by the player's current level index; ResultPanel_NextBt_Event raises
        // that index, so the next Start loads the following level.
        m_nLevelItem = m_Client.m_nPlayerBase.m_LevelList[m_Client.m_nPlayerBase.m_CurrentLevel];
        m_Client.m_Camera.transform.parent.gameObject.SetActive(true);
        m_Win = GameObject.Find("SceneWin");
        // A fresh root holds the map, its paths and the attack effect, so Battle_Exit and the
        // restart and next buttons can remove all of them with one Destroy call.
        m_Client.m_MapObj = new GameObject();
        m_Client.m_MapObj.name = "Map";
        m_Client.m_MapObj.transform.parent = m_Client.m_SceneRoot.transform;
        m_Client.m_MapObj.transform.position = new Vector3(0, 0, 0);
        m_Client.m_MapObj.transform.localScale = new Vector3(1, 1, 1);
        // HUD positions from the screen size, using integer division before the offset; a 1280 by
        // 720 screen gives -264 for m_nPos, -576 for the left and 576 for the right.
        m_nPos = -(Screen.height / 2) + 96;
        m_nLeftPos = -(Screen.width / 2) + 64;
        m_nRightPos = (Screen.width / 2) - 64;
        // Widgets are looked up by fixed child names; each named child must exist under SceneWin,
        // or the chained Find or GetComponent yields null and its first use throws.
        m_NitrogenValueSprite = GameObject.Find("NitrogenValue").GetComponent<UISprite>();
        m_LeftTransform = m_Win.transform.Find("BattleWin").Find("Left");
        m_RightTransform = m_Win.transform.Find("BattleWin").Find("Right");
        m_nScenTimeLabel = m_Win.transform.Find("BattleWin").Find("time").GetComponentInChildren<UILabel>();
        m_nScenSpeedLabel = m_Win.transform.Find("BattleWin").Find("NitrogenSpeed").GetComponentInChildren<UILabel>();
        m_NitrogenNeedleSpr = m_Win.transform.Find("BattleWin").Find("NitrogenSpeed").Find("Pointer").GetComponent<UISprite>();
        m_nScenRankLabel = m_Win.transform.Find("BattleWin").Find("ranking").GetComponentInChildren<UILabel>();
        m_nScenCircleLabel = m_Win.transform.Find("BattleWin").Find("ciclecount").GetComponentInChildren<UILabel>();
        m_nScenMissleLabel = m_Win.transform.Find("BattleWin").Find("Missle").GetComponentInChildren<UILabel>();
        m_nPasuePanel = m_Win.transform.Find("PasePanel").gameObject;
        m_nResultPanel = m_Win.transform.Find("ResultPanel").gameObject;
        m_nDieTex = m_Win.transform.Find("die").gameObject;
        m_NumberSprite = m_Win.transform.Find("Number").GetComponent<UISprite>();
        m_nDirSwitch = m_Win.transform.Find("BattleWin").Find("Mode").GetComponentInChildren<UISprite>();
        m_nPromteObj = m_nResultPanel.transform.Find("Frame").Find("prompt").gameObject;
        m_nTaskRewardWin = m_Win.transform.Find("TaskPanel").gameObject;
        m_nTaskPromptLable = m_Win.transform.Find("BattleWin").Find("TaskPrompt").GetComponent<UILabel>();
        m_AimSprte = m_Win.transform.Find("Aim").GetComponent<UISprite>();
        m_AimSprte.transform.gameObject.SetActive(true);
        // Button binding reads the transforms and panels found above, so it must stay after those
        // lookups.
        WinEvent();
        //加载地图
        GameObject perfabMapObj = Resources.Load("Perfabs/Map" + m_nLevelItem.m_Road.m_nMapID) as GameObject;
        // The map prefab is loaded by the road's map ID (ID 3 loads "Perfabs/Map3"), and the copy
        // is parented under the Map root.
        GameObject newMapObj = GameObject.Instantiate(perfabMapObj) as GameObject;
        newMapObj.transform.parent = m_Client.m_MapObj.transform;
        Debug.Log("加载地图场景:" + perfabMapObj.name + "成功！");
        Debug.Log("开始加载地图路径---------");
        //加载地图路径
        for (int i = 0; i < 6; ++i)
        {
            // Every level needs six path prefabs named Map{ID}_Path1 to Map{ID}_Path6; each copy
            // is renamed Path1 to Path6 under the Map root.
            GameObject tempPathObj = Resources.Load("Perfabs/Map" + m_nLevelItem.m_Road.m_nMapID + "_Path" + (i + 1)) as GameObject;
            GameObject newPathObj = GameObject.Instantiate(tempPathObj) as GameObject;
            newPathObj.name = "Path" + (i + 1);
            newPathObj.transform.parent = m_Client.m_MapObj.transform;
            Debug.Log("加载地图路径:Map" + m_nLevelItem.m_Road.m_nMapID + "_Path" + (i + 1) + "成功！");
        }
        Debug.Log("结束加载地图路径---------");

        GameObject perefebAttackTracl = Resources.Load("effect/Effect_AttackTrack") as GameObject;
        m_AttackEffect = GameObject.Instantiate(perefebAttackTracl) as GameObject;
        m_AttackEffect.name = "attack ps";
        m_AttackEffect.transform.parent = m_Client.m_MapObj.transform;
        m_AttackEffect.transform.localScale = Vector3.one;
        m_AttackEffect.SetActive(false);
        // The scene must be loaded before ShowScenInfo, which reads the player, road and AI list
        // from it.
        m_Scene = new Scene();
        m_Scene.Load();
        ShowScenInfo();
        //初始化状态变量
        m_bIsPase = false;
        m_bIsTaskPrompt = false;
        m_nPasuePanel.SetActive(false);
        m_nResultPanel.SetActive(false);
        // Panels start hidden; the result panel, reward window and prompt label are shown later by
        // the methods below.
        m_nDieTex.SetActive(false);
        m_nScenSpeedLabel.gameObject.SetActive(false);
        m_NumberSprite.gameObject.SetActive(false);
        m_nTaskRewardWin.SetActive(false);
        m_nTaskPromptLable.gameObject.SetActive(false);
        // Sized to the road's task list so TaskPrompt can use the same task index; every entry
        // starts at 0, meaning not yet announced.
        m_bIsWindTask = new int[m_nLevelItem.m_Road.m_nTasks.Length];

        for (int i = 0; i < m_bIsWindTask.Length; ++i)
        {
            m_bIsWindTask[i] = 0;
        }
    }

    void WinEvent()
    {
        // Left and right steering use onPress, so they receive both press and release; every other
        // button here uses onClick.
        UIGameEvent tempGameEvent = m_LeftTransform.Find("LeftBtn").GetComponent<UIGameEvent>();
        tempGameEvent.onPress = Left_Event;

        tempGameEvent = m_Win.transform.Find("BattleWin").Find("Missle").GetComponent<UIGameEvent>();
        tempGameEvent.onClick = Missle_Event;

        tempGameEvent = m_RightTransform.Find("RightBtn").GetComponent<UIGameEvent>();
        tempGameEvent.onPress = Right_Event;

        tempGameEvent = m_Win.transform.Find("BattleWin").Find("Nitrogen").GetComponent<UIGameEvent>();
        tempGameEvent.onClick = Nitrogen_Event;

        tempGameEvent = m_RightTransform.Find("Brake").GetComponent<UIGameEvent>();
        tempGameEvent.onClick = Brake_Event;

        tempGameEvent = m_Win.transform.Find("BattleWin").Find("Mode").GetComponent<UIGameEvent>();
        tempGameEvent.onClick = Mode_Event;

        tempGameEvent = m_Win.transform.Find("BattleWin").Find("Interrupt").GetComponent<UIGameEvent>();
        tempGameEvent.onClick = SceneWind_InterruptBt_Event;

        tempGameEvent = m_nPasuePanel.transform.Find("continue").GetComponent<UIGameEvent>();
        tempGameEvent.onClick = PasuePanel_ContinueBt_Event;

        tempGameEvent = m_nPasuePanel.transform.Find("Exit").GetComponent<UIGameEvent>();
        tempGameEvent.onClick = PasusPanel_ExitBt_Event;

        tempGameEvent = m_nResultPanel.transform.Find("Frame").Find("restart").GetComponent<UIGameEvent>();
        tempGameEvent.onClick = ResultPanel_RestartBt_Event;

        tempGameEvent = m_nResultPanel.transform.Find("Frame").Find("exit").GetComponent<UIGameEvent>();
        tempGameEvent.onClick = ResultPanel_ExitBt_Event;

        tempGameEvent = m_nResultPanel.transform.Find("Frame").Find("next").GetComponent<UIGameEvent>();
        tempGameEvent.onClick = ResultPanel_NextBt_Event;

        tempGameEvent = m_nTaskRewardWin.transform.Find("get").GetComponent<UIGameEvent>();
        tempGameEvent.onClick = Task_GetWardBt_Event;
    }

    // Update is called once per update
    void Update()
    {
        // Caps the shader level of detail at 500, reapplied every frame.
        Shader.globalMaximumLOD = 500;
        if ((null != m_Scene) && (SceneState.STATUS.RACE == m_Scene.m_State))
        {
            if (0 == m_nDirMode)
            {
                // Only in button mode, this advances the repeat window; two presses of the same
                // button count as a repeat only when the second comes before the window passes 0.2
                // seconds.
                if (m_nSerialTime >= 0)
                {
                    if (m_nSerialTime <= 0.2f)
                        m_nSerialTime += Time.deltaTime;
                    else
                    {
                        m_nSerialTime = -0.01f;
                        m_nSerialCount = 0;
                    }
                }

                ButtonDir();
            }
            else
            {
                GravityDir();
            }
        }
        // The space key in a race jumps to stage 3 (SLOW). In the stop state
        // it breaks out of the stop.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            //直接进入第三阶段
            if (m_Scene.m_State == SceneState.STATUS.RACE)
            {
                m_Scene.SetSlowState();
            }
            else if (m_Scene.m_State == SceneState.STATUS.STOP)
            {
                m_Scene.SetRaceState();
            }
        }
        // The prompt set by TaskPrompt is hidden two seconds after its latest message, timed by
        // the frame delta.
        if (m_bIsTaskPrompt)
        {
            m_fTaskPromptTime += Time.deltaTime;
            if (m_fTaskPromptTime >= 2)
            {
                m_bIsTaskPrompt = false;
                m_nTaskPromptLable.gameObject.SetActive(false);
            }
        }
    }

    void ButtonDir()
    {
        // Maps m_nLeftRight to a player move each frame; 0 or any other value steers straight.
        if (m_nLeftRight == 1)
            m_Scene.m_Player.ChangeToMoveLeft();
        else if (m_nLeftRight == 2)
            m_Scene.m_Player.ChangeToMoveRight();
        else
            m_Scene.m_Player.ChangeToWalk();
    }

    void GravityDir()
    {
        // Vector3.Lerp clamps its factor to at most 1, so with the factor near 1.28 from
        // Mode_Event the reading takes the current acceleration. Only x tilt steers: below -0.036
        // turns left, above 0.036 turns right, and the band between goes straight.
        m_nOldGravity = Vector3.Lerp(m_nOldGravity, Input.acceleration, m_fGravityFactor);
        if (m_nOldGravity.x < -0.036f)
        {
            m_fTmpDeltaTime = 0;
            m_Scene.m_Player.ChangeToMoveLeft();
        }
        else if (m_nOldGravity.x > 0.036f)
        {
            m_fTmpDeltaTime = 0;
            m_Scene.m_Player.ChangeToMoveRight();
        }
        else
            m_Scene.m_Player.ChangeToWalk();
    }

    /// <summary>
    /// The scene advances on the physics step, and inside FixedUpdate Time.deltaTime returns the
    /// fixed step; pausing stops only this, while Update keeps reading input.
    /// </summary>
    void FixedUpdate()
    {
        //加载地图对象
        if (!m_bIsPase && null != m_Scene)
        {
            m_Scene.Update(Time.deltaTime);
        }
    }

    void OnDestroy()
    {
        m_Client.m_SceneWin = null;
    }
    #endregion

    #region  Win  Button Events
    /// <summary>
    /// On press, a second left press while the repeat window is open raises m_nSerialCount and
    /// restarts the window; a left press after the right button resets the count. On release,
    /// steering falls back to right if that button is still held, else straight.
    /// </summary>
    public void Left_Event(GameObject weGo, bool bIsPress, int param)
    {
        if (bIsPress)
        {
            if (1 == m_nLastButton)
            {
                if (m_nSerialTime >= 0)
                    m_nSerialCount++;
                m_nSerialTime = 0;
            }
            else
            {
                m_nSerialCount = 0;
            }
            m_nLastButton = 1;
            m_bLeftMouseDown = true;
            m_nLeftRight = 1;
        }
        else
        {
            m_bLeftMouseDown = false;
            m_nLeftRight = m_bRightMouseDown ? 2 : 0;
        }
    }

    /// <summary>
    /// Mirror of Left_Event for the right button, with 2 in place of 1.
    /// </summary>
    public void Right_Event(GameObject weGo, bool bIsPress, int param)
    {
        if (bIsPress)
        {
            if (2 == m_nLastButton)
            {
                if (m_nSerialTime >= 0)
                    m_nSerialCount++;
                m_nSerialTime = 0;
            }
            else
            {
                m_nSerialCount = 0;
            }
            m_nLastButton = 2;
            m_bRightMouseDown = true;
            m_nLeftRight = 2;
        }
        else
        {
            m_bRightMouseDown = false;
            m_nLeftRight = m_bLeftMouseDown ? 1 : 0;
        }
    }

    public void Nitrogen_Event(GameObject weGo, int param)
    {
        m_Scene.m_Player.ChangeToNumber();
    }

    public void Brake_Event(GameObject weGo, int param)
    {
        m_Scene.m_Player.Brake();
    }

    public void Missle_Event(GameObject weGo, int param)
    {
        SoundManger.playOneShot(Comm.Game_Sound_Btn, 1);
        // Slot 0 of the item counts is the missile stock shown by ShowDanDanCount; with none left,
        // the race is paused and the shared window shows a gift offer built from template 19 with
        // gift type 11.
        if (m_Client.m_nPlayerBase.m_ItemCount[0] > 0)
            m_Scene.FireMissile();
        else
        {
            Debug.LogError("导弹数量不够!");
            m_bIsPase = true;
            m_Client.m_PublicWin.m_nGiftType = 11;
            m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(19);
            m_Client.m_PublicWin.ShowGiftInfo();
        }
    }

    public void Mode_Event(GameObject weGo, int param)
    {
        SoundManger.playOneShot(Comm.Game_Sound_Btn, 1.0f);
        // Switching to tilt seeds the smoothed reading with the current acceleration so steering
        // starts from the present tilt, and sets the blend factor GravityDir needs; switching back
        // only changes the icon.
        if (m_nDirMode == 0)
        {
            m_nDirMode = 1;
            m_nOldGravity = Input.acceleration;
            m_fGravityFactor = m_fInGravityTime / m_fGravityUpdateTime;
            m_nDirSwitch.spriteName = "battle_chuping";
        }
        else
        {
            m_nDirMode = 0;
            m_nDirSwitch.spriteName = "battle_zhongli";
        }
        ForwardBtnShow();
    }

    /// <summary>
    /// In tilt mode the whole left group and the right steer button are hidden; the brake, a
    /// separate child of the right group, stays visible.
    /// </summary>
    void ForwardBtnShow()
    {
        if (m_nDirMode == 1)
        {
            m_LeftTransform.gameObject.SetActive(false);
            m_RightTransform.Find("RightBtn").gameObject.SetActive(false);
        }
        else
        {
            m_LeftTransform.gameObject.SetActive(true);
            m_RightTransform.Find("RightBtn").gameObject.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// 重置游戏事件
    /// </summary>
    /// <param name="go"></param>
    public void Reset_Event(GameObject go, int param)
    {
        m_Scene.m_Player.ChangeToReset();
    }

    /// <summary>
    /// 退出赛事
    /// </summary>
    public void Battle_Exit()
    {
        // Teardown order: stop the extra music, destroy the Map root with every map, path and
        // effect object, clear the drawn path lines, hide the camera rig, then show the main
        // window and restart the background music.
        SoundManger.StopAnotherMusic();
        SoundManger.playOneShot(Comm.Game_Sound_Btn, 1.0f);
        Destroy(m_Client.m_MapObj);
        iTweenPath.ClearPathLines();
        m_Client.m_Camera.transform.parent.gameObject.SetActive(false);
        m_Client.ShowMainWindow();
        m_Client.m_PublicWin.ShowPublic(true);
        SoundManger.playMusic(Comm.Game_Music_bg, true, 0.4f);
    }

    /// <summary>
    /// 显示界面暂停按钮
    /// </summary>
    public void SceneWind_InterruptBt_Event(GameObject go, int param)
    {
        // Pauses by flag only; Time.timeScale is untouched, so Update still runs and the space key
        // can still change the scene state.
        SoundManger.playOneShot(Comm.Game_Sound_Btn, 1.0f);
        m_bIsPase = true;
        m_nPasuePanel.SetActive(true);
        SoundManger.stopMusic();
        SoundManger.StopAnotherMusic();
    }

    /// <summary>
    /// 显示界面速度计量
    /// </summary>
    public void ShowSceneBaseInfo()
    {
        // The speed label shows three times the player speed plus up to 1 of random jitter,
        // truncated; speed 20 shows 60.
        float fSpeed = m_Scene.m_Player.m_fSpeed * 3f;
        fSpeed += Random.Range(0.0f, 1.0f);
        m_nScenSpeedLabel.text = ((int)(fSpeed)).ToString();
        // The rank denominator counts the AI bikes plus the player, so three AI bikes give "/4".
        m_nScenRankLabel.text = "排名: " + m_Scene.GetPlayerRank().ToString() + "/" + (m_Scene.m_AiMotos.Length + 1);
        m_nScenTimeLabel.text = GetFlotString(m_Scene.m_RaceTime);
        // The needle fraction is the speed plus up to 1 of jitter, divided by the bike's base
        // speed plus 4. Example: speed 6 with base speed 8 gives about 0.5 to 0.58. The fraction is
        // not clamped, so speeds above the divisor push the angle below zero.
        float percent = (m_Scene.m_Player.m_fSpeed + Random.Range(0.0f, 1.0f)) / (m_Scene.m_Player.m_fSpeedinessOrg + 2 + 2);
        m_NitrogenNeedleSpr.transform.localEulerAngles = new Vector3(0, 0, 270 * (1 - percent));
    }

    /// <summary>
    /// 圈数显示界面显示
    /// </summary>
    public void ShowSceneCircle()
    {
        m_nScenCircleLabel.text = "圈数: " + m_Scene.m_Player.m_nSceneIndex + "/" + m_Scene.m_Road.m_nLaps;
    }

    /// <summary>
    /// 弹弹数量显示界面
    /// </summary>
    public void ShowDanDanCount()
    {
        m_nScenMissleLabel.text = m_Client.m_nPlayerBase.m_ItemCount[0].ToString();
    }

    /// <summary>
    /// 显示比赛界面上的相关信息
    /// </summary>
    public void ShowScenInfo()
    {
        ShowDanDanCount();
        ShowSceneCircle();
        ShowSceneBaseInfo();
    }

    /// <summary>
    /// 继续游戏按扭事件
    /// </summary>
    public void PasuePanel_ContinueBt_Event(GameObject go, int param)
    {
        // Resuming clears the flag so FixedUpdate advances the scene again, and restarts both
        // music tracks that the pause stopped.
        SoundManger.StopAnotherMusic();
        SoundManger.playOneShot(Comm.Game_Sound_Btn, 1.0f);
        m_nPasuePanel.SetActive(false);
        m_bIsPase = false;
        SoundManger.playMusic(Comm.Game_Music_begin, true, 0.4f);
        SoundManger.playAnotherMusic(Comm.Game_Music_Scenebg, true, 0.3f);
    }

    /// <summary>
    /// 显示结果面板
    /// </summary>
    public void ShowResultPanelInfo()
    {
        // Hides the race HUD and shows the result frame; m_bIsWind starts true and is cleared by a
        // rank worse than third or by any failed task row.
        m_nResultPanel.SetActive(true);
        m_Win.transform.Find("BattleWin").gameObject.SetActive(false);
        Transform tempTransFrame = m_nResultPanel.transform.Find("Frame");
        m_bIsWind = true;
        UILabel tempLabel = tempTransFrame.Find("win").GetComponent<UILabel>();
        tempLabel = tempTransFrame.Find("Rank").GetComponent<UILabel>();

        // A rank above 3 fails the race outright and shows the prompt object.
        if (m_Scene.m_PlayerRank > 3)
        {
            m_bIsWind = false;
            tempLabel.text = "排名: 第 " + m_Scene.m_PlayerRank + " 名[ff0000](未进前三失败)";
            m_nPromteObj.SetActive(true);
        }
        else
        {
            tempLabel.text = "排名: 第 " + m_Scene.m_PlayerRank + " 名";
            m_nPromteObj.SetActive(false);
        }

        UISprite tempSprite = null;
        // Child "2-i" gets the filled star when rank minus i is at most 1: rank 1 fills all three,
        // rank 2 fills "1" and "0", rank 3 fills only "0", and rank 4 or worse fills none.
        for (int i = 0; i < 3; ++i)
        {
            tempSprite = tempLabel.transform.Find((2 - i).ToString()).GetComponent<UISprite>();
            if (m_Scene.m_PlayerRank - i <= 1)
                tempSprite.spriteName = "battle_star_1";
            else
                tempSprite.spriteName = "battle_star_2";
        }

        // Rebuilt on each call with one entry per task; row i writes to label condition{i+1}, so
        // the frame needs one condition label per task.
        m_nTaskResult = new int[m_nLevelItem.m_Road.m_nTasks.Length];
        for (int i = 0; i < m_nLevelItem.m_Road.m_nTasks.Length; ++i)
        {
            int nGoalType = m_nLevelItem.m_Road.m_nTasks[i][0];
            int nGoalValue = m_nLevelItem.m_Road.m_nTasks[i][1];
            int nGoalOperation = m_nLevelItem.m_Road.m_nTasks[i][2];
            tempSprite = tempTransFrame.Find("condition" + (i + 1)).GetComponentInChildren<UISprite>();
            string strOperation = string.Empty;
            string strLabelResult = string.Empty;

            // Each task row holds a goal type, which indexes the scene's m_nWin_I counters, then a
            // goal value, then an operation. BIGGER passes when the counter is at least the value.
            // LESS passes when it is below the value. TIMELIMIT passes when the player's deaths
            // are at most the value. Any other operation leaves the row uncoloured, and its
            // result stays 0.
            if (nGoalOperation == (int)ObejctCond.ObeObjOperation.BIGGER)
            {
                if (m_Scene.m_Counters[nGoalType] < nGoalValue)
                {
                    strOperation = "[ff0000]";
                    m_bIsWind = false;
                    strLabelResult = "(失败)";
                    m_nTaskResult[i] = 0;
                }
                else
                {
                    strOperation = "[00ff00]";
                    strLabelResult = "(完成)";
                    m_nTaskResult[i] = 1;
                }
            }
            else if (nGoalOperation == (int)ObejctCond.ObeObjOperation.LESS)
            {
                if (m_Scene.m_Counters[nGoalType] >= nGoalValue)
                {
                    strOperation = "[ff0000]";
                    m_bIsWind = false;
                    strLabelResult = "(失败)";
                    m_nTaskResult[i] = 0;
                }
                else
                {
                    strOperation = "[00ff00]";
                    strLabelResult = "(完成)";
                    m_nTaskResult[i] = 1;
                }
            }
            else if (nGoalOperation == (int)ObejctCond.ObeObjOperation.TIMELIMIT)
            {
                if (m_Scene.m_Player.m_nDeathCount > nGoalValue)
                {
                    strOperation = "[ff0000]";
                    m_bIsWind = false;
                    strLabelResult = "(失败)";
                    m_nTaskResult[i] = 0;
                }
                else
                {
                    strOperation = "[00ff00]";
                    strLabelResult = "(完成)";
                    m_nTaskResult[i] = 1;
                }
            }
            tempLabel = tempTransFrame.Find("condition" + (i + 1)).GetComponent<UILabel>();
            tempLabel.text = strOperation + m_nLevelItem.m_Road.m_szTaskTexts[i] + strLabelResult;
        }

        tempLabel = tempTransFrame.Find("time").GetComponent<UILabel>();
        tempLabel.text = "最终成绩: " + GetFlotString(m_Scene.m_RaceTime);

        tempLabel = tempTransFrame.Find("gold").GetComponentInChildren<UILabel>();
        // The gold label reads counter 1 of the scene.
        tempLabel.text = "" + m_Scene.m_Counters[1];

        tempSprite = tempTransFrame.Find("win").GetComponent<UISprite>();

        Transform tempResultBKFlag = m_nResultPanel.transform.Find("BK");

        if (m_bIsWind)
        {
            tempSprite.spriteName = "battle_sucess";
            SoundManger.playOneShot(Comm.Game_Sound_Sucess, 1);
            // The next button appears only on a win when a later level exists, which keeps
            // ResultPanel_NextBt_Event within the level list.
            if (m_Client.m_nPlayerBase.m_CurrentLevel < m_Client.m_nPlayerBase.m_LevelList.Count - 1)
                m_nResultPanel.transform.Find("Frame").Find("next").gameObject.SetActive(true);
            else
                m_nResultPanel.transform.Find("Frame").Find("next").gameObject.SetActive(false);
        }
        else
        {
            tempSprite.spriteName = "battle_fail";
            SoundManger.playOneShot(Comm.Game_Sound_Fail, 1);
            m_nResultPanel.transform.Find("Frame").Find("next").gameObject.SetActive(false);
            // On failure both background flags switch to the failure sprite and are resized to its
            // pixel size.
            tempResultBKFlag.Find("1").GetComponent<UISprite>().spriteName = "battle_flay_1";
            tempResultBKFlag.Find("1").GetComponent<UISprite>().MakePixelPerfect();
            tempResultBKFlag.Find("2").GetComponent<UISprite>().spriteName = "battle_flay_1";
            tempResultBKFlag.Find("2").GetComponent<UISprite>().MakePixelPerfect();
        }
        // Starts the reward walk from the first reward; it must follow the grading because
        // ShowTaskReward reads m_nTaskResult.
        m_nTaskRewardIndex = 0;
        ShowTaskReward();
    }

    /// <summary>
    /// 显示赛事任务提示
    /// </summary>
    public void TaskPrompt()
    {
        // Checks each task not yet announced against live counters. BIGGER is announced as done
        // once its counter reaches the value, LESS as failed once its counter reaches the value,
        // TIMELIMIT as failed once deaths exceed the value. When several trigger in one call, the
        // label keeps the last text and the timer restarts.
        for (int i = 0; i < m_nLevelItem.m_Road.m_nTasks.Length; ++i)
        {
            if (m_bIsWindTask[i] == 1)
                continue;
            int nGoalType = m_nLevelItem.m_Road.m_nTasks[i][0];
            int nGoalValue = m_nLevelItem.m_Road.m_nTasks[i][1];
            int nGoalOperation = m_nLevelItem.m_Road.m_nTasks[i][2];

            if (nGoalOperation == (int)ObejctCond.ObeObjOperation.BIGGER)
            {
                if (m_Scene.m_Counters[nGoalType] >= nGoalValue)
                {
                    m_nTaskPromptLable.gameObject.SetActive(true);
                    m_nTaskPromptLable.text = "[00FF00]" + m_nLevelItem.m_Road.m_szTaskTexts[i] + "(成功)";
                    m_bIsWindTask[i] = 1;
                    m_bIsTaskPrompt = true;
                    m_fTaskPromptTime = 0;
                }
            }
            else if (nGoalOperation == (int)ObejctCond.ObeObjOperation.LESS)
            {
                if (m_Scene.m_Counters[nGoalType] >= nGoalValue)
                {
                    m_nTaskPromptLable.gameObject.SetActive(true);
                    m_nTaskPromptLable.text = "[FF0000]" + m_nLevelItem.m_Road.m_szTaskTexts[i] + "(失败)";
                    m_bIsWindTask[i] = 1;
                    m_bIsTaskPrompt = true;
                    m_fTaskPromptTime = 0;
                }
            }
            else if (nGoalOperation == (int)ObejctCond.ObeObjOperation.TIMELIMIT)
            {
                if (m_Scene.m_Player.m_nDeathCount > nGoalValue)
                {
                    m_nTaskPromptLable.gameObject.SetActive(true);
                    m_nTaskPromptLable.text = "[FF0000]" + m_nLevelItem.m_Road.m_szTaskTexts[i] + "(失败)";
                    m_bIsWindTask[i] = 1;
                    m_bIsTaskPrompt = true;
                    m_fTaskPromptTime = 0;
                }
            }
        }
    }

    /// <summary>
    /// 显示完成任务协程延迟消除
    /// </summary>
    /// <returns></returns>
    IEnumerator TaskPromptCancle()
    {
        // Hides the prompt label four seconds after the coroutine is started.
        yield return new WaitForSeconds(4);
        m_nTaskPromptLable.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示任务奖励
    /// </summary>
    private void ShowTaskReward()
    {
        // Recursive walk: a reward whose task was not completed is skipped by advancing the index
        // and recursing; a completed one opens the window and waits for the get button. Reward i
        // pays for task i, so m_nTaskResult needs at least as many entries as there are rewards.
        if (m_nTaskRewardIndex < m_nLevelItem.m_Road.m_nRewards.Length)
        {
            if (m_nTaskResult[m_nTaskRewardIndex] == 1)
            {
                m_nTaskRewardWin.SetActive(true);
                int nreward_Type = m_nLevelItem.m_Road.m_nRewards[m_nTaskRewardIndex][0];
                int nreward_Value = m_nLevelItem.m_Road.m_nRewards[m_nTaskRewardIndex][1];
                // The reward type is 1-based into the item icon list, so type 1 uses icon 0.
                m_nTaskRewardWin.transform.Find("reward").GetComponentInChildren<UISprite>().spriteName = m_Client.m_PublicWin.m_strItemIcon[nreward_Type - 1];
                m_nTaskRewardWin.transform.Find("reward").GetComponentInChildren<UILabel>().text = nreward_Value.ToString();
                // The reward is saved as soon as the window opens, before the get button is
                // pressed.
                SaveReward(nreward_Type, nreward_Value);
            }
            else
            {
                m_nTaskRewardWin.SetActive(false);
                m_nTaskRewardIndex++;
                ShowTaskReward();
            }
        }
        else
        {
            // After the last reward, roads of map type 1 stop here; for others with popup order 1,
            // one random gift from m_n20RMBGift is offered if at least one task was completed.
            m_nTaskRewardWin.SetActive(false);
            //如果是主线关卡就返回
            if (m_nLevelItem.m_Road.m_nMapType == 1)
                return;
            if (m_Client.m_RunSdk.GetPopupOrder() == 1)
            {
                //礼包奖励
                for (int i = 0; i < m_nTaskResult.Length; ++i)
                {
                    if (m_nTaskResult[i] == 1)
                    {
                        int nIndex = m_Client.m_PublicWin.m_n20RMBGift[Random.Range(0, m_Client.m_PublicWin.m_n20RMBGift.Length)];
                        m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(nIndex);
                        m_Client.m_PublicWin.ShowGiftInfo();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 领取赛事奖励按扭
    /// </summary>
    /// <param name="weGo"></param>
    /// <param name="param"></param>
    private void Task_GetWardBt_Event(GameObject weGo, int param)
    {
        // Moves past the reward just shown, then shows the next one or finishes the walk.
        m_nTaskRewardIndex++;
        ShowTaskReward();
    }

    /// <summary>
    /// 存储奖励数目
    /// </summary>
    /// <param name="nTypes"></param>
    /// <param name="nGoal"></param>
    private void SaveReward(int nTypes, int nGoal)
    {
        // Six item types map to the missile slots 0–5. Gold and tips go through their own updates.
        // An unknown type changes nothing, but the saves still run.
        if (nTypes == (int)Rank.ItemType.ITEM_LDYQ)
            m_Client.m_nPlayerBase.m_ItemCount[0] += nGoal;
        else if (nTypes == (int)Rank.ItemType.ITEM_SDYQ)
            m_Client.m_nPlayerBase.m_ItemCount[1] += nGoal;
        else if (nTypes == (int)Rank.ItemType.ITEM_YQTH)
            m_Client.m_nPlayerBase.m_ItemCount[2] += nGoal;
        else if (nTypes == (int)Rank.ItemType.ITEM_YQKS)
            m_Client.m_nPlayerBase.m_ItemCount[3] += nGoal;
        else if (nTypes == (int)Rank.ItemType.ITEM_YQYC)
            m_Client.m_nPlayerBase.m_ItemCount[4] += nGoal;
        else if (nTypes == (int)Rank.ItemType.ITEM_YQZD)
            m_Client.m_nPlayerBase.m_ItemCount[5] += nGoal;
        else if (nTypes == (int)Rank.ItemType.ITEM_YB)
            m_Client.m_nPlayerBase.UseGold(nGoal);
        else if (nTypes == (int)Rank.ItemType.ITEM_DDDH)
            m_Client.m_nPlayerBase.UsePhysical(nGoal, 1);
        // Item counts and currency are both saved after every reward, whatever its type.
        m_Client.m_nPlayerBase.SaveItemCount();
        m_Client.m_nPlayerBase.SaveCurrency();
    }

    /// <summary>
    /// 退出不保存赛事按扭事件
    /// </summary>
    private void PasusPanel_ExitBt_Event(GameObject weGo, int param)
    {
        SoundManger.StopAllSounds();
        // Leaving from the pause panel costs the race's stamina, saved before leaving.
        m_Client.m_nPlayerBase.UsePhysical(-Comm.nStartGameNeedPhysical, 1);
        m_Client.m_nPlayerBase.SaveCurrency();
        m_Client.m_PublicWin.ShowCurrency();
        Battle_Exit();
    }

    /// <summary>
    /// 赛事结果面板按扭事件
    /// </summary>
    /// <param name="param"></param>
    private void ResultPanel_ExitBt_Event(GameObject weGo, int param)
    {
        // Leaves the race, then ShowGift may offer a gift.
        Battle_Exit();
        ShowGift();
    }

    /// <summary>
    /// 赛事结果面板重新赛事按扭事件
    /// </summary>
    private void ResultPanel_RestartBt_Event(GameObject weGo, int param)
    {
        SoundManger.playOneShot(Comm.Game_Sound_Btn, 1.0f);
        // Same teardown as Battle_Exit but without the music changes, then opens the item purchase
        // window so the same level can start again.
        Destroy(m_Client.m_MapObj);
        iTweenPath.ClearPathLines();
        m_Client.m_Camera.transform.parent.gameObject.SetActive(false);
        m_Client.ShowBuyItemWindow();
        m_Client.m_PublicWin.ShowPublic(true);
        ShowGift();

    }

    /// <summary>
    /// 结果面板下一关按扭事件
    /// </summary>
    private void ResultPanel_NextBt_Event(GameObject weGo, int param)
    {
        SoundManger.playOneShot(Comm.Game_Sound_Btn, 1.0f);
        Destroy(m_Client.m_MapObj);
        iTweenPath.ClearPathLines();
        // Raising the level index before leaving makes the next Start load the following level
        // item.
        m_Client.m_nPlayerBase.m_CurrentLevel += 1;
        m_Client.m_Camera.transform.parent.gameObject.SetActive(false);
        m_Client.ShowBuyItemWindow();
        m_Client.m_PublicWin.ShowPublic(true);
        ShowGift();
    }

    //格式化
    public static string GetFlotString(float secs)
    {
        // Formats seconds as mm:ss plus two decimals. For 75.456, 75 / 60 gives "01:", 75 % 60
        // gives "15", and the last three characters of "75.46" give ".46", so the result is
        // "01:15.46"; those three characters carry the current culture's decimal separator.
        string str = string.Empty;
        int miao = (int)(secs) / 60;
        if (miao < 10)
            str += "0" + (miao) + ":";
        else
            str += miao + ":";
        miao = (int)(secs) % 60;
        if (miao < 10)
            str += "0" + miao;
        else
            str += miao;
        string temp = secs.ToString("F2");
        str += temp.Substring(temp.Length - 3, 3);
        return str;
    }

    /// <summary>
    /// A popup order of 0 offers nothing. Map type 1 sets the gold flag and offers template 20.
    /// Other maps offer a random template from m_n20RMBGift.
    /// </summary>
    private void ShowGift()
    {
        if (m_Client.m_RunSdk.GetPopupOrder() == 0)
            return;
        if (m_nLevelItem.m_Road.m_nMapType == 1)
        {
            m_Client.m_PublicWin.m_bIsGoldGift = true;
            m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(20);
            m_Client.m_PublicWin.ShowGiftInfo();
        }
        else
        {
            int nIndex = m_Client.m_PublicWin.m_n20RMBGift[Random.Range(0, m_Client.m_PublicWin.m_n20RMBGift.Length)];
            m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(nIndex);
            m_Client.m_PublicWin.ShowGiftInfo();
        }
    }
}
