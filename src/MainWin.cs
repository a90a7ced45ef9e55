/*
 * Builds the main menu screen, lets the player browse, buy and pick a motorbike, and starts a run.
 * Awake registers the window with the shared Client, and Start finds the child objects of
 * "MainPanel", shows the saved current moto, wires the click handlers and hides the sub-panels.
 * Every moto's ownership state lives in m_IsSelected on the player's moto list: 0 is locked, 1 is
 * owned and 2 is the current one. ShowMoto and BuyMotoUpdate move the 2 from one entry to another.
 * Buying, starting and several buttons hand off to PublicWin to show a gift offer.
 */
using UnityEngine;

public class MainWin : MonoBehaviour {
	
	public Client m_Client;

	public GameObject m_Win;
	
	public float m_nLeft;
	public float m_nTop;

	public GameObject m_MotoNodeObj;
	/// <summary>
	/// Index into the player's moto list of the moto on screen. It can differ from the player's
	/// saved current index while browsing locked motos.
	/// </summary>
	public int m_nCurrentMotoIndex;

	public GameObject m_StarBtn;
	public GameObject m_LockBtn;

	public GameObject m_SetWin;
	public GameObject m_AboutWin;
	public GameObject m_HelpWin;//帮助面板

/// <summary>
	/// 自定义商店GiftID
	/// </summary>
	public int m_nNewGiftID=5;
	/// <summary>
	/// 自定义商店GiftID
	/// </summary>
	public int m_nHappyGiftID=6;
	
	public GameObject m_GiftObj;
	/// <summary>
	/// Filled by IsShowGiftBtn and shown by Main_ShowGiftBt_Event when the gift button is clicked.
	/// </summary>
	public GiftTemplate m_nGiftTemplate;
	public int m_nGiftType=0;
	
	public GameObject m_MoreGameObj;
	
	public UILabel m_MotoDes;
	
	void Awake()
	{
		m_Client= Client.Singleton();
		m_Client.m_MainWin=this;
		// Example with a screen of 800x480 and m_nRatio 1: m_nLeft is -400, and m_nTop is 240 -
		// 105.6 = 134.4.
		m_nLeft= -Screen.width*0.5f*m_Client.m_nRatio;
		m_nTop=(Screen.height*0.5f-Screen.height*0.22f)*m_Client.m_nRatio;
	}
	
	void Start () {
		
		m_Win=GameObject.Find("MainPanel");
		
		// Each lookup assumes the named child exists; if it is missing, Find returns null and
		// reading .gameObject throws.
		m_StarBtn=m_Win.transform.Find("start").gameObject;
		
		m_SetWin=m_Win.transform.Find("SetPanel").gameObject;
		
		m_GiftObj=m_Win.transform.Find("gift").gameObject;
		
		m_AboutWin=m_Win.transform.Find("AboutPanel").gameObject;
		m_MoreGameObj=m_Win.transform.Find("more").gameObject;
		m_HelpWin=m_Win.transform.Find("HelpPanel").gameObject;
		
		m_MotoDes=m_Win.transform.Find("MotoDes").GetComponent<UILabel>();
		
		m_LockBtn=m_Win.transform.Find("lock").gameObject;
		
		m_Client.m_PublicWin.ShowReturnBtn();
		
		m_MotoNodeObj	= m_Win.transform.Find("moto").gameObject;
		
		// Browsing starts from the player's saved current moto.
		m_nCurrentMotoIndex=m_Client.m_nPlayerBase.m_CurrentMotoIndex;
		
		ShowMoto(m_Client.m_nPlayerBase.m_MotoList[m_nCurrentMotoIndex]);
		
		// The "more games" button is shown only when the SDK reports a count above zero.
		if(m_Client.m_RunSdk.GetMoreGame()>0)//isShowMore是否显示
		{
			m_MoreGameObj.SetActive(true);			
		}
		else
		{
			m_MoreGameObj.SetActive(false);
		}
		
		// Wiring must follow the Find calls above, because the handlers are attached to
		// m_MoreGameObj, m_SetWin, m_AboutWin, m_HelpWin and m_GiftObj.
		WindEvent();
		
		ShowAboutInfo();
		
		m_SetWin.SetActive(false);
		m_AboutWin.SetActive(false);
		m_HelpWin.SetActive(false);
		m_GiftObj.SetActive(false);
		// This runs after ShowMoto, so the lock button starts hidden even when the first moto
		// shown is locked.
		m_LockBtn.SetActive(false);
	}
	
	//设置UI事件
	void WindEvent()
	{
		// Every button routes clicks through a UIGameEvent onClick delegate, which receives the
		// clicked object and that component's m_nIndex.
		m_Win.transform.Find("start").GetComponent<UIGameEvent>().onClick=Main_StartBt_Event;
		m_Win.transform.Find("lock").GetComponent<UIGameEvent>().onClick=Main_BuyBt_Event;
		
		m_Win.transform.Find("set").GetComponent<UIGameEvent>().onClick=Main_SetBt_Event;
		m_Win.transform.Find("shop").GetComponent<UIGameEvent>().onClick=Main_ShoBt_Event;
		m_Win.transform.Find("about").GetComponent<UIGameEvent>().onClick=Main_AboutBt_Event;
		
		m_Win.transform.Find("help").GetComponent<UIGameEvent>().onClick=Main_HelpBt_Event;
		m_MoreGameObj.GetComponent<UIGameEvent>().onClick=Main_MoreBt_Event;
		
		
		
		m_Win.transform.Find("back").GetComponent<UIGameEvent>().onClick=Main_BackBt_Event;
		m_Win.transform.Find("font").GetComponent<UIGameEvent>().onClick=Main_FrontBt_Event;
		
		m_SetWin.transform.Find("set").Find("Close").GetComponent<UIGameEvent>().onClick=SetPanel_CloseBt_Event;
		m_AboutWin.transform.Find("about").Find("Close").GetComponent<UIGameEvent>().onClick=About_CloseBt_Event;
		

		UIGameEvent uigameevent=null;
		
		// Music and Sound share one handler and are told apart by m_nIndex: 0 is music, 1 is
		// sound.
		uigameevent=m_SetWin.transform.Find("set").Find("Music").GetComponent<UIGameEvent>();
		uigameevent.onClick=SetPanel_SetBt_Event;
		uigameevent.m_nIndex=0;

		uigameevent=m_SetWin.transform.Find("set").Find("Sound").GetComponent<UIGameEvent>();
		uigameevent.onClick=SetPanel_SetBt_Event;
		uigameevent.m_nIndex=1;
		
		m_GiftObj.GetComponent<UIGameEvent>().onClick=Main_ShowGiftBt_Event;
		
		m_HelpWin.transform.Find("help").Find("Close").GetComponent<UIGameEvent>().onClick=Help_CloseBt_Event;
	}
	
	void Update () {
	
	}
	
	void OnDestroy()
	{
		// Clears the Client's back-reference so it does not keep pointing at a destroyed window.
		m_Client.m_MainWin=null;
	}
	
	//摩托
	public void ShowMoto(MotoItem Template)
	{
		// Removes the old model, then instantiates the moto's prefab under the moto node.
		ClearMotoModle();
		LoadMoto(Template.m_Moto.m_szUi,m_MotoNodeObj);
		
		m_Client.m_PublicWin.ShowMotoName(Template);
		// A locked moto turns the start button into a lock sprite.
		if(Template.m_IsSelected==0)
		{
			m_StarBtn.GetComponent<UISprite>().spriteName="Main_lock_bt";
		}
		else if(Template.m_IsSelected==1)
		{
			m_Client.m_nPlayerBase.m_MotoList[m_Client.m_nPlayerBase.m_CurrentMotoIndex].m_IsSelected=1;
			m_Client.m_nPlayerBase.m_CurrentMotoIndex=m_nCurrentMotoIndex;
			Template.m_IsSelected=2;
			m_StarBtn.GetComponent<UISprite>().spriteName="Main_Start_Bt";
		}
		else
		{
			m_StarBtn.GetComponent<UISprite>().spriteName="Main_Start_Bt";
		}
		// The lock (buy) button is visible only for locked motos.
		m_LockBtn.SetActive(Template.m_IsSelected==0);
		
		m_MotoDes.text=Template.m_Moto.m_nIntroduce;
	
	}

	public void Main_StartBt_Event(GameObject obj,int nIndex)
	{
		SoundManger.playOneShot(Comm.Game_Sound_gold,1f);
		MotoItem Template=m_Client.m_nPlayerBase.m_MotoList[m_nCurrentMotoIndex];
		if(Template.m_IsSelected==0)
		{
			// A locked moto sends the player to a gift offer instead of a run: template 15 for
			// list index 2 and template 14 for any other index.
			if(m_nCurrentMotoIndex == 2)
			{
				m_Client.m_PublicWin.m_nGiftTemplate=m_Client.m_GiftEemplateManger.GetTemplate(15);
				m_Client.m_PublicWin.ShowGiftInfo();
			}
			else
			{
				m_Client.m_PublicWin.m_nGiftTemplate=m_Client.m_GiftEemplateManger.GetTemplate(14);
			}
			m_Client.m_PublicWin.ShowGiftInfo();
		}
		else
		{	
			
			// Commits the browsed moto as current and saves before switching to the map window.
			m_Client.m_nPlayerBase.m_CurrentMotoIndex=m_nCurrentMotoIndex;
			m_Client.m_nPlayerBase.SaveMotoItem();
			m_Client.ShowMapWindow();
			
			// When the SDK popup order is 1, a random gift is offered. It comes from the 10 RMB
			// list when GetDateType() returns 1, otherwise from the 20 RMB list.
			if(m_Client.m_RunSdk.GetPopupOrder()==1)//isShowGift是否显示
			{
				int giftid=0;
				if(m_Client.m_PublicWin.GetDateType()==1)
				{
					giftid=m_Client.m_PublicWin.m_n10RMBGift[Random.Range(0,m_Client.m_PublicWin.m_n10RMBGift.Length)];
				}
				else
				{
					giftid=m_Client.m_PublicWin.m_n20RMBGift[Random.Range(0,m_Client.m_PublicWin.m_n20RMBGift.Length)];
				}
				m_Client.m_PublicWin.m_nGiftTemplate=m_Client.m_GiftEemplateManger.GetTemplate(giftid);
				m_Client.m_PublicWin.ShowGiftInfo();
			}
		}
	}
	
	public void Main_BuyBt_Event(GameObject obj,int nIndex)
	{
		SoundManger.playOneShot(Comm.Game_Sound_gold,1f);
		MotoItem Template=m_Client.m_nPlayerBase.m_MotoList[m_nCurrentMotoIndex];
		
		// The purchase succeeds only when gold covers the moto's m_nCash. For example, 70000 gold
		// buys the second template exactly.
		if(m_Client.m_nPlayerBase.m_Gold>=Template.m_Moto.m_nCash)
		{
			// Ownership is updated before the saves below, so the saved moto list already has the
			// new moto as current.
			BuyMotoUpdate();
			// UseGold is passed the price negated.
			m_Client.m_nPlayerBase.UseGold(-Template.m_Moto.m_nCash);
			m_Client.m_nPlayerBase.SaveCurrency();
			m_Client.m_nPlayerBase.SaveMotoItem();
			m_Client.m_PublicWin.ShowCurrency();
		}
		else
		{
			// Not enough gold: the flag marks that the gift offer came from a moto purchase, and
			// gift template 10 is shown.
			m_Client.m_PublicWin.m_bIsMotoGold=true;
			m_Client.m_PublicWin.m_nGiftTemplate=m_Client.m_GiftEemplateManger.GetTemplate(10);
			m_Client.m_PublicWin.ShowGiftInfo();
		}
	}
	//购买了新车后摩托状态
	public void BuyMotoUpdate()
	{
		m_StarBtn.GetComponent<UISprite>().spriteName="Main_Start_Bt";
		m_LockBtn.SetActive(false);
		// Same state change as the owned branch of ShowMoto: the old current drops to 1 and the
		// bought moto becomes 2. It also swaps the buttons without reloading the model.
		m_Client.m_nPlayerBase.m_MotoList[m_Client.m_nPlayerBase.m_CurrentMotoIndex].m_IsSelected=1;
		m_Client.m_nPlayerBase.m_CurrentMotoIndex=m_nCurrentMotoIndex;
		m_Client.m_nPlayerBase.m_MotoList[m_nCurrentMotoIndex].m_IsSelected=2;

	}
	
	public void Main_SetBt_Event(GameObject obj,int nIndex)
	{
		SoundManger.playOneShot(Comm.Game_Sound_gold,1f);
		m_SetWin.SetActive(true);
		ShowSetPanel();
	}
	public void Main_ShoBt_Event(GameObject obj,int nIndex)
	{
		// Opens the shop by running PublicWin's gift-button handler on its "GoldList/gift" child
		// with index 0.
		m_Client.m_PublicWin.ShopPanel_GiftBt_Event(m_Client.m_PublicWin.m_ShopWin.transform.Find("GoldList").Find("gift").gameObject,0);
	}
	private void Main_FrontBt_Event(GameObject obj,int nIndex)
	{
		SoundManger.playOneShot(Comm.Game_Sound_gold,1f);
		// Steps backward with wrap-around. With 3 motos, index 0 goes to -1 and then to 2.
		m_nCurrentMotoIndex--;
		if(m_nCurrentMotoIndex==-1)
		{
			m_nCurrentMotoIndex=m_Client.m_nPlayerBase.m_MotoList.Count-1;
		}
		ShowMoto(m_Client.m_nPlayerBase.m_MotoList[m_nCurrentMotoIndex]);
	}
	private void Main_BackBt_Event(GameObject obj,int nIndex)
	{
		SoundManger.playOneShot(Comm.Game_Sound_gold,1f);
		// Steps forward with wrap-around. With 3 motos, index 2 goes to 3 and then to 0.
		m_nCurrentMotoIndex++;
		if(m_nCurrentMotoIndex==m_Client.m_nPlayerBase.m_MotoList.Count)
		{
			m_nCurrentMotoIndex=0;
		}
		ShowMoto(m_Client.m_nPlayerBase.m_MotoList[m_nCurrentMotoIndex]);
	}
	public void ClearMotoModle()
	{
		for (int i = 0; i < m_MotoNodeObj.transform.childCount; i++)
		{
			Destroy(m_MotoNodeObj.transform.GetChild(0).gameObject);
		}
	}
	
	/// <summary>
	/// Loads "Perfabs/&lt;name&gt;" from Resources, parents the instance and resets its local
	/// transform, so the model sits at the parent's origin with no rotation and unit scale.
	/// </summary>
	public static GameObject LoadMoto(string sFileName,GameObject parent) 
	{
		string sPath = "Perfabs/" + sFileName;
		GameObject prefab = Resources.Load(sPath) as GameObject;
		GameObject Panel = MonoBehaviour.Instantiate(prefab) as GameObject;
		Panel.name = sFileName;
		Panel.transform.parent = parent.transform;
		Panel.transform.localPosition = new Vector3(0,0,0);
		Panel.transform.localEulerAngles = new Vector3(0,0,0);
		Panel.transform.localScale = new Vector3(1,1,1);
		return Panel;
	}
	/// <summary>
	/// 设置界面显示
	/// </summary>
	public void ShowSetPanel()
	{
		// The label's parent is the toggle knob. It is placed at x 37 when on and x 120 when off,
		// with row y 50 for music and -38 for sound.
		UILabel label=m_SetWin.transform.Find("set").Find("Music").GetComponentInChildren<UILabel>();
		if(SoundManger._isOpenMusic)
		{
			label.text="开";
			label.transform.parent.transform.localPosition=new Vector3(37,50,0);
			// Music playback is also brought in line with the flag, so this method both applies
			// and shows the setting.
			SoundManger.resumeMusic();
		}
		else
		{
			label.text="关";
			label.transform.parent.transform.localPosition=new Vector3(120,50,0);
			SoundManger.stopMusic();
		}
		
		label=m_SetWin.transform.Find("set").Find("Sound").GetComponentInChildren<UILabel>();
		if(SoundManger._isOpenSound)
		{
			label.text="开";
			label.transform.parent.transform.localPosition=new Vector3(37,-38,0);
		}
		else
		{
			label.text="关";
			label.transform.parent.transform.localPosition=new Vector3(120,-38,0);
		}
		SoundManger.playOneShot(Comm.Game_Sound_gold,1f);
	}
	
	public void SetPanel_CloseBt_Event(GameObject obj,int nIndex)
	{
		SoundManger.playOneShot(Comm.Game_Sound_gold,1f);
		m_SetWin.SetActive(false);
	}
	
	public void SetPanel_SetBt_Event(GameObject obj,int nIndex)
	{
		// Flips the chosen flag, saves both flags, then redraws the panel, which also starts or
		// stops the music.
		if(nIndex==0)
		{
			SoundManger._isOpenMusic=!SoundManger._isOpenMusic;
		}
		else
		{
			SoundManger._isOpenSound=!SoundManger._isOpenSound;
		}
		
		SoundManger.SaveEnble();
		ShowSetPanel();
	}

	public void Main_ShowGiftBt_Event(GameObject obj,int nIndex)
	{
		SoundManger.playOneShot(Comm.Game_Sound_gold,1f);
		m_Client.m_PublicWin.m_nGiftTemplate=m_nGiftTemplate;
		m_Client.m_PublicWin.ShowGiftInfo();
	}
	
	public void IsShowGiftBtn()
	{
		// Random.Range on ints excludes the upper bound, so the index always lies in [0, Length).
		int giftid=m_Client.m_PublicWin.m_n20RMBGift[Random.Range(0,m_Client.m_PublicWin.m_n20RMBGift.Length)];
		m_nGiftTemplate=m_Client.m_GiftEemplateManger.GetTemplate(giftid);
		UILabel label=m_GiftObj.GetComponentInChildren<UILabel>();
		label.text=m_nGiftTemplate.m_Name;
		
	}
	
	private void Main_AboutBt_Event(GameObject obj,int nIndex)
	{
		SoundManger.playOneShot(Comm.Game_Sound_gold,1f);
		m_AboutWin.SetActive(true);
	}
	
	private void About_CloseBt_Event(GameObject obj,int nIndex)
	{
		SoundManger.playOneShot(Comm.Game_Sound_gold,1f);
		m_AboutWin.SetActive(false);
	}
	
	private void ShowAboutInfo()
	{
		// The About text comes from the SDK once, at Start.
		string str=m_Client.m_RunSdk.ReadCompanyDesc();//获取关于信息
		m_AboutWin.transform.Find("about").Find("info").GetComponent<UILabel>().text=str;
	}
	
	private void Main_MoreBt_Event(GameObject obj,int nIndex)
	{
		SoundManger.playOneShot(Comm.Game_Sound_gold,1f);
		m_Client.m_RunSdk.OpenMoreGame();//更多游戏接口
	}
	
	private void Main_HelpBt_Event(GameObject obj,int nIndex)
	{
		SoundManger.playOneShot(Comm.Game_Sound_gold,1f);
		m_HelpWin.SetActive(true);
	}
	
	private void Help_CloseBt_Event(GameObject obj,int nIndex)
	{
		SoundManger.playOneShot(Comm.Game_Sound_gold,1f);
		m_HelpWin.SetActive(false);
	}
}
