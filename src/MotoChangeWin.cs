/*
 * Shows a separate moto selection panel that cycles through the player's moto list with
 * wrap-around. For each moto it shows either a start button when the moto is owned or a buy button
 * when it is locked. Start returns to the main window and hides the shared public UI.
 */
using UnityEngine;

public class MotoChangeWin : MonoBehaviour {
	
	private Client m_Client;
	
	private GameObject m_Win;
	
	private GameObject m_BuyBtn;
	private GameObject m_StartGameBtn;
	
	private int m_nCurrentIndex;
	
	void Awake()
	{
		m_Client=Client.Singleton();
		m_Client.m_MotoChangeWin=this;
	}
	
	void Start () {
		
		m_Win=GameObject.Find("MotoChangePanel");
		m_StartGameBtn=m_Win.transform.Find("StarGame").gameObject;
		m_BuyBtn=m_Win.transform.Find("Buy").gameObject;
		// Browsing here always begins at list index 0, not at the player's current moto.
		m_nCurrentIndex=0;
		ShowMoto();
		
		WindEvent();
	}
	
	void WindEvent()
	{
		m_Win.transform.Find("back").GetComponent<UIGameEvent>().onClick=MotoChange_BackBt_Event;
		m_Win.transform.Find("font").GetComponent<UIGameEvent>().onClick=MotoChange_FrontBt_Event;
		
		m_StartGameBtn.GetComponent<UIGameEvent>().onClick=MotoChange_StartGameBt_Event;
		m_BuyBtn.GetComponent<UIGameEvent>().onClick=MotoChange_BuyBt_Event;
	}

	
	void Update () {
	
	}
	
	private void ShowMoto()
	{
		MotoItem Template=m_Client.m_nPlayerBase.m_MotoList[m_nCurrentIndex];
		m_Client.m_PublicWin.ShowMotoName(Template);
		// m_IsSelected 0 means locked, so buy is shown. Any other value shows start.
		if(Template.m_IsSelected==0)
		{
			m_StartGameBtn.SetActive(false);
			m_BuyBtn.SetActive(true);
		}
		else
		{
			m_StartGameBtn.SetActive(true);
			m_BuyBtn.SetActive(false);
		}
	}
	
	
	private void MotoChange_FrontBt_Event(GameObject obj,int nIndex)
	{
		m_nCurrentIndex--;
		// With 3 motos, index 0 goes to -1 and then wraps to 2.
		if(m_nCurrentIndex==-1)
		{
			m_nCurrentIndex=m_Client.m_nPlayerBase.m_MotoList.Count-1;
		}
		ShowMoto();
	}
	
	private void MotoChange_BackBt_Event(GameObject obj,int nIndex)
	{
		// With 3 motos, index 2 goes to 3 and then wraps to 0.
		m_nCurrentIndex++;
		if(m_nCurrentIndex==m_Client.m_nPlayerBase.m_MotoList.Count)
		{
			m_nCurrentIndex=0;
		}
		ShowMoto();
	}
	
	private void MotoChange_StartGameBt_Event(GameObject obj,int nIndex)
	{
		m_Client.ShowMainWindow();
		m_Client.m_PublicWin.ShowPublic(false);
	}
	
	private void MotoChange_BuyBt_Event(GameObject obj,int nIndex)
	{
	}
}
