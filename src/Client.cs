/*
 * Runs the game's main program as a MonoBehaviour found through a static lookup, so other classes
 * reach it through GetInstance. Awake sets the application settings. Start finds the cameras and
 * UI anchor, builds the template managers and player data, and opens the first windows. Screens
 * are switched by destroying the current window prefab, loading a new one under the UI anchor and
 * swapping the script component by name. Update counts frames per second and handles a double
 * Escape.
 */
using UnityEngine;
using System;
using System.Collections;

///
////// 驾车游戏主程序 
///
public class Client : MonoBehaviour
{
    public static Client GetInstance()
    {
        return Singleton();
    }

    private static Client _instance;

    /// <summary>
    /// Unity, not user code, constructs this component; the constructor only prepares the shared
    /// random generator.
    /// </summary>
    private Client()
    {
        m_Random = new System.Random();
    }

    public static Client Singleton()
    {
        // Caches the first Client in the scene. When none exists, an error is logged and null is
        // returned, so the lookup is retried on later calls.
        if (!_instance)
        {
            _instance = FindObjectOfType(typeof(Client)) as Client;
            if (!_instance)
                Debug.LogError("Main单例失败");
        }
        return _instance;
    }

    #region  实例对象管理模块
    
    public RunSdk m_RunSdk;                                           //社区
    public Camera m_Camera;                                           //游戏摄像机
    public Camera m_UiCamera;                                         //UI摄像机   
    public GameObject m_UiAnchor;
    public float m_nRatio;
    public Camera  m_SceneCamera;
    public System.Random m_Random;
    public GameObject m_SceneRoot;                                             //当前场景
    public GameObject m_MapObj;
    public float m_nLeft;
    public float m_nTop;
    public float m_nEscape;
    public int   m_nEscapeCount;
    public GameObject m_CurrentWindow;
    public string m_strCurrentScriptName;
    
    public MainWin m_MainWin;                                          //开始窗口
    public SceneWin m_SceneWin;                                        //战斗窗口
    public PromptWin m_PromptWin;                                      //提示窗口
    public UIPublicWin m_PublicWin;                                    //公共窗口
    public UiMapWin m_MapWin;                                          //地图窗口
    public MotoChangeWin m_MotoChangeWin;                              //摩托车换肤窗口
    public UiBuyItemWin m_BuyItemWin;                                  //道具买卖窗口
    public GameObject m_LoadWin;                                       //加载资源界面

    public RoadTemplateManager m_RoadTemplateManager;
    public ItemTemplateManager m_ItemManager;
    public MotoTemplateManager m_MotoTemplateManager;
    public GiftTemplateManager  m_GiftEemplateManger;
    public int m_nGoldCount;
    public int m_nNitrogenCount;
    public PlayerBase m_nPlayerBase; //玩家信息
    
    #endregion

    #region  Unity函数

    public void Awake()
    {
        __init();
    }
    
    void Start()
    {
        __Init();
    }

    private float currTime;
    public int m_nFPS;
    public int m_nCount;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            m_nEscapeCount++;
        }

        // The first Escape starts a 1.5 second window. A second press inside it asks the SDK to
        // exit, and if ExitGame returns 0 the game's own exit window is shown. Both counters reset
        // after the second press or once the window runs out.
        if (m_nEscapeCount > 0)
        {
            m_nEscape += Time.deltaTime;
            if (m_nEscape < 1.5f)
            {
                if (m_nEscapeCount >= 2)
                {
                    if (m_RunSdk.ExitGame() == 0)
                    {
                        m_PublicWin.ShowExitWin();
                    }
                    m_nEscapeCount = 0;
                    m_nEscape = 0;
                }
            }
            else
            {
                m_nEscapeCount = 0;
                m_nEscape = 0;
            }
        }

        m_nCount++;
        // Counts frames over each second of real time, so m_nFPS holds the previous second's frame
        // count and does not depend on the time scale.
        if (Time.realtimeSinceStartup - currTime >= 1)
        {
            currTime = Time.realtimeSinceStartup;
            m_nFPS  = m_nCount;
            m_nCount = 0;
        }
    }

    //在Application.Quit()后调用，在所有的Update调用后
    void OnApplicationQuit()
    {

    }
    #endregion

    #region 脚本管理接口
    /// <summary>
    /// 添加UI
    /// </summary>
    /// <param name="">script name</param>
    public void AddScript(string name)
    {
        // Only scripts added here are remembered, so the ShowXWindow methods remove them on the
        // next switch. Scripts added through AddOtherScript stay.
        m_strCurrentScriptName   = name;
        m_UiAnchor.AddComponent(name);
    }

    /// <summary>
    /// 添加UI
    /// </summary>
    /// <param name="">script name</param>
    public void AddOtherScript(string name)
    {
        m_UiAnchor.AddComponent(name);
    }

    /// <summary>
    /// 移除UI
    /// </summary>
    /// <param name="">script name</param>
    public void RemoveScript(string name)
    {
        if (name != string.Empty)
        {
            UnityEngine.Object.Destroy(m_UiAnchor.GetComponent(name));
        }
    }

    /// <summary>
    /// 加载窗口
    /// </summary>
    /// <param name="">预制件的名字、GameObject</param>
    public GameObject LoadWindow(string name)
    {
        GameObject kPrefab = (GameObject)Resources.Load("Windows/" + name); 
        GameObject kWindow = (GameObject)GameObject.Instantiate(kPrefab);

        // Naming the instance after its prefab lets UnloadWindow find it with GameObject.Find,
        // which only finds active objects.
        kWindow.name                 = name;
        kWindow.transform.parent     = m_UiAnchor.transform;
        kWindow.transform.localPosition = new Vector3(0f, 0f, 0f);
        kWindow.transform.localScale = new Vector3(1f, 1f, 1f);
        return kWindow;
    }

    public void UnloadWindow(string name)
    {
        GameObject kWindow = GameObject.Find(name);
        if(kWindow != null)
        {
            NGUITools.Destroy(kWindow);
        }

        kWindow = null;
    } 

    /// <summary>
    /// Only one window is current. The previous one is deactivated and destroyed before the new one
    /// loads, which is why shared panels are loaded with LoadWindow directly.
    /// </summary>
    public void ShowWindow(string winName)
    {
        if(m_CurrentWindow != null)
        {
            m_CurrentWindow.SetActive(false);
            NGUITools.Destroy(m_CurrentWindow);
        }     
        m_CurrentWindow = LoadWindow(winName);
    }
    public void ShowMainWindow()
    {
        // The script is removed first, while m_strCurrentScriptName still holds the old name;
        // AddScript then overwrites it.
        RemoveScript(m_strCurrentScriptName);
        ShowWindow("MainPanel");
        AddScript("MainWin");
    }
    public void ShowMapWindow()
    {
        RemoveScript(m_strCurrentScriptName);
        ShowWindow("MapPanel");
        AddScript("UiMapWin");
    }
    public void ShowMotoChangerWindow()
    {
        RemoveScript(m_strCurrentScriptName);
        ShowWindow("MotoChangePanel");
        AddScript("MotoChangeWin");
    }

    public void ShowBuyItemWindow()
    {
        RemoveScript(m_strCurrentScriptName);
        ShowWindow("BuyItemPanel");
        AddScript("UiBuyItemWin");
    }
    public void ShowBattleWindow()
    {
        RemoveScript(m_strCurrentScriptName);
        ShowWindow("SceneWin");
        AddScript("SceneWin");
    }
    #endregion

    /// <summary>
    /// 屏幕碰撞效果
    /// </summary>
    public void ScreenVibration()
    {
        Hashtable _Hash = new Hashtable();
        // Shakes the UI anchor by up to 20 units on y for 0.3 seconds, in local space.
        Vector3   _OPos = new Vector3(0,20,0);
        _Hash.Add("amount", _OPos);
        _Hash.Add("easeType", iTween.EaseType.easeInOutQuad);
        _Hash.Add("time", 0.3f);
        _Hash.Add("islocal", true);
        iTween.ShakePosition(m_UiAnchor, _Hash);
    }        
    void OnGUI()
    {
    }
    #region NGUI接口

    /// <summary>
    /// 初始化
    /// </summary>
    public void __init()
    {
        Application.runInBackground = true;
        Screen.sleepTimeout           = SleepTimeout.NeverSleep;
        // Keeps running in the background, keeps the screen awake and caps the frame rate at 30.
        Application.targetFrameRate   = 30;

        m_SceneRoot = GameObject.Find("Scene Root");
    }
    void __Init()
    {
        m_Camera          = GameObject.Find("Main Camera").GetComponent<Camera>();
        // The main camera's parent is switched off at start-up.
        m_Camera.transform.parent.gameObject.SetActive(false);
        
        GameObject uiRoot = GameObject.Find("UI Root");
        UIRoot uIRoot     = uiRoot.GetComponent<UIRoot>();
        // Converts screen pixels to UI units. With an active height of 640 on a 1280-pixel screen
        // the ratio is 0.5. m_nLeft is then minus half the screen width in UI units, and m_nTop
        // sits 28% of the screen height above the center, 179.2 here.
        m_nRatio          = ((float)uIRoot.activeHeight / (float)Screen.height);
        m_nLeft  = -Screen.width * 0.5f * m_nRatio;
        m_nTop   = (Screen.height * 0.5f - Screen.height * 0.22f) * m_nRatio;

        m_UiAnchor        = GameObject.Find("Anchor");                                  //ngui里面的窗口节点     
        m_UiCamera        = GameObject.Find("Camera").GetComponent<Camera>();           //UI摄像机  游戏主摄像机的一个子对象

        //遍历目录文件
        m_RoadTemplateManager = new RoadTemplateManager();
        // Each template manager's Create runs here, before the player data and any window is
        // loaded.
        m_RoadTemplateManager.Create();

        m_ItemManager = new ItemTemplateManager();
        m_ItemManager.Create();

        m_MotoTemplateManager = new MotoTemplateManager();
        m_MotoTemplateManager.Create();

        m_GiftEemplateManger  = new GiftTemplateManager();
        m_GiftEemplateManger.Create();
        
        m_nPlayerBase = new PlayerBase();
        m_nPlayerBase.Init();

        // The loading panel is created hidden. It, the public panel and the prompt panel are
        // loaded outside ShowWindow, so switching screens does not destroy them.
        m_LoadWin = LoadWindow("LoadPanel");
        m_LoadWin.SetActive(false);

        LoadWindow("UIPublicPanel");
        AddOtherScript("UIPublicWin");

        LoadWindow("PromptWin");
        AddOtherScript("PromptWin");

        // MainPanel is shown last through ShowWindow and AddScript. That makes it the current
        // window and script, which the first screen switch replaces.
        ShowWindow("MainPanel");
        AddScript("MainWin");

    }
    #endregion
}
