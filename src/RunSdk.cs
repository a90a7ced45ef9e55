/*
 * Bridges the game to the Android activity that hosts it. When Start runs, InitJava registers this
 * component as Client.Singleton().m_RunSdk and fetches UnityPlayer.currentActivity. Every other
 * method then forwards to a Java method of the same name on that object. The query methods catch
 * any exception and return a default, so they still answer before Start or when the Java call
 * fails. Purchases go out through Order with an item type, and OrderBack takes a "result,itemId"
 * string that HandleOrderBack parses and passes to the prompt and public windows.
 */
using System;
using UnityEngine;

public class RunSdk : MonoBehaviour {
    private AndroidJavaClass m_JavaClass; //c#调用JAVA类

    private AndroidJavaObject m_JavaObject; //c#调用JAVA类中的实例对象
    /// <summary>
    /// 初始化JAVA类和实例对象
    /// </summary>
    private void InitJava() {
        // Registering comes first, so Client can reach this bridge even if the Java lookups below
        // throw.
        Client.Singleton().m_RunSdk = this;

        //通过类名找到JAVA类
        m_JavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //找到JAVA类中的实例对象
        m_JavaObject = m_JavaClass.GetStatic<AndroidJavaObject>("currentActivity");
    }
    //获得必要的打包类型
    public int GetRunType() {
        // Any failure is caught and leaves the default 0, including a null m_JavaObject before
        // Start.
        int ret = 0;
        try {
            ret = m_JavaObject.Call<int>("GetRunType");
        }
        catch (Exception ex) {
        }
        return ret;
    }
    //获得公司的信息
    public string GetCompanyDesc() {
        return ReadCompanyDesc();
    }
    public string ReadCompanyDesc() {
        // The built-in text is returned only when the Java call throws; otherwise the Java string
        // replaces it.
        string ret = "游戏名称：暴力摩托2015\n应用类型：赛车竞速\n游戏公司：样例游戏工作室\n客服电话：4000000000";
        try {
            ret = m_JavaObject.Call<string>("GetCompanyDesc");
        }
        catch (Exception ex) {
            return ret;
        }
        return ret;
    }
    // 获得手机类型（列表1）
    public int GetPhoneType() {
        int ret = 0;
        try {
            ret = m_JavaObject.Call<int>("GetPhoneType");
        }
        catch (Exception ex) {
        }
        return ret;
    }
    // 获得弹出界面的顺序（列表1）
    public int GetPopupOrder() {
        // Unlike the other queries, this defaults to 1 when the Java call fails.
        int ret = 1;
        try {
            ret = m_JavaObject.Call<int>("GetPopupOrder");
        }
        catch (Exception ex) {
        }
        return ret;
    }
    // 获得是否有游戏大厅（列表1）
    public int GetMoreGame() {
        int ret = 0;
        try {
            ret = m_JavaObject.Call<int>("GetMoreGame");
        }
        catch (Exception ex) {
        }
        return ret;
    }
    /// <summary>
    /// 支付请求
    /// </summary>
    /// <param name="type"></param>
    public void Order(int type) {
        RequestOrder(type);
    }
    public void RequestOrder(int type) {
        Debug.Log("支付请求: " + type);
        // This call is not wrapped, so a Java failure or a null m_JavaObject reaches the caller as
        // an exception.
        m_JavaObject.Call("Order", type);
    }
    /// <summary>
    /// //支付回调
    /// </summary>
    /// <param name="data"></param>
    public void OrderBack(string data) {
        HandleOrderBack(data);
    }
    public void HandleOrderBack(string data) {
        Debug.Log("支付回调: " + data);
        // The input must look like "result,itemId". For example, "1,12" gives result 1 and itemId
        // 12. A missing comma or a non-number makes the indexing or int.Parse throw, and nothing
        // here catches it.
        var parts = data.Split(',');
        int result = int.Parse(parts[0]);
        int itemId = int.Parse(parts[1]);
        Debug.Log(result);
        Debug.Log(itemId);
        // Result 0 only shows the prompt; any other result also passes itemId to BuyItemBack.
        if (result == 0) {
            Client.Singleton().m_PromptWin.ShowConfirm("", null);
        }
        else {
            Client.Singleton().m_PromptWin.ShowConfirm("", null);
            Client.Singleton().m_PublicWin.BuyItemBack(itemId);
        }
    }
    /// <summary>
    /// 更多游戏（列表1）
    /// </summary>
    public void MoreGame() {
        OpenMoreGame();
    }
    public void OpenMoreGame() {
        try {
            m_JavaObject.Call("MoreGame");
        }
        catch (Exception ex) {
            Debug.LogError(ex.ToString());
        }
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    public int ExitGame() {
        int ret = 0;
        try {
            // Returns the Java answer, or 0 after logging if the call throws. The game is not quit
            // here; OnExitGame does that.
            ret = m_JavaObject.Call<int>("ExitGame");
        }
        catch (Exception ex) {
            Debug.LogError(ex.ToString());
        }
        return ret;
    }
    public void OnExitGame() {
        QuitGame();
    }
    public void QuitGame() {
        Application.Quit();
    }
    /// <summary>
    /// 启动时初始化
    /// </summary>
    private void Start() {
        // Until this runs, the Java handles are null and every call falls back to its default or
        // throws.
        InitJava();
    }
}
