/*
 * Runs the shared top bar and shop popups: gold and stamina counters, a stamina countdown, a
 * return button, a shop with gold, stamina and gift tabs, gift detail popups, an item tip and an
 * exit dialog. Awake registers this component on the client singleton, and Start finds every child
 * by its path under "UIPublicPanel", wires the click handlers, fills each list from gift
 * templates, hides all popups and may open the free gift. Most buttons first set the shared
 * m_nGiftTemplate, then either show it with ShowGiftInfo or call RequestOrder. Purchase results
 * come back through BuyItemBack, which closes the open popup, grants the contents with GetGift and
 * runs follow-ups chosen by SDK id or m_nGiftType.
 */
using UnityEngine;

public class UIPublicWin : MonoBehaviour {
	//客户端实例
	private Client m_Client;
	//公共界面对象
	private GameObject m_Win;
	//金币Lable
	public UILabel m_GoldLabel;
	//钻石Label
	public UILabel m_DiamondLabel;
	//体力Label
	public UILabel m_PhysiclLabel;
	//体力刷新时间Label
	public UILabel m_PhysiclTimeLabel;
	//返回按钮
	public GameObject m_ReturnBtn;
	//当前摩托名称
	public UILabel m_MotoNameLabel;
	//主界面旗子
	public GameObject m_MainFlag;
	//购买商城界面对象
	public GameObject m_ShopWin;
	//金币购买界面对象
	public GameObject m_BuyGoldWin;
	//体力购买界面对象
	public GameObject m_PhysicalWin;
	//礼包购买界面对象
	public GameObject m_GilfWin;
	//大型商城购买礼包界面
	public GameObject m_GiftInfoWin;
	//小型商城购买礼包界面
	public GameObject m_GiftInfoSmallWin;
	//当前礼包模板
	public GiftTemplate m_nGiftTemplate;
	//当前礼包类型
	public int m_nGiftType;
	//购买金币界面
	public GameObject m_GoldGiftWin;
	//购买体力界面
	public GameObject m_PhysicalGiftWin;
	//商城购买的当前界面
	public int m_nWinIndex;
	//背景对象
	public GameObject m_BackObj;
	//基本信息对象
	public GameObject m_BaseInfoObj;
	//退出界面对象
	public GameObject m_ExitWin;
	//提示界面
	public GameObject m_TipWind;
	/// <summary>
	/// Filled by ShowTip from m_strItemName and m_strItemDes at index id - 1.
	/// </summary>
	public UILabel m_TipNameLabel;
	public UILabel m_TipDesLabel;
	//礼包
	public GameObject m_GiftObj;
	//购买按钮文字
	public string m_nBtnName;
	//是否是摩托车商店购买金币
	public bool m_bIsMotoGold;
	//是否是谈购买金币礼包
	public bool m_bIsGoldGift;
	//计时器
	private float m_nLastTime;
	/// <summary>
	/// Gift id picked at random from m_n20RMBGift by IsShowGiftBtn; Main_ShowGiftBt_Event opens
	/// this id and then picks the next one.
	/// </summary>
	private int m_nGiftId;
	//金币ID
	public int[] m_nGoldID = {10,11,12};
	//体力ID
	public int[] m_nPhysicalID = {7,8,9};
	//礼包ID
	public int[] m_nGiftID = { 19, 15, 18, 14, 17, 16, 13, 5, 6 };
	//20RMB礼包
	public int[] m_n20RMBGift = {7, 10, 19};
	//10RMB礼包
	public int[] m_n10RMBGift = {18, 19};
	//免费礼包
	public int m_nFreeGiftID = 1;
	
	//道具信息
	public string[] m_strItemName = {"导弹", "技巧手套", "开局冲刺", "双倍气缸", "爆发增速","润滑套件","金币", "体力","蓝宝龙300", "川崎忍者", "体力上限" };
	/// <summary>
	/// Parallel to m_strItemName and m_strItemIcon: a gift content type t (1 to 11) reads index t -
	/// 1. GetGift uses the same numbering: 1-6 are item counts, 7 gold, 8 stamina, 9 and 10
	/// motorbikes, 11 stamina cap.
	/// </summary>
	public string[] m_strItemDes = { "摧毁前方障碍物", "增加武器拾取成功率", "开局快速冲刺一段时间", "单局内氮气储量翻倍", "增加摩托能达到的最大速度","增加摩托的加速能力", "游戏货币,可购买道具", "进入关卡的能量", "蓝宝龙300摩托车", "川崎忍者摩托车", "增加体力上限" };
	/// <summary>
	/// Sprite names for ShowGiftInfo's slots, indexed by content type minus one; for example, type
	/// 7 reads index 6.
	/// </summary>
	public string[] m_strItemIcon = { "daodan","jiqiao","chongci","danqitubiao","addspeed1","addspeed2","jinbitubiao1","tilitubiao","Moto2","Moto3","tilitubiao" };
	//礼包界面礼包对象
	public Transform[] m_nGiftObjList = new Transform[9];

	/// <summary>
	/// Runs before any Start, so other scripts can reach this component through
	/// m_Client.m_PublicWin as soon as their own Start runs.
	/// </summary>
	void Awake() {
		m_Client = Client.GetInstance();
		m_Client.m_PublicWin = this;
	}
	
	// Use this for initialization
	void  Start (){
		// Both flags start false; the return-button flow and other windows set them later to
		// change how closing and purchase callbacks behave.
		m_bIsGoldGift = false;
		m_bIsMotoGold = false;

		// The caption chosen here is written onto every buy button by the Show* methods called
		// later in Start, so it has to be set before them.
		if (m_Client.m_RunSdk.GetRunType() == 1) {
			m_nBtnName = "立即获取";
				} else {
			m_nBtnName = "一键购买";
				}
		//开始播放背景音乐
		SoundManger.playMusic(Comm.Game_Music_bg,true,0.4f);
		//初始化计时器
		m_nLastTime = 0;
		//初始化购买界面
		m_nWinIndex = 0;
		//初始化主界面对象
		m_Win = GameObject.Find("UIPublicPanel");
		//初始化金币Label
		m_GoldLabel = m_Win.transform.Find("Info").Find("gold").GetComponentInChildren<UILabel>();
		//初始化体力Label
		m_PhysiclLabel = m_Win.transform.Find("Info").Find("Physical").Find("count").GetComponent<UILabel>();
		//初始化体力刷新时间Label
		m_PhysiclTimeLabel = m_Win.transform.Find("Info").Find("Physical").Find("time").GetComponent<UILabel>();
		//初始化返回按钮
		m_ReturnBtn = m_Win.transform.Find("Info").Find("Return").gameObject;
		//主界面的摩托车名称
		m_MotoNameLabel = m_Win.transform.Find("Info").Find("name").GetComponent<UILabel>();
		//初始化购买界面对象
		m_ShopWin = m_Win.transform.Find("ShopPanel").gameObject;
		//初始化购买金币界面
		m_BuyGoldWin = m_ShopWin.transform.Find("GoldList").Find("List").Find("goldWin").gameObject;
		//初始化购买体力界面
		m_PhysicalWin = m_ShopWin.transform.Find("GoldList").Find("List").Find("physicalWin").gameObject;
		//初始化礼包界面
		m_GilfWin = m_ShopWin.transform.Find("GoldList").Find("List").Find("giftWin").gameObject;
		//初始化购买礼包界面
		m_GiftInfoWin = m_Win.transform.Find("GiftInfo").gameObject;
		//初始化小型购买礼包界面
		m_GiftInfoSmallWin = m_Win.transform.Find("SmallGiftInfo").gameObject;
		//初始化购买金币界面
		m_GoldGiftWin = m_Win.transform.Find("GoldGift").gameObject;
		//初始化购买体力界面
		m_PhysicalGiftWin = m_Win.transform.Find("PhysicalGift").gameObject;
		//初始化背景对象
		m_BackObj = m_Win.transform.Find("bk").gameObject;
		//初始化基本信息对象
		m_BaseInfoObj = m_Win.transform.Find("Info").gameObject;
		//初始化主角移动背景旗子
		m_MainFlag = m_Win.transform.Find("Info").Find("Main_flag").gameObject;
		//初始化推出界面对象
		m_ExitWin = m_Win.transform.Find("Exit").gameObject;
		//初始化提示界面
		m_TipWind = m_Win.transform.Find("TipWind").gameObject;
		//初始化提示道具名称
		m_TipNameLabel = m_TipWind.transform.Find("name").GetComponent<UILabel>();
		//初始化提示道具内容
		m_TipDesLabel = m_TipWind.transform.Find("des").GetComponent<UILabel>();
		//初始化礼包对象
		m_GiftObj = m_Win.transform.Find("Info").Find("gift").gameObject;
		//初始化礼包内容
		for (int i = 0; i < m_nGiftObjList.Length; i++)
		{
			// Slots are found by name "Item0" to "Item8". The array length of 9 matches m_nGiftID,
			// and ShowGiftPanel pairs slot i with m_nGiftID[i].
			m_nGiftObjList[i] = m_GilfWin.transform.Find("Item" + i);
		}
		//初始化玩家拥有的货币
		ShowCurrency();
		//初始化各种事件
		WinEvent();
		//初始化购买金币界面
		ShowBuyGoldPanel();
		//初始化购买体力界面
		ShowPhysicalPanel();
		//初始化礼包界面
		ShowGiftPanel();
		//初始化金币礼包界面
		ShowGoldGiftWin();
		//初始化体力礼包界面
		ShowPhysicalGiftWin();
		//初始化购买金币界面
		m_BuyGoldWin.SetActive(false);
		//初始化购买界面
		m_ShopWin.SetActive(false);
		//初始化礼包界面
		m_GilfWin.SetActive(false);
		//初始化体力界面
		m_PhysicalWin.SetActive(false);
		//初始化购买礼包界面
		m_GiftInfoWin.SetActive(false);
		//初始化金币礼包界面
		m_GoldGiftWin.SetActive(false);
		//初始化体力礼包界面
		m_PhysicalGiftWin.SetActive(false);
		//初始化退出界面
		m_ExitWin.SetActive(false);
		//初始化提示界面
		m_TipWind.SetActive(false);
		//初始化小型礼包界面
		m_GiftInfoSmallWin.SetActive(false);
		//如果是第一次玩游戏，跳到礼包界面，显示新手礼包
		IsShowFreeGift();
		//判断是否显示礼包
		IsShowGiftBtn();
	}
	
	// Update is called once per frame
	void Update () {
		// Uses real time, so the countdown keeps ticking while timeScale is changed. Because
		// m_nLastTime starts at 0, the first refresh happens once a second has passed since
		// startup.
		if(Time.realtimeSinceStartup - m_nLastTime >= 1)
		{
			//更新计时器
			m_nLastTime = Time.realtimeSinceStartup;
			//刷新体力时间
			ShowPhysiclTime();
		}
	}
	//显示玩家拥有的货币
	public void ShowCurrency()
	{
		// The counters read, for example, "1200" for gold and "3/10" for stamina (current/max).
		m_GoldLabel.text = "" + m_Client.m_nPlayerBase.m_Gold;
		m_PhysiclLabel.text = "" + m_Client.m_nPlayerBase.m_PhysiclCount +"/"+m_Client.m_nPlayerBase.m_MaxPhysicl;
	}
	//显示当前摩托车名称
	public void ShowMotoName(MotoItem motoItem)
	{
		// Reads the name from the MotoItem's m_Moto template.
		m_MotoNameLabel.text = motoItem.m_Moto.m_szName;
	}
	//监听事件
	private void WinEvent()
	{
		//监听返回按钮
		m_Win.transform.Find("Info").Find("Return").GetComponent<UIGameEvent>().onClick = UIPublic_ReturnBt_Event;
		//监听金币购买界面按钮
		m_Win.transform.Find("Info").Find("gold").Find("add").GetComponent<UIGameEvent>().onClick = UIPublic_GoldBt_Event;
		//监听体力购买界面按钮
		m_Win.transform.Find("Info").Find("Physical").Find("add").GetComponent<UIGameEvent>().onClick = UIPublic_PhysicalBt_Event;
		//监听商城关闭按钮
		m_ShopWin.transform.Find("GoldList").Find("Close").GetComponent<UIGameEvent>().onClick = BuyGold_CloseBt_Event;
		//监听体力购买界面显示
		m_ShopWin.transform.Find("GoldList").Find("physical").GetComponent<UIGameEvent>().onClick = ShopPanel_PhysicalBt_Event;
		//监听礼包购买界面显示
		m_ShopWin.transform.Find("GoldList").Find("gift").GetComponent<UIGameEvent>().onClick = ShopPanel_GiftBt_Event;
		//监听金币购买界面按钮
		m_ShopWin.transform.Find("GoldList").Find("Gold").GetComponent<UIGameEvent>().onClick = ShopPanel_GoldBt_Event;
		//监听大型礼包购买界面按钮
		m_GiftInfoWin.transform.Find("Info").Find("Buy").GetComponent<UIGameEvent>().onClick = GiftWin_BuyBt_Event;
		// The large and small gift popups share GiftWin_BuyBt_Event for buying, but each has its
		// own close handler.
		m_GiftInfoWin.transform.Find("Info").Find("Close").GetComponent<UIGameEvent>().onClick = GiftWin_CloseBt_Event;
		//监听小型礼包购买界面按钮
		m_GiftInfoSmallWin.transform.Find("Info").Find("Buy").GetComponent<UIGameEvent>().onClick = GiftWin_BuyBt_Event;
		// The small popup's close handler leaves m_bIsGoldGift as it is, unlike the large one.
		m_GiftInfoSmallWin.transform.Find("Info").Find("Close").GetComponent<UIGameEvent>().onClick = GiftSamll_CloseBt_Event;
		//监听购买金币界面按钮
		m_GoldGiftWin.transform.Find("Info").Find("Buy").GetComponent<UIGameEvent>().onClick = GoldGift_BuyBt_Event;
		// The gold and stamina popups read their ids from the first entry of m_nGoldID and
		// m_nPhysicalID, not from m_nGiftTemplate.
		m_GoldGiftWin.transform.Find("Info").Find("Close").GetComponent<UIGameEvent>().onClick = GoldGift_ClostBt_Event;
		//监听体力购买界面按钮
		m_PhysicalGiftWin.transform.Find("Info").Find("Buy").GetComponent<UIGameEvent>().onClick = PhysicalGift_BuyBt_Event;
		m_PhysicalGiftWin.transform.Find("Info").Find("Close").GetComponent<UIGameEvent>().onClick = PhysicalGift_ClostBt_Event;
		//退出界面按钮
		m_ExitWin.transform.Find("ExitWinPart").Find("ExitOk").GetComponent<UIGameEvent>().onClick = Exit_OkBt_Event;
		// Cancel undoes the pause that ShowExitWin set.
		m_ExitWin.transform.Find("ExitWinPart").Find("ExitCancel").GetComponent<UIGameEvent>().onClick = Exit_CancleBt_Event;
		//提示界面按钮
		m_TipWind.transform.Find("bk").GetComponent<UIGameEvent>().onClick = Tip_CloseBt_Event;
		//礼包按钮事件
		m_GiftObj.GetComponent<UIGameEvent>().onClick = Main_ShowGiftBt_Event;
	}
	
	//显示退出界面
	public void ShowExitWin()
	{
		// The guard makes repeated calls open the dialog and set the pause only once.
		if (!m_ExitWin.activeSelf)
		{
			m_ExitWin.SetActive(true);
			//暂停游戏
			if (m_Client.m_SceneWin != null)
			{
				// Pausing is only possible while a scene window exists; on menu screens only the
				// dialog opens.
				m_Client.m_SceneWin.m_bIsPase = true;
			}
		}
	}
	//ok点击推出游戏
	public void Exit_OkBt_Event(GameObject obj, int index)
	{
		// Quits the player; in the Unity editor this call has no effect.
		Application.Quit();
	}
	//返回按擦卡点击，关闭退出界面
	public void Exit_CancleBt_Event(GameObject obj, int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn,1f);
		// Hides the exit dialog; the pause is cleared only if a scene window exists.
		m_ExitWin.SetActive(false);
		//取消游戏暂停
		if (m_Client.m_SceneWin != null)
		{
			m_Client.m_SceneWin.m_bIsPase = false;
		}
	}
	//返回按钮点击事件
	private void UIPublic_ReturnBt_Event(GameObject obj, int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn, 1f);
		// Behaviour depends on the name of the current screen script. From the map, it goes back
		// to the main window and offers gift 20. From the item-buying screen, it goes back to the
		// map and may offer a timed paid gift.
		if (m_Client.m_strCurrentScriptName == "UiMapWin")
		{
			m_Client.ShowMainWindow();
			// Marks the gold-priced gift flow. GoldGift_ClostBt_Event and BuyItemBack check this
			// flag to restore template 20 and keep the large popup open.
			m_bIsGoldGift = true;
			// GiftWin_BuyBt_Event charges template 20 in gold instead of sending an SDK order.
			m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(20);
			ShowGiftInfo();
		}
		else if (m_Client.m_strCurrentScriptName == "UiBuyItemWin")
		{
			m_Client.ShowMapWindow();
			// With run type 0, the player returns to the map with no gift offered.
			if (m_Client.m_RunSdk.GetRunType() == 0) {
				return;
			}
			int giftId;
			// Between 8:00 and 17:59 it picks from m_n10RMBGift ({18, 19}), otherwise from
			// m_n20RMBGift ({7, 10, 19}). Random.Range with int bounds excludes the upper one, so
			// every index is valid.
			if(m_Client.m_PublicWin.GetDateType() == 1){
				giftId =  m_Client.m_PublicWin.m_n10RMBGift[Random.Range(0, m_Client.m_PublicWin.m_n10RMBGift.Length)];
			}else{
				giftId =  m_Client.m_PublicWin.m_n20RMBGift[Random.Range(0, m_Client.m_PublicWin.m_n20RMBGift.Length)];
			}
			m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(giftId);
			m_Client.m_PublicWin.ShowGiftInfo();
		}
	}
	//金币按钮点击事件
	public void UIPublic_GoldBt_Event(GameObject obj, int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn,1f);
		// The popup's own buy button reads m_nGoldID[0] again. Setting the template here lets
		// BuyItemBack match the returned SDK id directly.
		m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(m_nGoldID[0]);
		m_GoldGiftWin.SetActive(true);
	}
	//体力按钮点击事件
	public void UIPublic_PhysicalBt_Event(GameObject obj, int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn,1f);
		// Works the same way as the gold button above, using the first stamina id.
		m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(m_nPhysicalID[0]);
		m_PhysicalGiftWin.SetActive(true);
	}
	//显示返回按钮,区分是在主界面还是店铺界面
	public void ShowReturnBtn()
	{
		// On the main screen the flag replaces the return button; on every other screen the return
		// button is shown.
		if (m_Client.m_strCurrentScriptName == "MainWin")
		{
			m_ReturnBtn.SetActive(false);
			//没有后退按钮时显示旗子
			m_MainFlag.SetActive(true);
		}
		else
		{
			m_ReturnBtn.SetActive(true);
			m_MainFlag.SetActive(false);
		}
	}
	//是否显示公共界面
	public void ShowPublic(bool flag)
	{
		// Hiding keeps m_Win active and turns off only the info bar and background. Showing picks
		// a new random gift again through IsShowGiftBtn.
		if(flag) {
			m_Win.SetActive(true);
			m_BaseInfoObj.SetActive(true);
			//主界面
			m_BackObj.SetActive(true);
			IsShowGiftBtn();
		}else{
			m_BaseInfoObj.SetActive(false);
			m_BackObj.SetActive(false);
		}
	}
	
	//购买界面关闭按钮点击事件
	public void BuyGold_CloseBt_Event(GameObject obj, int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn, 1f);
		m_ShopWin.SetActive(false);
		// Closes the shop and its gold list; the stamina and gift lists keep their state until a
		// tab is clicked.
		m_BuyGoldWin.SetActive(false);
	}
	//显示金币购买界面
	public void ShowBuyGoldPanel()
	{
		// Fills slots Item0 to Item2 in m_nGoldID order. Each buy button stores its slot index in
		// m_nIndex, and BuyGold_BuyBt_Event receives it back to look up the same id.
		Transform item = null;
		UILabel name = null;
		UISprite icon = null;
		UIGameEvent buyBtn = null;
		GiftTemplate giftTemplate = null;
		for (int i = 0; i < m_nGoldID.Length; i++)
		{
			giftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(m_nGoldID[i]);
			item = m_BuyGoldWin.transform.Find("Item" + i);
			name = item.Find("name").GetComponent<UILabel>();
			name.text = giftTemplate.m_Name;
			name = item.Find("price").GetComponent<UILabel>();
			name.text = "现仅需" + giftTemplate.m_PayCount + "元";
			name = item.Find("Count").GetComponent<UILabel>();

			// For gift 10 the count label shows fixed text; every other gold gift shows its
			// template text.
			if(giftTemplate.m_GiftID == 10){
				name.text = "10W金币";
			}else{
				name.text = giftTemplate.m_Text;
			}

			icon = item.Find("Flag").GetComponent<UISprite>();
			icon.spriteName = giftTemplate.m_TagName;
			icon = item.Find("Sprite").GetComponent<UISprite>();
			icon.spriteName = giftTemplate.m_Decorate;
			buyBtn = item.Find("Buy").GetComponent<UIGameEvent>();
			buyBtn.onClick = BuyGold_BuyBt_Event;
			// The click handler gets this index, so the slot order here must match m_nGoldID.
			buyBtn.m_nIndex = i;
			buyBtn.GetComponentInChildren<UILabel>().text = m_nBtnName;
		}
	}
	//显示体力购买界面
	public void ShowPhysicalPanel()
	{
		Transform item = null;
		UILabel name = null;
		UISprite icon = null;
		UIGameEvent buyBtn = null;
		GiftTemplate giftTemplate = null;
		for (int i = 0; i < m_nPhysicalID.Length; i++)
		{
			giftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(m_nPhysicalID[i]);
			item = m_PhysicalWin.transform.Find("Item" + i);
			name = item.Find("name").GetComponent<UILabel>();
			// The name uses the quantity of the first content entry. Gift 9 reads as a stamina cap
			// increase and the other ids as stamina restored, e.g. "恢复30体力" for a quantity of 30.
			if(giftTemplate.m_GiftID == 9){
				name.text = "体力上限+"+giftTemplate.m_Content[0][1];
			}else{
				name.text = "恢复" + giftTemplate.m_Content[0][1] + "体力";
			}
			name = item.Find("price").GetComponent<UILabel>();
			name.text = "现仅需" + giftTemplate.m_PayCount + "元";
			name = item.Find("Count").GetComponent<UILabel>();
			name.text = ""  + giftTemplate.m_Name;
			name.text = "";
			icon = item.Find("Flag").GetComponent<UISprite>();
			icon.spriteName = giftTemplate.m_TagName;
			icon = item.Find("Sprite").GetComponent<UISprite>();
			icon.spriteName = giftTemplate.m_Decorate;
			buyBtn = item.Find("Buy").GetComponent<UIGameEvent>();
			buyBtn.onClick = BuyPhysical_BuyBt_Event;
			buyBtn.m_nIndex = i;
			buyBtn.GetComponentInChildren<UILabel>().text = m_nBtnName;
		}
	}
	//显示礼包购买界面
	public void ShowGiftPanel()
	{
		Transform item = null;
		UILabel name = null;
		UISprite icon = null;
		UIGameEvent buyBtn = null;
		GiftTemplate giftTemplate = null;
		//初始化礼包内容
		for (int i = 0; i < m_nGiftObjList.Length; i++)
		{
			// The template is fetched even for hidden slots. Once a slot is hidden below, it is
			// skipped on every later call, so an item that was bought stays hidden.
			giftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(m_nGiftID[i]);

			item = m_nGiftObjList[i];
			if(!item.gameObject.activeSelf){
				continue;
			}
			name = item.Find("Count").GetComponent<UILabel>();
			name.text = "";
			name = item.Find("name").GetComponent<UILabel>();
			name.text = giftTemplate.m_Name;
			icon = item.Find("Flag").GetComponent<UISprite>();
			icon.spriteName = giftTemplate.m_TagName;
			icon = item.Find("Sprite").GetComponent<UISprite>();
			icon.spriteName = giftTemplate.m_Decorate;
			buyBtn = item.Find("Buy").GetComponent<UIGameEvent>();
			buyBtn.onClick = ButGift_Buty_Event;
			buyBtn.m_nIndex = i;
			buyBtn.GetComponentInChildren<UILabel>().text = m_nBtnName;
			name = item.Find("price").GetComponent<UILabel>();
			// Gifts 5 and 6 show a price chosen by GetPhoneType (1, 2 or 3 give fixed texts); any
			// other phone type falls back to the template price.
			if(giftTemplate.m_GiftID == 5 || giftTemplate.m_GiftID == 6){
				if(m_Client.m_RunSdk.GetPhoneType() == 3){
					name.text =  "现仅需1元";
				}else if(m_Client.m_RunSdk.GetPhoneType() == 2){
					name.text =  "现仅需0.1元";
				}else if(m_Client.m_RunSdk.GetPhoneType() == 1){
					name.text =  "现仅需0.01元";
				}else{
					name.text = "现仅需" + giftTemplate.m_PayCount + "元";
				}
				// Hides gift 6 once m_HappyGift is 1 and gift 5 once m_NewGift is 1. BuyItemBack
				// sets these flags and calls this method again.
				if((giftTemplate.m_GiftID == 6 &&  m_Client.m_nPlayerBase.m_HappyGift == 1)
				   ||(giftTemplate.m_GiftID == 5 &&  m_Client.m_nPlayerBase.m_NewGift == 1)){
					item.gameObject.SetActive(false);
				}
				// When only m_NewGift is set, the current slot (gift 5 or 6) is moved to the fixed
				// local position (782, -12, 0).
				if(m_Client.m_nPlayerBase.m_NewGift == 1 &&  m_Client.m_nPlayerBase.m_HappyGift == 0){
					item.localPosition = new Vector3(782f,-12f,0f);
				}
			}else{
				name.text = "现仅需" + giftTemplate.m_PayCount + "元";
			}
		}
	}
	//点击购买金币
	public void BuyGold_BuyBt_Event(GameObject obj, int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn, 1f);
		// index comes from the button's m_nIndex set in ShowBuyGoldPanel. The stored template lets
		// BuyItemBack recognise the returned SDK id, and the result arrives there, not here.
		m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(m_nGoldID[index]);
		if (m_Client.m_RunSdk != null) {
			m_Client.m_RunSdk.RequestOrder(m_nGiftTemplate.m_SdkID);
		}
		Debug.Log(index);
		
	}
	//点击购买体力
	public void BuyPhysical_BuyBt_Event(GameObject obj, int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn, 1f);
		// Same flow as the gold purchase, but indexed into m_nPhysicalID.
		m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(m_nPhysicalID[index]);
		if (m_Client.m_RunSdk != null) {
			m_Client.m_RunSdk.RequestOrder(m_nGiftTemplate.m_SdkID);
		}
		Debug.Log(index);
	}
	//点击礼包按钮
	public void ButGift_Buty_Event(GameObject obj, int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn, 1f);
		Debug.Log(index);
		//初始化物品显示
		m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(m_nGiftID[index]);
		ShowGiftInfo();
	}

	//刷新体力时间
	public void ShowPhysiclTime()
	{
		// At or above the cap there is no countdown, so the label is cleared.
		if (m_Client.m_nPlayerBase.m_PhysiclCount >= m_Client.m_nPlayerBase.m_MaxPhysicl)
		{
			m_PhysiclTimeLabel.text = "";
		}
		else
		{
			//剩余时间=刷新时间-上次刷新后经过的时间
			System.TimeSpan ts = m_Client.m_nPlayerBase.LastTime();
			// Remaining seconds equal Comm.CostVigorResturn minus the seconds since the last
			// refill. For a value of 300 with 65 seconds elapsed, 235 remain and the label shows
			// "03:55".
			m_PhysiclTimeLabel.text = GetFlotString(Comm.CostVigorResturn - (int)ts.TotalSeconds);
			// Refreshes the counters every second during recovery, so a refill that happens
			// elsewhere shows up here.
			ShowCurrency();
		}
		
	}
	//时间显示格式(分:秒)
	public string GetFlotString(int resources)
	{
		// Builds "mm:ss" with zero padding. For example, 125 gives 2 minutes and 5 seconds, so
		// "02:05". Minutes are not capped, so 3600 gives "60:00".
		string ss = string.Empty;
		//分
		int m = resources / 60;
		//判断个位
		if (m < 10)
		{
			//十位以前加零
			ss += "0" + m + ":";
		}
		else
		{
			ss = ss + m + ":";
		}
		//秒
		m = resources % 60;
		//判断个位
		if (m < 10)
		{
			ss = ss + "0" + m;
		}
		else
		{
			ss += m;
		}
		return ss;
	}
	//商城体力按钮点击事件
	public void ShopPanel_PhysicalBt_Event(GameObject obj, int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn, 1f);
		// ShopBtnChange must run before m_nWinIndex changes, because it greys the tab recorded in
		// the old index. Indexes are 1 for stamina, 2 for gold and 3 for gifts.
		ShopBtnChange(obj);
		m_nWinIndex = 1;
		m_ShopWin.SetActive(true);
		m_BuyGoldWin.SetActive(false);
		m_GilfWin.SetActive(false);
		m_PhysicalWin.SetActive(true);
	}
	//商城礼包按钮点击事件
	public void ShopPanel_GiftBt_Event(GameObject obj, int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn, 1f);
		//改变按钮Sprite
		ShopBtnChange(obj);
		m_nWinIndex = 3;
		m_ShopWin.SetActive(true);
		m_BuyGoldWin.SetActive(false);
		m_GilfWin.SetActive(true);
		m_PhysicalWin.SetActive(false);
	}
	//商城金币按钮点击事件
	public void ShopPanel_GoldBt_Event(GameObject obj, int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn, 1f);
		//改变按钮Sprite
		ShopBtnChange(obj);
		// Records the gold tab as selected, so the next tab click greys this one.
		m_nWinIndex = 2;
		m_ShopWin.SetActive(true);
		m_BuyGoldWin.SetActive(true);
		m_GilfWin.SetActive(false);
		m_PhysicalWin.SetActive(false);
	}
	//点击商城按钮修改Sprite
	private void ShopBtnChange(GameObject current)
	{
		// With m_nWinIndex still 0 (the value from Start) nothing is greyed. The clicked tab is
		// then highlighted either way.
		Transform btnList = m_ShopWin.transform.Find("GoldList");
		if (m_nWinIndex == 1)
		{
			btnList.Find("physical").GetComponent<UISprite>().spriteName = "shop_btn_1";
			btnList.Find("physical").Find("Label").GetComponent<UILabel>().color = Color.grey;
		}
		else if(m_nWinIndex == 2)
		{
			btnList.Find("Gold").GetComponent<UISprite>().spriteName = "shop_btn_1";
			btnList.Find("Gold").Find("Label").GetComponent<UILabel>().color = Color.grey;
		}
		else if(m_nWinIndex == 3)
		{
			btnList.Find("gift").GetComponent<UISprite>().spriteName = "shop_btn_1";
			btnList.Find("gift").Find("Label").GetComponent<UILabel>().color = Color.grey;	
		}
		current.GetComponent<UISprite>().spriteName = "shop_btn_2";
		current.transform.Find("Label").GetComponent<UILabel>().color = new Color(0,1f,1f);
		// Resets the shared scroll parent's position and clip offset, so every tab opens scrolled
		// to the start.
		m_BuyGoldWin.transform.parent.localPosition = new Vector3(0f,0f,0f);
		m_BuyGoldWin.transform.parent.GetComponent<UIPanel>().clipOffset =  new Vector2(0,0);
	}
	//点击礼包界面购买按钮
	private void GiftWin_BuyBt_Event(GameObject obj, int index)
	{
		// There are three payment paths. Gift 20 is paid with gold in game, a price of 0 is
		// granted at once, and anything else goes to the SDK. Only the SDK path depends on
		// BuyItemBack.
		SoundManger.playOneShot(Comm.Game_Sound_Btn, 1f);
		Debug.Log("购买");
		//是否是金币礼包
		if (m_nGiftTemplate.m_GiftID == 20)
		{
			//金币足够
			if (m_Client.m_nPlayerBase.m_Gold >= m_nGiftTemplate.m_PayCount)
			{
				//获得道具,减去相应的货币
				GetGift(m_nGiftTemplate);
				//减去金币
				m_Client.m_nPlayerBase.UseGold(-(int)m_nGiftTemplate.m_PayCount);
				// UseGold gets a negative amount here to deduct the price, and the result is saved
				// at once.
				m_Client.m_nPlayerBase.SaveCurrency();
				//关闭礼包界面
				GiftWin_CloseBt_Event(this.gameObject, 0);
				//刷新货币数量
				ShowCurrency();
			}
			else
			{
				//打开购买金币界面
				UIPublic_GoldBt_Event(this.gameObject, 0);
			}
		}
		else if (m_nGiftTemplate.m_PayCount == 0)
		{
			//免费,用于引导
			GetGift(m_nGiftTemplate);
			// Type 1 is the free gift set by IsShowFreeGift; saving m_FreeGift = 1 stops it from
			// opening at the next start. Type 4 marks the first level gift.
			if (m_nGiftType == 1) {
				//设置礼包类型为免费礼包
				m_Client.m_nPlayerBase.m_FreeGift = 1;
				//存档
				m_Client.m_nPlayerBase.SaveGiftInfo();
			}else if(m_nGiftType == 4){
				//设置礼包类型为关卡礼包
				m_Client.m_nPlayerBase.m_LevelGift[0] = 1;
				//存档
				m_Client.m_nPlayerBase.SaveGiftLevelInfo();
			}

			//关闭礼包界面
			if (m_GiftInfoWin.activeSelf) {
				// A free gift can be shown in either popup, depending on how many content entries
				// it has, so whichever one is active is closed.
				GiftWin_CloseBt_Event(this.gameObject, 0);
			} else {
				GiftSamll_CloseBt_Event(this.gameObject, 0);
			}
		}
		else
		{
			//调用接口购买符
			if (m_Client.m_RunSdk != null) {
				// Only the order is placed here; granting happens when the SDK calls BuyItemBack
				// with the same SDK id.
				m_Client.m_RunSdk.RequestOrder(m_nGiftTemplate.m_SdkID);
			}

		}
	}
	//点击购买礼包关闭按钮
	public void GiftWin_CloseBt_Event (GameObject obj, int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn, 1f);
		//关闭礼包界面
		m_GiftInfoWin.SetActive(false);
		// Clearing the type stops BuyItemBack from running a start-game or resume follow-up for a
		// later, unrelated purchase.
		m_nGiftType = 0;
		//取消游戏暂停
		if (m_Client.m_SceneWin != null)
		{
			m_Client.m_SceneWin.m_bIsPase = false;
		}
		// Ends the gold-priced return-button flow started in UIPublic_ReturnBt_Event.
		m_bIsGoldGift = false;
	}
	
	/// <summary>
	/// Small-popup version of the close handler: it clears the type and the pause but keeps
	/// m_bIsGoldGift.
	/// </summary>
	public void GiftSamll_CloseBt_Event (GameObject obj, int index){
		SoundManger.playOneShot(Comm.Game_Sound_Btn, 1f);
		//关闭礼包界面
		m_GiftInfoSmallWin.SetActive(false);
		m_nGiftType = 0;
		//取消游戏暂停
		if (m_Client.m_SceneWin != null)
		{
			m_Client.m_SceneWin.m_bIsPase = false;
		}
	}


	//显示礼包详细信息
	public void ShowGiftInfo()
	{
		// More than two content entries use the large popup with 8 slots; otherwise the small one
		// with 2 is used. For example, 3 entries open the large popup with slots 0-2 shown and 3-7
		// hidden.
		GameObject giftWin;
		int maxGift;
		if(m_nGiftTemplate.m_Content.Length > 2){
			giftWin = m_GiftInfoWin;
			maxGift = 8;
		}else{
			giftWin = m_GiftInfoSmallWin;
			maxGift = 2;
		}
		//打开礼包界面
		giftWin.SetActive(true);

		UILabel name = giftWin.transform.Find("Info").Find("name").GetComponent<UILabel>();
		name.text = m_nGiftTemplate.m_Name;
		name = giftWin.transform.Find("Info").Find("info").GetComponent<UILabel>();
		// Same pricing by phone type as ShowGiftPanel, with fixed texts for gifts 5 and 6; other
		// types and other gifts use m_Text.
		if(m_nGiftTemplate.m_GiftID == 5 || m_nGiftTemplate.m_GiftID == 6){
			if(m_Client.m_RunSdk.GetPhoneType() == 3){
				if(m_nGiftTemplate.m_GiftID == 5){
					name.text =  "购买新手礼包，原价6元，现仅需1元";
				}else{
					name.text =  "购买祝福礼包，原价6元，现仅需1元";
				}
			}else if(m_Client.m_RunSdk.GetPhoneType() == 2){
				if(m_nGiftTemplate.m_GiftID == 5){
					name.text =  "购买新手礼包，原价6元，现仅需0.1元";
				}else{
					name.text =  "购买祝福礼包，原价6元，现仅需0.1元";
				}
			}else if(m_Client.m_RunSdk.GetPhoneType() == 1){
				if(m_nGiftTemplate.m_GiftID == 5){
					name.text =  "购买新手礼包，原价6元，现仅需0.01元";
				}else{
					name.text =  "购买祝福礼包，原价6元，现仅需0.01元";
				}
			}else{
				name.text =  m_nGiftTemplate.m_Text;
			}
		}else{
			name.text =  m_nGiftTemplate.m_Text;
		}
		Transform item = null;
		for (int i = 0; i < maxGift; i++) {
			// Slots are children named "0", "1", … under "Info".
			item = giftWin.transform.Find("Info").Find(""+ i);
			if (m_nGiftTemplate.m_Content.Length > i)
			{
				item.gameObject.SetActive(true);
				//显示道具个数
				name = item.transform.Find("count").GetComponent<UILabel>();
				name.text = ""+m_nGiftTemplate.m_Content[i][1];
				//显示图标
				item.transform.Find("icon").GetComponent<UISprite>().spriteName = m_strItemIcon[m_nGiftTemplate.m_Content[i][0] - 1];
				//添加监听事件
				item.GetComponent<UIGameEvent>().onClick = Gilf_TipBt_Event;
				// Each entry is [type, count]. The slot stores the type, so a click reaches
				// ShowTip(type), which reads the name and description at type - 1, the same index
				// as the icon.
				item.GetComponent<UIGameEvent>().m_nIndex = m_nGiftTemplate.m_Content[i][0];
			}else{
				item.gameObject.SetActive(false);
			}
		}

		//修改Flag
		UISprite sprFlag = giftWin.transform.Find("Info").Find("Flag").GetComponent<UISprite>();
		sprFlag.spriteName = m_nGiftTemplate.m_ShowBg;
		// Resizes the flag sprite to the pixel size of m_ShowBg, since gifts use backgrounds of
		// different sizes.
		sprFlag.MakePixelPerfect();
		//购买按钮
		sprFlag = giftWin.transform.Find("Info").Find("Buy").GetComponent<UISprite>();
		// A price of 0 gets a free-claim caption, matching the free branch of GiftWin_BuyBt_Event.
		if (m_nGiftTemplate.m_PayCount == 0)
		{
			sprFlag.GetComponentInChildren<UILabel>().text = "免费获取";
		}
		else
		{
			sprFlag.GetComponentInChildren<UILabel>().text = m_nBtnName;
		}

	}
	//初始化金币礼包界面
	public void ShowGoldGiftWin()
	{
		// The gold popup always shows the first gold id, with a fixed amount text.
		GiftTemplate gift = m_Client.m_GiftEemplateManger.GetTemplate(m_nGoldID[0]);
		Transform info = m_GoldGiftWin.transform.Find("Info");
		UILabel name = info.Find("name").GetComponent<UILabel>();
		name.text = gift.m_Name;
		name = info.Find("gold").GetComponentInChildren<UILabel>();
		name.text = "10W金币";
		name = info.Find("prompt").GetComponent<UILabel>();
		name.text = "现仅需"+gift.m_PayCount+"元";
		info.Find("Buy").GetComponentInChildren<UILabel>().text = m_nBtnName;
	}
	//点击金币购买按钮
	public void GoldGift_BuyBt_Event(GameObject obj, int index)
	{
		// Always orders m_nGoldID[0], whatever m_nGiftTemplate holds.
		GiftTemplate gift = m_Client.m_GiftEemplateManger.GetTemplate(m_nGoldID[0]);
		m_Client.m_RunSdk.RequestOrder(gift.m_SdkID);
	}
	//点击金币关闭按钮
	public void GoldGift_ClostBt_Event(GameObject obj, int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn, 1f);
		m_GoldGiftWin.SetActive(false);
		// In the return-button flow the large gift 20 popup is still open under this one. The
		// template is put back to 20 so its buy button charges gold again.
		if (m_bIsGoldGift)
		{
			m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(20);
		}
	}
	
	//初始化体力礼包界面
	public void ShowPhysicalGiftWin()
	{
		// The stamina popup always shows the first stamina id. Its text uses the quantity of the
		// first content entry.
		GiftTemplate gift = m_Client.m_GiftEemplateManger.GetTemplate(m_nPhysicalID[0]);
		Transform info = m_PhysicalGiftWin.transform.Find("Info");
		UILabel name = info.Find("name").GetComponent<UILabel>();
		name.text = gift.m_Name;
		name = info.Find("Physical").GetComponentInChildren<UILabel>();
		name.text = "恢复" + gift.m_Content[0][1] + "体力";
		name = info.Find("prompt").GetComponent<UILabel>();
		name.text = "现仅需" + gift.m_PayCount + "元";
		info.Find("Buy").GetComponentInChildren<UILabel>().text = m_nBtnName;
	}
	//点击体力购买按钮
	public void PhysicalGift_BuyBt_Event(GameObject obj, int index)
	{
		// Always orders m_nPhysicalID[0].
		GiftTemplate gift = m_Client.m_GiftEemplateManger.GetTemplate(m_nPhysicalID[0]);
		m_Client.m_RunSdk.RequestOrder(gift.m_SdkID);
	}
	//点击体力关闭按钮
	public void PhysicalGift_ClostBt_Event(GameObject obj, int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn, 1f);
		m_PhysicalGiftWin.SetActive(false);
	}
	//是否显示免费礼包
	public void IsShowFreeGift()
	{
		// The free gift opens only while the saved m_FreeGift is 0. Type 1 makes its buy handler
		// save m_FreeGift = 1, so it is not offered again.
		if (m_Client.m_nPlayerBase.m_FreeGift == 0) {
			m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(m_nFreeGiftID);
			//设置礼包类型为免费礼包
			m_nGiftType = 1;
			ShowGiftInfo();
		}
	}
	//获得道具
	public void GetGift(GiftTemplate giftTemplate)
	{
		// Each content entry is [type, count]. For example, {{1,3},{7,5000}} adds 3 to
		// m_ItemCount[0] and 5000 gold. Types 9 and 10 set m_IsSelected from 0 to 1 on motorbike 1
		// or 2 and ignore count. Type 11 raises the stamina cap, and unknown types are logged.
		for (int i = 0; i < giftTemplate.m_Content.Length; i++)
		{
			if (giftTemplate.m_Content[i][0] == 1)
			{
				m_Client.m_nPlayerBase.m_ItemCount[0] += giftTemplate.m_Content[i][1];
			}
			else if(giftTemplate.m_Content[i][0] == 2)
			{
				m_Client.m_nPlayerBase.m_ItemCount[1] += giftTemplate.m_Content[i][1];
			}
			else if(giftTemplate.m_Content[i][0] == 3)
			{
				m_Client.m_nPlayerBase.m_ItemCount[2] += giftTemplate.m_Content[i][1];
			}
			else if(giftTemplate.m_Content[i][0] == 4)
			{
				m_Client.m_nPlayerBase.m_ItemCount[3] += giftTemplate.m_Content[i][1];
			}
			else if(giftTemplate.m_Content[i][0] == 5)
			{
				m_Client.m_nPlayerBase.m_ItemCount[4] += giftTemplate.m_Content[i][1];
			}
			else if(giftTemplate.m_Content[i][0] == 6)
			{
				m_Client.m_nPlayerBase.m_ItemCount[5] += giftTemplate.m_Content[i][1];
			}
			else if(giftTemplate.m_Content[i][0] == 7)
			{
				// UseGold gets a positive amount here, while the gold-priced branch in
				// GiftWin_BuyBt_Event passes a negative one.
				m_Client.m_nPlayerBase.UseGold(giftTemplate.m_Content[i][1]);
			}
			else if(giftTemplate.m_Content[i][0] == 8)
			{
				m_Client.m_nPlayerBase.UsePhysical(giftTemplate.m_Content[i][1], 1);
			}
			else if(giftTemplate.m_Content[i][0] == 9)
			{
				if(m_Client.m_nPlayerBase.m_MotoList[1].m_IsSelected == 0){
					m_Client.m_nPlayerBase.m_MotoList[1].m_IsSelected = 1;
				}
			}
			else if(giftTemplate.m_Content[i][0] == 10)
			{
				if(m_Client.m_nPlayerBase.m_MotoList[2].m_IsSelected == 0){
					m_Client.m_nPlayerBase.m_MotoList[2].m_IsSelected = 1;
				}
			}else if(giftTemplate.m_Content[i][0] == 11){
				m_Client.m_nPlayerBase.m_MaxPhysicl += giftTemplate.m_Content[i][1];
			}
			else
			{
				Debug.LogError("礼包出错");
			}
		}
		//存档
		m_Client.m_nPlayerBase.SaveItemCount();
		// Items, currency, stamina cap and motorbikes are all saved after every grant, whatever
		// the gift contained.
		m_Client.m_nPlayerBase.SaveCurrency();
		m_Client.m_nPlayerBase.SavePhysiclMax();
		m_Client.m_nPlayerBase.SaveMotoItem();
		ShowCurrency();
	}

	/// <summary>
	/// Called with the SDK id of a finished order. It closes the first open popup, checking in this
	/// order: large (unless in the gold flow), gold, stamina, small. It then grants the gift, runs
	/// follow-ups by id and m_nGiftType, and clears the type.
	/// </summary>
	public void BuyItemBack(int id){
		// In the gold flow the large gift 20 popup stays open, and only the gold popup above it
		// closes.
		if (m_GiftInfoWin.activeSelf && !m_bIsGoldGift) {
			m_GiftInfoWin.SetActive(false);
		}else if(m_GoldGiftWin.activeSelf){
			m_GoldGiftWin.SetActive(false);
			if (m_bIsGoldGift)
			{
				m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(20);
			}
		}else if(m_PhysicalGiftWin.activeSelf){
			m_PhysicalGiftWin.SetActive(false);
		}else if(m_GiftInfoSmallWin.activeSelf){
			m_GiftInfoSmallWin.SetActive(false);
		}

		//存档
		if (m_nGiftTemplate.m_SdkID == id) {
			GetGift(m_nGiftTemplate);
		}else{
			// If the id doesn't match the current template, it is looked up by SDK id; when the
			// lookup returns null, nothing is granted.
			GiftTemplate gift = m_Client.m_GiftEemplateManger.GetTemplateOfSdkID(id);
			if (gift != null) {
				//获得道具
				GetGift(gift);
			}
		}
		// SDK ids 1 and 2 set the saved flags that ShowGiftPanel reads to hide gifts 5 and 6, so
		// the list is rebuilt right away.
		if (id ==1) {
			m_Client.m_nPlayerBase.m_NewGift = 1;
			m_Client.m_nPlayerBase.SaveGiftInfo();
			ShowGiftPanel();
		}else if (id == 2){
			m_Client.m_nPlayerBase.m_HappyGift = 1;
			m_Client.m_nPlayerBase.SaveGiftInfo();
			ShowGiftPanel();
		}else if (id == 11 ||id == 10){
			// Redraws the selected motorbike on whichever screen exists, so an unlock from ids 10
			// or 11 shows at once.
			if(m_Client.m_MainWin != null){
				m_Client.m_MainWin.ShowMoto(m_Client.m_nPlayerBase.m_MotoList[m_Client.m_MainWin.m_nCurrentMotoIndex]);
			}else{
				m_Client.m_BuyItemWin.ShowMoto(m_Client.m_nPlayerBase.m_MotoList[m_Client.m_BuyItemWin.m_nCurrentMotoIndex]);
			}
		}else if (id == 6 && m_bIsMotoGold){
			m_bIsMotoGold = false;
			if(m_Client.m_MainWin != null){
				m_Client.m_MainWin.Main_BuyBt_Event(this.gameObject,0);
			}else{
				m_Client.m_BuyItemWin.Item_BuyBt_Event(this.gameObject,0);
			}
		}
		// Type 10 starts the game from the item-buying screen. Type 11 resumes the paused scene
		// and refreshes its counter.
		if(m_nGiftType == 10){
			m_Client.m_BuyItemWin.BuyItem_StarGameBt_Event(this.gameObject, 0);
		}else if(m_nGiftType ==11){
			m_Client.m_SceneWin.PasuePanel_ContinueBt_Event(null, 0);
			m_Client.m_SceneWin.m_bIsPase = false;
			m_Client.m_SceneWin.ShowDanDanCount();
		}
		// Resets the type so the follow-up runs only for this purchase.
		m_nGiftType = 0;
	}

	//点击显示提示
	private void Gilf_TipBt_Event(GameObject obj, int index)
	{
		// -1 is ignored; any other index is an item type from 1 to 11.
		if (index == -1)
		{
			return;
		}
		ShowTip(index);
	}

	//显示提示
	private void ShowTip(int id)
	{
		m_TipWind.SetActive(true);
		// The type is 1-based, so type 1 reads entry 0.
		m_TipNameLabel.text = m_strItemName[id - 1];
		m_TipDesLabel.text = m_strItemDes[id - 1];
	}
	//点击提示界面
	private void Tip_CloseBt_Event(GameObject obj, int index)
	{
		m_TipWind.SetActive(false);
	}

	/// <summary>
	/// Uses the device's local clock: 8:00 to 17:59 returns 1, any other hour returns 2. For
	/// example, 17:59 gives 1 and 18:00 gives 2.
	/// </summary>
	public int GetDateType()
	{
		System.DateTime time = System.DateTime.Now;
		if(time.Hour >= 8 && time.Hour < 18){
			return 1;
		}
		return 2;
	}
	public void Main_ShowGiftBt_Event(GameObject obj,int index)
	{
		SoundManger.playOneShot(Comm.Game_Sound_Btn,1f);
		// Opens the id picked earlier by IsShowGiftBtn or by the previous click, then picks the
		// next one, so each click can show a different gift.
		m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(m_nGiftId);
		ShowGiftInfo();
		m_nGiftId =  m_Client.m_PublicWin.m_n20RMBGift[Random.Range(0, m_Client.m_PublicWin.m_n20RMBGift.Length)];
	}
	public void IsShowGiftBtn()
	{
		// Picks the next gift for the main gift button, and the button always shows the same fixed
		// caption.
		m_nGiftId =  m_Client.m_PublicWin.m_n20RMBGift[Random.Range(0, m_Client.m_PublicWin.m_n20RMBGift.Length)];
		GiftTemplate gift = m_Client.m_GiftEemplateManger.GetTemplate(m_nGiftId);
		UILabel label=m_GiftObj.GetComponentInChildren<UILabel>();
		label.text="点我";
	}
}
