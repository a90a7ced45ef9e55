/*
 * Drives the pre-race shop panel: it fills the item list with owned counts and gold prices, lets
 * the player cycle through motorbikes, unlocks a bike for gold and starts the race. Awake
 * registers the instance on the Client singleton. Start then finds the panel's children before
 * ShowItemList, ShowMoto and WinEvent use them. Bike state lives in the player's m_MotoList, where
 * m_IsSelected is 0 for locked, 1 for unlocked and 2 for in use. ShowMoto and BuyMotoUpdate move
 * the in-use mark by demoting the old current bike to 1 and promoting the new one to 2. Purchases
 * are written back through the player object's save methods and refresh the shared public window.
 */
using UnityEngine;

public class UiBuyItemWin : MonoBehaviour {

	Client m_Client;
	
	GameObject m_BuyItemWinObj;		//道具商店界面
	
	GameObject m_StartGameBtObj;		//开始游戏按钮
	
	public GameObject m_LockBtn;

	//摩托车
	public int m_nCurrentMotoIndex ;
	GameObject m_MotoModleObj;
	

	/// <summary>
	/// Gift template id opened when item slot 0 is clicked.
	/// </summary>
	int m_nItemGiftID = 19;

	
	void Awake()
	{
		//获取Client
		m_Client = Client.Singleton();

		// Registers this window on the singleton so code holding the Client can reach it.
		m_Client.m_BuyItemWin = this;
		
	}
	
	void Start()
	{
		//获取道具界面
		m_BuyItemWinObj = GameObject.Find("BuyItemPanel");
		
		m_MotoModleObj = m_BuyItemWinObj.transform.Find("moto").gameObject;
		
		m_StartGameBtObj = m_BuyItemWinObj.transform.Find("StarGame").gameObject;
		
		
		// Must be found before ShowMoto runs, because ShowMoto toggles this button's visibility.
		m_LockBtn = m_BuyItemWinObj.transform.Find("lock").gameObject;
		
		
		
		//显示所有道具列表
		ShowItemList();
		
		
		// Browsing starts at the bike the player currently uses.
		m_nCurrentMotoIndex = m_Client.m_nPlayerBase.m_CurrentMotoIndex ;
		
		//当前的摩托车
		ShowMoto( m_Client.m_nPlayerBase.m_MotoList[m_nCurrentMotoIndex]);
		
		// Hooks the buttons after the first ShowMoto; the lock button is then hidden whatever
		// state ShowMoto gave it.
		WinEvent();
		
		//锁定按钮隐藏
		m_LockBtn.SetActive(false);
		
	}
	
	/// <summary>
	/// Each assignment replaces the button's onClick delegate rather than adding to it, so calling
	/// this twice still leaves one handler per button. The "font" button is wired to
	/// Main_FrontBt_Event, which steps the bike index down.
	/// </summary>
	void WinEvent()
	{
		
		//开始游戏
		m_BuyItemWinObj.transform.Find("StarGame").GetComponent<UIGameEvent>().onClick =  new UIGameEvent.VoidDelegate(BuyItem_StarGameBt_Event);

		//返回
		m_BuyItemWinObj.transform.Find("back").GetComponent<UIGameEvent>().onClick =  new UIGameEvent.VoidDelegate(Main_BackBt_Event);
		//下一个摩托车
		m_BuyItemWinObj.transform.Find("font").GetComponent<UIGameEvent>().onClick =  new UIGameEvent.VoidDelegate(Main_FrontBt_Event);
		
		//解锁按钮
		m_BuyItemWinObj.transform.Find("lock").GetComponent<UIGameEvent>().onClick = new UIGameEvent.VoidDelegate(Item_BuyBt_Event);
		
			
	}


	
	//开始游戏
	public void BuyItem_StarGameBt_Event ( GameObject ButtonObj , int ButtonID )
	{
		//播放按钮声音
		SoundManger.playOneShot(Comm.Game_Sound_Btn , 1f);
		
		
		
		//没有解锁就弹出礼包
		if(m_Client.m_nPlayerBase.m_MotoList[m_nCurrentMotoIndex].m_IsSelected == 0)
		{
			// Viewed bike is still locked: open gift template 15 instead of starting the race.
			m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(15);
			m_Client.m_PublicWin.ShowGiftInfo();
		}
		else 
		{
			
			// The race needs at least Comm.nStartGameNeedPhysical stamina; below that, the public
			// window's stamina handler is opened instead.
			if(m_Client.m_nPlayerBase.m_PhysiclCount >= Comm.nStartGameNeedPhysical)
			{
				//直接开始游戏
				m_Client.m_LoadWin.SetActive(true);
				
				//开始游戏
				m_Client.ShowBattleWindow();
				
				//隐藏物理不足界面
				m_Client.m_PublicWin.ShowPublic(false);
				
			}
			else //物理不足
			{
				
				m_Client.m_PublicWin.UIPublic_PhysicalBt_Event(this.gameObject , 0);
			}
		}
		
		
		
		
		
	}
	
	
	
    void Update()
    {
	}
	
	//显示所有道具列表
	void ShowItemList()
	{
		// Slot children are named by index ("0", "1", ...), and the loop runs over Comm.goldPays.
		// The hierarchy therefore needs one slot, and m_ItemCount one entry, per price.
		Transform tItemList = m_BuyItemWinObj.transform.Find("List").Find("ItemList");
		Transform titem = null;
		
		UIGameEvent uie = null;
		for(int i=0;i< Comm.goldPays.Length; i++)
		{
			titem = tItemList.Find(i.ToString());
			UILabel tCountLabel = titem.Find("count").GetComponent<UILabel>();
			tCountLabel.text = m_Client.m_nPlayerBase.m_ItemCount[i].ToString();
			
			UILabel tPriceLabel = titem.Find("const").GetComponent<UILabel>();
			tPriceLabel.text = Comm.goldPays[i].ToString();
			
			uie = titem.Find("Buy").GetComponent<UIGameEvent>();
			uie.onClick =  new UIGameEvent.VoidDelegate(BuyItem_BuyBt_Event);
			// m_nIndex is set to the slot index; BuyItem_BuyBt_Event treats its ButtonID as that
			// same slot index.
			uie.m_nIndex = i;
		}
	}
	
	//显示摩托车
	public void ShowMoto(MotoItem tMotoItem)
	{

		//清空
		ClearMotoModle();

		//显示模型
		MainWin.LoadMoto(tMotoItem.m_Moto.m_szUi, m_MotoModleObj);

		m_Client.m_PublicWin.ShowMotoName(tMotoItem);
		// The lock button shows only for locked bikes (state 0).
		m_LockBtn.SetActive(tMotoItem.m_IsSelected == 0);


		//开始游戏按钮状态

		if(tMotoItem.m_IsSelected == 0)			//没有解锁
		{
			m_StartGameBtObj.GetComponent<UISprite>().spriteName = "Main_lock_bt";
		}
		else if (tMotoItem.m_IsSelected == 1 )	//解锁没有使用
		{
			
			// Viewing an unlocked but unused bike makes it the bike in use: the old current bike
			// drops to 1, the current index moves to the viewed one, and this bike becomes 2.
			// Example: viewing index 3 while bike 1 is in use leaves bike 1 at 1, bike 3 at 2 and
			// m_CurrentMotoIndex at 3.
			m_Client.m_nPlayerBase.m_MotoList[m_Client.m_nPlayerBase.m_CurrentMotoIndex].m_IsSelected = 1;
			
			m_Client.m_nPlayerBase.m_CurrentMotoIndex = m_nCurrentMotoIndex ;
			tMotoItem.m_IsSelected = 2;
			m_StartGameBtObj.GetComponent<UISprite>().spriteName = "Main_Start_Bt";
		}
		else 									//以前使用
		{
			
			m_StartGameBtObj.GetComponent<UISprite>().spriteName = "Main_Start_Bt";
		}

	}

	//更新道具数量
	public void UpDateItemCount(int nIndex)
	{
		//修改道具的数量
		Transform tItemList = m_BuyItemWinObj.transform.Find("List").Find("ItemList");
		
		// Uses the same index-named slot lookup as ShowItemList, and refreshes only the count
		// label.
		Transform titem = tItemList.Find(nIndex.ToString());
		UILabel tCountLabel = titem.Find("count").GetComponent<UILabel>();
		tCountLabel.text = m_Client.m_nPlayerBase.m_ItemCount[nIndex].ToString();
		
	}
	
	
	//购买道具
	void BuyItem_BuyBt_Event ( GameObject ButtonObj , int ButtonID )
	{
		Debug.Log(ButtonID);
		// Slot 0 is not bought with gold here: it sets gift type 10 and opens the template held in
		// m_nItemGiftID.
		if(ButtonID == 0)				//金币购物
		{
			
			//播放购买小车声音
			SoundManger.playOneShot(Comm.Game_Sound_Btn , 1f);

			m_Client.m_PublicWin.m_nGiftType = 10;
			
			m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(m_nItemGiftID);
			m_Client.m_PublicWin.ShowGiftInfo();
		}
		else							//道具购买
		{
			//金币是否足够
			if(m_Client.m_nPlayerBase.m_Gold >= Comm.goldPays[ButtonID])
			{

				//播放购买小车声音
				SoundManger.playOneShot(Comm.Game_Sound_Btn , 1f);

				//添加道具
				m_Client.m_nPlayerBase.m_ItemCount [ButtonID] ++;
				
				//保存道具信息
				m_Client.m_nPlayerBase.SaveItemCount();
				
				//扣除金币
				m_Client.m_nPlayerBase.UseGold( - Comm.goldPays[ButtonID]);
				//保存金币
				m_Client.m_nPlayerBase.SaveCurrency();
				
				//更新金币显示
				m_Client.m_PublicWin.ShowCurrency();
				//更新道具显示
				UpDateItemCount(ButtonID);
				
			}
			else
			{
				 Debug.LogWarning("金币不够");
				 
				 // Not enough gold: opens the public window's gold purchase handler.
				 m_Client.m_PublicWin.UIPublic_GoldBt_Event(this.gameObject , 0);
				
			}
		}
	}
	
	
	//购买摩托车	（下一个）
	void Main_FrontBt_Event ( GameObject ButtonObj , int ButtonID )
	{
		//播放按钮声音
		SoundManger.playOneShot(Comm.Game_Sound_Btn , 1f);



		// The "font" button steps the index down and wraps from 0 to the last bike. With 4 bikes
		// the order is 0, 3, 2, 1, 0.
		m_nCurrentMotoIndex --;
		
		if(m_nCurrentMotoIndex == -1)
		{
			m_nCurrentMotoIndex = m_Client.m_nPlayerBase.m_MotoList.Count - 1 ;
		}
		
		
		ShowMoto(m_Client.m_nPlayerBase.m_MotoList[m_nCurrentMotoIndex]);
		
	}
	
	
	//购买摩托车	（上一个）
	void Main_BackBt_Event ( GameObject ButtonObj , int ButtonID )
	{
		//播放按钮声音
		SoundManger.playOneShot(Comm.Game_Sound_Btn , 1f);


		// Steps the index up and wraps past the last bike to 0.
		m_nCurrentMotoIndex ++;
		
		if(m_nCurrentMotoIndex == m_Client.m_nPlayerBase.m_MotoList.Count)
		{
			m_nCurrentMotoIndex = 0;
		}
		
		
		
		
		ShowMoto(m_Client.m_nPlayerBase.m_MotoList[m_nCurrentMotoIndex]);
		
		
	}
	
	//清空摩托车
	public void ClearMotoModle()
	{
		// Unity's Destroy is deferred to the end of the frame, so childCount does not shrink
		// during the loop and every child is visited.
		for (int i = 0; i < m_MotoModleObj.transform.childCount; ++i)
   		{
			Destroy(m_MotoModleObj.transform.GetChild(i).gameObject);
   		}
		
	}

	/// <summary>
	/// Unlocks the viewed bike for its m_Moto.m_nCash price.
	/// </summary>
	public void Item_BuyBt_Event (GameObject ButtonObj , int ButtonID )
	{
		//播放按钮声音
		SoundManger.playOneShot(Comm.Game_Sound_Btn , 1f);

	
		//检查能不能购买。
		//判断金币是否足够。
		MotoItem tMotoItem = m_Client.m_nPlayerBase.m_MotoList[m_nCurrentMotoIndex];
		
		
		// With enough gold: mark the bike in use, pass the negated price to UseGold, then save
		// currency and the bike list.
		if(m_Client.m_nPlayerBase.m_Gold >= tMotoItem.m_Moto.m_nCash)
		{
			//设置为可以用状态
			BuyMotoUpdate();
			
			
			//修改值
			m_Client.m_nPlayerBase.UseGold(- tMotoItem.m_Moto.m_nCash);
			
			
			//保存金币
			m_Client.m_nPlayerBase.SaveCurrency();
			
			//保存车辆的信息
			m_Client.m_nPlayerBase.SaveMotoItem();
			
			
			m_Client.m_PublicWin.ShowCurrency();
			
			
		}
		else
		{
			// Short of gold: flag the public window that the request comes from a bike purchase,
			// and open gift template 10.
			m_Client.m_PublicWin.m_bIsMotoGold = true;
			m_Client.m_PublicWin.m_nGiftTemplate = m_Client.m_GiftEemplateManger.GetTemplate(10);
			m_Client.m_PublicWin.ShowGiftInfo();
		}
		
	}
	
	/// <summary>
	/// The old bike must be demoted before m_CurrentMotoIndex changes. With those two steps
	/// swapped, the new bike would be set to 1 and then 2, and the old bike would stay marked 2.
	/// </summary>
	public void BuyMotoUpdate()
	{
		//按鈕設為可用
		m_StartGameBtObj.GetComponent<UISprite>().spriteName = "Main_Start_Bt";
		m_LockBtn.SetActive(false);
		
		//将當前車設置為 第2種。
		m_Client.m_nPlayerBase.m_MotoList[m_Client.m_nPlayerBase.m_CurrentMotoIndex].m_IsSelected = 1;
		
		//改變當前的摩托車
		m_Client.m_nPlayerBase.m_CurrentMotoIndex = m_nCurrentMotoIndex;
		
		//改變車子的狀態 。
		m_Client.m_nPlayerBase.m_MotoList[m_nCurrentMotoIndex].m_IsSelected = 2;
		
		
		
	}
}
