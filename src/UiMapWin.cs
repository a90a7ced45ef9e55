/*
 * Runs the map-selection panel: a paged grid of four map slots per page, a detail panel for the
 * selected map, and buttons to unlock a map or go on to the item shop. Two matching slot
 * containers, Map1 and Map2, take turns holding the current page, so one can slide out while the
 * other slides in. m_nCurMapList says which container is showing, and Start caches each one's
 * labels and sprites into parallel arrays. A page turn changes m_nCurPage, tweens the containers
 * and flips m_nCurMapList. ShowCurrentPageMap then refills the visible container, selects its
 * first slot and updates the page label.
 */
using UnityEngine;

public class UiMapWin : MonoBehaviour {

	Client m_Client;
	
	GameObject m_MapWinObj;
	
	public int m_nItemGiftID = 19;
	
	/// <summary>
	/// Slots per page, set to 4 in Start. It turns a page and slot into a level index as page * 4 +
	/// slot.
	/// </summary>
	int m_nMapItemCount;
	int m_nCurPage;
	
	Transform m_tMapListTrans;
	Transform[] m_akMap1Items;
	UILabel[] m_akMap1NameLabels;
	UILabel[] m_akMap1TypeLabels;
	UISprite[] m_akMap1LevelSprites;
	UISprite[] m_akMap1LockSprites;
	Transform[] m_akMap1StarTrans;
	UISprite[] m_akMap1IconSprites;
	
	Transform m_tMapList2Trans;
	Transform[] m_akMap2Items;
	UILabel[] m_akMap2NameLabels;
	UILabel[] m_akMap2TypeLabels;
	UISprite[] m_akMap2LevelSprites;
	UISprite[] m_akMap2LockSprites;
	Transform[] m_akMap2StarTrans;
	UISprite[] m_akMap2IconSprites;
	
	/// <summary>
	/// 0 when Map1 shows the current page, 1 when Map2 does; flipped by ChangePage.
	/// </summary>
	int m_nCurMapList = 0;
	
	GameObject m_StarGameBtObj;
	GameObject m_LockGameBtObj;
	
	/// <summary>
	/// Level shown in the detail panel; the unlock button acts on this level.
	/// </summary>
	LevelItem curMapItem;
	
	/// <summary>
	/// Slot currently drawn with the highlight frame, kept so ShowChange can reset it.
	/// </summary>
	Transform m_tNowChangeMap;
	
	UILabel m_PageNumberLabel;
	
	void Awake()
	{
		//获取Client
		m_Client = Client.Singleton();
		
		// Registered on the singleton; UiBagDrag reaches the page-turn handlers through this
		// field.
		m_Client.m_MapWin = this;
	}
	
	void Start()
	{
		
		m_MapWinObj = GameObject.Find("MapPanel");
		
		//地图页面地图Panel
		m_tMapListTrans = m_MapWinObj.transform.Find("MapList").Find("List").Find("Map1");
		//地图页面地图Panel
		m_tMapList2Trans = m_MapWinObj.transform.Find("MapList").Find("List").Find("Map2");
		
		m_StarGameBtObj = m_MapWinObj.transform.Find("start").gameObject;
		m_LockGameBtObj = m_MapWinObj.transform.Find("lock").gameObject;
		
		m_PageNumberLabel = m_MapWinObj.transform.Find("page").GetComponent<UILabel>();
		
		//==========================================================================
		
		//每页4个地图
		m_nMapItemCount = 4;
		m_nCurPage = 0;
		m_nCurMapList = 0;
		
		
		
		
		
		
		//第一套页面
		m_akMap1NameLabels = new UILabel[m_nMapItemCount];
		m_akMap1Items = new Transform[m_nMapItemCount];
		m_akMap1TypeLabels = new UILabel[m_nMapItemCount];
		m_akMap1LevelSprites = new UISprite[m_nMapItemCount];
		m_akMap1LockSprites = new UISprite[m_nMapItemCount];
		m_akMap1StarTrans = new Transform[m_nMapItemCount];
		m_akMap1IconSprites = new UISprite[m_nMapItemCount];
		
		
		
		UIGameEvent uie = null;
		for(int i = 0 ; i < m_nMapItemCount ; ++i )
		{
			// Slots are children named "0" to "3". Each needs name, type, trophy, lock, level and
			// Icon children plus a UIGameEvent component.
			m_akMap1Items[i] = m_tMapListTrans.Find(i.ToString());
			m_akMap1NameLabels[i] = m_akMap1Items[i].Find("name").GetComponent<UILabel>();
			m_akMap1TypeLabels[i] = m_akMap1Items[i].Find("type").GetComponent<UILabel>();
			m_akMap1LevelSprites[i] = m_akMap1Items[i].Find("trophy").GetComponent<UISprite>();
			m_akMap1LockSprites[i] = m_akMap1Items[i].Find("lock").GetComponent<UISprite>();
			m_akMap1StarTrans[i] = m_akMap1Items[i].Find("level");
			
			m_akMap1IconSprites[i] = m_akMap1Items[i].Find("Icon").GetComponent<UISprite>();
			
			
			
			uie = m_akMap1Items[i].GetComponent<UIGameEvent>();
			uie.onClick =  new UIGameEvent.VoidDelegate(Map_ChangerBt_Event);
			// Both containers report the slot index 0-3, not the level index; Map_ChangerBt_Event
			// adds the page offset.
			uie.m_nIndex = i;
		}
		
		
		//第二套页面
		m_akMap2TypeLabels = new UILabel[m_nMapItemCount];
		m_akMap2LevelSprites = new UISprite[m_nMapItemCount];
		m_akMap2LockSprites = new UISprite[m_nMapItemCount];
		m_akMap2StarTrans = new Transform[m_nMapItemCount];
		m_akMap2Items = new Transform[m_nMapItemCount];
		m_akMap2NameLabels = new UILabel[m_nMapItemCount];
		m_akMap2IconSprites = new UISprite[m_nMapItemCount];
		
		for(int i = 0 ; i < m_nMapItemCount ; ++i )
		{
			
			
			m_akMap2Items[i] = m_tMapList2Trans.Find(i.ToString());
			m_akMap2NameLabels[i] = m_akMap2Items[i].Find("name").GetComponent<UILabel>();
			m_akMap2TypeLabels[i] = m_akMap2Items[i].Find("type").GetComponent<UILabel>();
			m_akMap2LevelSprites[i] = m_akMap2Items[i].Find("trophy").GetComponent<UISprite>();
			m_akMap2LockSprites[i] = m_akMap2Items[i].Find("lock").GetComponent<UISprite>();
			m_akMap2StarTrans[i] = m_akMap2Items[i].Find("level");
			
			m_akMap2IconSprites[i] = m_akMap2Items[i].Find("Icon").GetComponent<UISprite>();
			
			
			
			uie = m_akMap2Items[i].GetComponent<UIGameEvent>();
			uie.onClick =  new UIGameEvent.VoidDelegate(Map_ChangerBt_Event);
			uie.m_nIndex = i;
		}
		
		
		//将界面隐藏掉
		m_tMapList2Trans.transform.localPosition = new Vector3(0f,2000f ,0f);
		
		//设置当前的选中地图
		m_tNowChangeMap = m_akMap1Items[0];
		
		// Map2 was first moved to y 2000 so only Map1 shows until a page turn tweens it in.
		// m_tNowChangeMap is set just above because ShowChange, called from here, resets that
		// slot's frame before highlighting the new one.
		ShowCurrentPageMap();
		
		WindEvent();
		
		//显示返回按钮
		m_Client.m_PublicWin.ShowReturnBtn();
		
		// Shows the name of the bike in use in the public window.
		m_Client.m_PublicWin.ShowMotoName(m_Client.m_nPlayerBase.m_MotoList[m_Client.m_nPlayerBase.m_CurrentMotoIndex]);
		
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// The "font" button goes to the next page and "back" to the previous one. "start" goes to the
	/// item shop, and the lock button unlocks curMapItem.
	/// </summary>
	void WindEvent()
	{
		//返回
		m_MapWinObj.transform.Find("back").GetComponent<UIGameEvent>().onClick =  new UIGameEvent.VoidDelegate(Map_BackBt_Event);
		//下一个摩托车
		m_MapWinObj.transform.Find("font").GetComponent<UIGameEvent>().onClick =  new UIGameEvent.VoidDelegate(Map_FrontBt_Event);
		//开始游戏
		m_MapWinObj.transform.Find("start").GetComponent<UIGameEvent>().onClick =  new UIGameEvent.VoidDelegate(Map_ItemChangeBt_Event);

		//解锁按钮
		m_LockGameBtObj.GetComponent<UIGameEvent>().onClick =  new UIGameEvent.VoidDelegate(Map_LockClearBt_Event);


	}
	
	//检查变化了的那个
	void ShowChange(Transform tMapSprite)
	{
		// The old highlight is reset before the new one is set, so choosing the same slot again
		// leaves it highlighted.
		UISprite changeSprite = m_tNowChangeMap.GetComponent<UISprite>();
		changeSprite.spriteName = "map_frame_2";
		
		changeSprite = tMapSprite.GetComponent<UISprite>();
		changeSprite.spriteName = "map_change_frame";
		m_tNowChangeMap = tMapSprite;
	}
	
	//显示当前页面的地图
	public void ShowCurrentPageMap()
	{
		Transform[] tNowMapItems = null ;
		UILabel[] tNowNameLabels = null ;
		UILabel[] tNowTypeLabels = null ;
		Transform[] tNowMapStarTrans = null ;
		UISprite[] tNowWinTrophySprite = null ;
		UISprite[] tNowLockSprites = null ;
		UISprite[] tNowIconSprites = null ;
		
		
		
		// Picks the cached arrays of whichever container shows the current page.
		if(m_nCurMapList == 0)
		{
			tNowMapItems = m_akMap1Items ;
			tNowNameLabels = m_akMap1NameLabels ;
			tNowTypeLabels = m_akMap1TypeLabels ;
			tNowMapStarTrans = m_akMap1StarTrans ;
			tNowWinTrophySprite = m_akMap1LevelSprites ;
			tNowLockSprites = m_akMap1LockSprites ;
			tNowIconSprites = m_akMap1IconSprites;
		}
		else
		{
			tNowMapItems = m_akMap2Items ;
			tNowNameLabels = m_akMap2NameLabels ;
			tNowTypeLabels = m_akMap2TypeLabels ;
			tNowMapStarTrans = m_akMap2StarTrans ;
			tNowWinTrophySprite = m_akMap2LevelSprites ;
			tNowLockSprites = m_akMap2LockSprites ;
			
			tNowIconSprites = m_akMap2IconSprites;
		}
		
		
		//第一页面
		int mapID = 0 ;
		for(int i = 0 ;i < m_nMapItemCount ; ++i )
		{

			
			
			// Level index for slot i; for example, page 2, slot 1 gives 2 * 4 + 1 = 9.
			mapID = m_nCurPage * m_nMapItemCount + i ;
			//取得当前地图信息。因为玩家会通关几个地图
			
			if(mapID < m_Client.m_nPlayerBase.m_LevelList.Count)
			{
				LevelItem tMapItem = m_Client.m_nPlayerBase.m_LevelList[mapID];
				
				tNowMapItems[i].gameObject.SetActive(true);
				
				
				//显示地图图标
				tNowIconSprites[i].spriteName = tMapItem.m_Road.m_szIcon;
				
				tNowNameLabels[i].text = tMapItem.m_Road.m_szName;
				
				//隐藏锁
				tNowLockSprites[i].gameObject.SetActive(false);
				
				// Type and stars are shown by default and hidden again only in the locked branch
				// below.
				tNowTypeLabels[i].gameObject.SetActive(true);
				tNowMapStarTrans[i].gameObject.SetActive(true);
				
				
				//新解锁的
				if(tMapItem.m_Lock == 0 ) 
				{
					//显示新地图标记
					tNowWinTrophySprite[i].gameObject.SetActive(true);
					
					// m_Lock 0 marks an unlocked map not yet finished: it gets the new badge and
					// zero lit stars.
					tNowWinTrophySprite[i].spriteName = "map_new";
					tNowWinTrophySprite[i].MakePixelPerfect();
					
					
					//显示地图类型
					tNowTypeLabels[i].text = GetMapType(tMapItem.m_Road.m_nMapType);
					
					//显示星星数量
					ShowLevel(0 , tNowMapStarTrans[i]);
				}//现在通的
				else if (tMapItem.m_Lock == 1)
				{
					//显示地图类型
					tNowTypeLabels[i].text = GetMapType(tMapItem.m_Road.m_nMapType);
					
					// The trophy needs both IsPass() and m_Level == 1; otherwise it is hidden. The
					// number of lit stars comes from GetPrice().
					if(tMapItem.IsPass() && tMapItem.m_Level == 1)
					{
						//显示奖杯
						tNowWinTrophySprite[i].gameObject.SetActive(true);
					
						tNowWinTrophySprite[i].spriteName = "map_trophy";
						//标准化
						tNowWinTrophySprite[i].MakePixelPerfect();
						
					}
					else
					{
						//隐藏奖杯
						tNowWinTrophySprite[i].gameObject.SetActive(false);
						
					}
					
					
					
					//显示星星数量
					ShowLevel(tMapItem.GetPrice() , tNowMapStarTrans[i]);
					
				}//没有通的
				else
				{
			
					//没有地图赢取的奖杯
					tNowWinTrophySprite[i].gameObject.SetActive(false);
			
					
					// Any other m_Lock value is drawn as locked: lock icon on, and trophy, type
					// and stars off.
					tNowLockSprites[i].gameObject.SetActive(true);
					
					
					tNowTypeLabels[i].gameObject.SetActive(false);
					tNowMapStarTrans[i].gameObject.SetActive(false);
					
					
				}
				
				
				
				
				// Gives every visible slot the normal frame; ShowChange below then highlights only
				// the first slot.
				tNowMapItems[i].GetComponent<UISprite>().spriteName = "map_frame_2";
			}
			else 	//为空。
			{
				// Slots past the end of the level list are hidden. With 10 levels, page 2 covers
				// indices 8-11, so slots 2 and 3 are hidden.
				tNowMapItems[i].gameObject.SetActive(false);
			}
			
					
		}
		//第一页面地图列表中第一个地图的信息。
		curMapItem = m_Client.m_nPlayerBase.m_LevelList[m_nCurPage * m_nMapItemCount];
		
		// Selects the page's first level, at index m_nCurPage * 4. Page turns only move to a page
		// whose first index is inside the list.
		ShowMapIndexInfo(curMapItem);
		
		ShowChange(tNowMapItems[0]);
		// ShowPage also stores the page's first level index as the player's current level.
		ShowPage();
	}
	
	//显示赢取的列表
	void ShowLevel(int nCount , Transform tWinTrophy)
	{
		UISprite starSprite = null ;
		// Each star holder has five children named "0" to "4", and the first nCount are lit. For
		// example, nCount 3 lights 0, 1 and 2 and dims 3 and 4; a value of 5 or more lights all
		// five.
		for(int i = 0 ; i < 5 ; ++i )
		{
			starSprite = tWinTrophy.Find(i.ToString()).GetComponent<UISprite>() ;
			if(nCount > i)
			{
				starSprite.spriteName = "map_star_1" ;
			}
			else 
			{
				starSprite.spriteName = "map_star_2" ;
			}
		}
	}
	
	void ChangePage()
	{
		// Only flips which container is current. MovePage must run first, since it treats the
		// current container as the one leaving.
		if(m_nCurMapList == 0)
		{
			m_nCurMapList = 1 ;
		}
		else 
		{
			m_nCurMapList = 0 ;
		}
	}
	
	//移动列表
	void MovePage(int nPageID )
	{
		

			
		//移动
		TweenPosition tMove0=null;
		TweenPosition tMove1=null;
		
		// The container current before ChangePage is tMove0, which slides out; the other is
		// tMove1, which slides in.
		if(m_nCurMapList == 0)
		{
			tMove0 = m_tMapListTrans.GetComponent<TweenPosition>() ;
			tMove1 = m_tMapList2Trans.GetComponent<TweenPosition>() ;
		}
		else
		{
			tMove0 = m_tMapList2Trans.GetComponent<TweenPosition>() ;
			tMove1 = m_tMapListTrans.GetComponent<TweenPosition>() ;
		}
		
		
		
		//往后翻
		if(nPageID == 1)
		{
			// Page forward: the old page tweens from 0 to -490 while the new one comes in from 490
			// to 0, both over 0.5 seconds.
			TweenPosBegin(tMove0,new Vector3(0,0,0) , new Vector3(-490,0,0) , 0.5f ,0);
			TweenPosBegin(tMove1,new Vector3(490,0,0) , new Vector3(0,0,0) , 0.5f ,0);
		}
		else 	//往前翻
		{
			// Page back is the mirror image: the old page leaves toward 490 and the new one enters
			// from -490.
			TweenPosBegin(tMove0,new Vector3(0,0,0) , new Vector3(490,0,0) , 0.5f ,0);
			TweenPosBegin(tMove1,new Vector3(-490,0,0) , new Vector3(0,0,0) , 0.5f ,0);
		}
		
	}
	
	//往前翻页
	public void Map_FrontBt_Event ( GameObject ButtonObj , int ButtonID )
	{
		//播放按钮声音
		SoundManger.playOneShot(Comm.Game_Sound_Btn , 1f);
		
		
		//去掉
		if((m_nCurPage * m_nMapItemCount + m_nMapItemCount) >= m_Client.m_nPlayerBase.m_LevelList.Count)
		{
			// Stops when the next page would start past the list. With 10 levels, moving to page 1
			// passes (8 < 10) but moving to page 2 stops (12 >= 10), so pages run 0 to 2.
			return ;
		}
		
		//设置到下一页
		m_nCurPage ++ ;
		
		//划屏效果
		MovePage(1);
		
		//修改页面地图列表更换
		ChangePage();
		
		//显示页面地图列表
		ShowCurrentPageMap();
		
	}
	
	//往后翻页
	public void Map_BackBt_Event ( GameObject ButtonObj , int ButtonID )
	{
		//播放按钮声音
		SoundManger.playOneShot(Comm.Game_Sound_Btn , 1f);

		//去掉
		if(m_nCurPage == 0)
		{
			// Already on the first page.
			return ;
		}
		
		//设置到上一页
		m_nCurPage -- ;
		
		//划屏
		MovePage(2);
		
		//修改页面地图列表更换
		ChangePage();
		
		
		//显示页面地图列表
		ShowCurrentPageMap();
		
	}
	
	void ShowPage()
	{
		// The label shows the 1-based page over ceil(levels / 4); for example, page 0 of 10 levels
		// reads 1/3.
		m_PageNumberLabel.text = (m_nCurPage + 1) + "/" + (Mathf.CeilToInt((float)m_Client.m_nPlayerBase.m_LevelList.Count / (float)(m_nMapItemCount))); 
		
		// Any page change resets the selected level to the first level on that page.
		m_Client.m_nPlayerBase.m_CurrentLevel = m_nCurPage * m_nMapItemCount ;
		
	}
	
	string GetMapType(int nMapType)
	{
		string sMapType = string.Empty;
		
		// Types 1 and 2 each get their own label; every other value, including 0, gets the third.
		if(nMapType == 1)
		{
			sMapType = "经典竞速";
		}
		else if(nMapType == 2)
		{
			sMapType = "生存模式";
		}
		else
		{
			sMapType = "障碍模式";
		}
		
		return sMapType;
	}
	
	void ShowMapIndexInfo( LevelItem tMapItem)
	{
		//显示地图信息
		Transform tMapInfoTransform = m_MapWinObj.transform.Find("levelInfo");
		
		//地图名称
		UILabel tMapNameLabel = tMapInfoTransform.Find("name").GetComponent<UILabel>();
		tMapNameLabel.text = tMapItem.m_Road.m_szName;
		
		//地图类型
		UILabel tMapTypeLabel = tMapInfoTransform.Find("type").GetComponent<UILabel>();
		tMapTypeLabel.text = GetMapType(tMapItem.m_Road.m_nMapType);
		
		//过完游戏需要速度
		UILabel tDestoryTimeLabel = tMapInfoTransform.Find("time").GetComponent<UILabel>();
		
		//如果通过了显示最快时间
		if(tMapItem.m_Lock == 1)
		{
			// The best time is shown only for m_Lock 1, with the last three characters of the
			// formatted time dropped.
			string tWinTime = SceneWin.GetFlotString(tMapItem.m_BestTime);
			
			//显示最快的记录时间
			tDestoryTimeLabel.text = "最佳记录: "	+ tWinTime.Substring(0 , tWinTime.Length - 3 );
		}
		else
		{
			tDestoryTimeLabel.text = string.Empty;
		}
		
		
		
		//圈数
		UILabel tMapCirCleCountLabel = tMapInfoTransform.Find("criclecount").GetComponent<UILabel>();
		tMapCirCleCountLabel.text = "圈数 " + tMapItem.m_Road.m_nLaps;
		
		//参赛选手
		UILabel tMapPlayCountLabel = tMapInfoTransform.Find("playercount").GetComponent<UILabel>();
		// The racer count adds one to the AI list for the player.
		tMapPlayCountLabel.text = "车手数 "	+ (tMapItem.m_Road.m_nAiMotoIDs.Length + 1);
		
		//过关条件
		UILabel tMapCONLabel = null;
		for(int i = 0 ;i < 3; ++i )
		{
			tMapCONLabel = tMapInfoTransform.Find("condition" + (i + 1)).GetComponent<UILabel>();
			// The three condition labels are filled in order. Label i gets m_szTaskTexts[i] only
			// while m_nTasks has more than i entries; otherwise it is blanked.
			if(tMapItem.m_Road.m_nTasks.Length > i)
			{
				tMapCONLabel.text = tMapItem.m_Road.m_szTaskTexts[i];
			}
			else
			{
				tMapCONLabel.text = string.Empty;
			}
		}
		if(tMapItem.m_Road.m_nTasks.Length == 0)
		{
			tMapCONLabel = tMapInfoTransform.Find("condition1").GetComponent<UILabel>();
			// With no tasks, the first label gets a default finish-condition text instead of
			// staying blank.
			tMapCONLabel.text = "前三名可通关";
		}
	
	
		
		//未解锁显示解锁按钮
		if(tMapItem.m_Lock == 2)
		{
			// Only m_Lock 2 swaps the start button for the unlock button, whose label shows
			// Comm.m_nMapLockPrice.
			m_StarGameBtObj.SetActive(false);
			m_LockGameBtObj.SetActive(true);
			
			m_LockGameBtObj.GetComponentInChildren<UILabel>().text = string.Empty + Comm.m_nMapLockPrice	+ "解锁";
		}
		else
		{
			m_LockGameBtObj.SetActive(false);
			m_StarGameBtObj.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// Turns each condition row into display text, one string per row. Element 0 is a type code and
	/// element 1 a count. Known codes get a phrase with the count, and unknown codes fall back to
	/// showing both raw numbers. Rows with code 0 read only element 0; every other code needs at
	/// least two elements. Example: {{1, 5}, {7, 2}} gives the gold-collect text with 5, then the
	/// fallback text with 7 and 2.
	/// </summary>
	public static string[] GetRoadCondition(int [][] nCondition )
	{
		string[] sInfo = new string[nCondition.Length] ;
		
		for(int i = 0 ; i < sInfo.Length ; ++i )
		{
			if(nCondition[i][0] == 0)
			{
				sInfo[i] = "无损害";
			}
			else if(nCondition[i][0] == 1)
			{
				sInfo[i] = "收集金币"+ nCondition[i][1] + "个";
			}
			else if(nCondition[i][0] == 2)
			{
				sInfo[i] = "收集氮气"+	nCondition[i][1] + "个";
			}
			else if(nCondition[i][0] == 4)
			{
				sInfo[i] = "跳台左 "+	nCondition[i][1] ;
			}
			else if(nCondition[i][0] == 5)
			{
				sInfo[i] = "跳台右 "+ nCondition[i][1] ;
			}
			else if(nCondition[i][0] == 6)
			{
				sInfo[i] = "水平螺旋"+	nCondition[i][1] + "次";
			}
			else if(nCondition[i][0] ==18)
			{
				sInfo[i] = "使用啤酒瓶"+	nCondition[i][1] + "次";
			}
			else if(nCondition[i][0] == 19)
			{
				sInfo[i] = "使用棒球棒"+	nCondition[i][1] + "次";
			}
			else if(nCondition[i][0] == 20)
			{
				sInfo[i] = "使用狗腿刀"+	nCondition[i][1] + "次";
			}
			
			else
			{
				sInfo[i] = "类型 " + nCondition[i][0] + " " + nCondition[i][1];
			}
			
			
		}
		
		return sInfo;
	
	}
	
	//开始地图
	void Map_ChangerBt_Event ( GameObject ButtonObj , int ButtonID )
	{
		//播放按钮声音
		SoundManger.playOneShot(Comm.Game_Sound_Btn , 1f);
		
		// ButtonID is the slot index 0-3, and adding the page offset gives the level index; for
		// example, page 1 slot 2 is level 6.
		int mapID = m_nCurPage * m_nMapItemCount + ButtonID ;
		
		//选中的地图
		m_Client.m_nPlayerBase.m_CurrentLevel = mapID ;
		
		curMapItem = m_Client.m_nPlayerBase.m_LevelList[mapID];
			
		ShowMapIndexInfo(curMapItem);
		
		//切换显示
		ShowChange(ButtonObj.transform);
		
		//播放地图切换动画
		ChangeMapEffect(ButtonID);
	}
	
	
	/// <summary>
	/// Unlocks curMapItem for Comm.m_nMapLockPrice gold: it sets m_Lock to 0 (the state drawn as
	/// new), saves the levels, passes the negated price to UseGold, saves currency and opens the
	/// item shop window. Without enough gold it opens the public window's gold purchase handler.
	/// The button sound plays only on success.
	/// </summary>
	void Map_LockClearBt_Event ( GameObject ButtonObj , int ButtonID  )
	{
		//检查金币是否能够解锁
		if(m_Client.m_nPlayerBase.m_Gold >= Comm.m_nMapLockPrice)
		{
			//播放购买小车声音
			SoundManger.playOneShot(Comm.Game_Sound_Btn , 1f);

			//设置地图状态
			curMapItem.m_Lock = 0 ;
			
			//保存地图信息
			m_Client.m_nPlayerBase.SaveMapLevel();
			
			//扣钱						
			m_Client.m_nPlayerBase.UseGold( - Comm.m_nMapLockPrice);
			//保存金币。
			m_Client.m_nPlayerBase.SaveCurrency();
		
			//开始游戏
			m_Client.ShowBuyItemWindow();
			
			
			//更新金币显示
			m_Client.m_PublicWin.ShowCurrency();
			
		}
		else
		{
			//购买道具
			m_Client.m_PublicWin.UIPublic_GoldBt_Event(this.gameObject , 0);
		}
		
	}
	
	//开始游戏 _Star_Game_Bt
	void Map_ItemChangeBt_Event ( GameObject ButtonObj , int ButtonID )
	{
		//检查体力是否足够支持游戏
		if(m_Client.m_nPlayerBase.m_PhysiclCount >= Comm.nStartGameNeedPhysical)
		{
			//播放按钮声音
			SoundManger.playOneShot(Comm.Game_Sound_Btn , 1f);

			//开始游戏
			m_Client.ShowBuyItemWindow();
		 } 
		 else
		{
			//补充物理
			m_Client.m_PublicWin.UIPublic_PhysicalBt_Event(this.gameObject , 0);
		}
		
		
		
	}
	
	/// <summary>
	/// Tweens the detail panel from a start point chosen by slot index to (233, 15), while scaling
	/// it from 0 to 1 over 0.5 seconds. The start x is -280 for even slots and -70 for odd ones.
	/// The start y is 70 for slots 0 and 1 and -60 for slots 2 and 3; for example, slot 3 gives x =
	/// -280 + 1 * 210 = -70 and y = 70 - 1 * 130 = -60.
	/// </summary>
	void ChangeMapEffect(int nMapPackItemID)
	{
		Vector3 toPos = new Vector3((-280 + nMapPackItemID % 2 * 210) ,( 70 - Mathf.Clamp(nMapPackItemID - 1 , 0 , 1) * 130) , 0f ) ;
		
		
		//获得地图信息子节点组件
		Transform tInfoTransform = m_MapWinObj.transform.Find("levelInfo");
		
		//移动地图信息
		TweenPosBegin(tInfoTransform.GetComponent<TweenPosition>() ,	toPos ,new Vector3(233f , 15f ,0f) , 0.5f , 0f );
		
		//显示地图信息
		TweenScaleBegin(tInfoTransform.GetComponent<TweenScale>(), new Vector3(0f ,0f ,0f) ,
			new Vector3(1f, 1f, 1f) , 0.5f , 0f );
	}
	
	///TweenPositiopn
	public static void TweenPosBegin(	TweenPosition tp ,Vector3 tFrom , Vector3 tTo ,float fduration, float fdelay )
	{
		tp.from = tFrom;
		tp.to = tTo;
		tp.duration = fduration;
		tp.delay = fdelay;
		// ResetToBeginning rewinds the tweener so it replays from tFrom even after an earlier run;
		// enabling it starts playback.
		tp.ResetToBeginning();
		tp.enabled = true;
 	}
	///TweenScale
	public static void TweenScaleBegin(TweenScale tp ,Vector3 tFrom , Vector3 tTo , float fduration, float fdelay )
	{
		tp.from = tFrom;
		tp.to = tTo;
		tp.duration = fduration;
		tp.delay = fdelay;
		// Same steps as TweenPosBegin, applied to a scale tweener.
		tp.ResetToBeginning();
		tp.enabled = true;
	}

}
