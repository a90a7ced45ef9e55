/*
 * Drives one popup dialog that shows a message with either a single confirm button or an Ok/Cancel
 * pair. Start registers the component with the Client singleton, finds the window's parts by name,
 * wires their clicks and hides the window. The Show methods then open it, set the text, choose
 * which buttons are visible and store the callbacks that the click handlers run.
 */
using UnityEngine;
using System.Collections;

public partial class PromptWin : MonoBehaviour {
	private Client m_Client;
	
	public GameObject m_WinObj;
	public UILabel m_Content;
	public GameObject m_ConfirmObj;
	public GameObject m_OkObj;
	public GameObject m_CancelObj;
	public Animation m_WindAnimation;
	
	public Prompt_Confirm_Delegate m_Prompt_Confirm_Delegate;
	public Prompt_Ok_Delegate m_Prompt_Ok_Delegate;
	public Prompt_Cancel_Delegate m_Prompt_Cancel_Delegate;
	
	private string m_OpenWindAnimName = "OpenWind";
	
	private PromptWin(){}

	void Start () {
		m_Client = Client.Singleton();
		m_Client.m_PromptWin = this;
		
		// These lookups run before the window is deactivated below, because GameObject.Find only
		// finds active objects.
		m_WinObj = GameObject.Find("PromptWin");
		m_Content = GameObject.Find("PromptWin/Content").GetComponent<UILabel>();
		m_ConfirmObj = GameObject.Find("PromptWin/Confirm");
		m_OkObj = GameObject.Find("PromptWin/Ok");
		m_CancelObj = GameObject.Find("PromptWin/Cancel");
		m_WindAnimation = m_WinObj.transform.Find("PromptWinPart").animation;
		WindEvent();
		m_WinObj.SetActive(false);
		
		m_WinObj.transform.localPosition = new Vector3( 0f , 0f , -600f );
	}
	
	private void WindEvent()
	{
		m_OkObj.GetComponent<UIGameEvent>().onClick = new UIGameEvent.VoidDelegate(PromptWin_Ok_Event);
		m_CancelObj.GetComponent<UIGameEvent>().onClick = new UIGameEvent.VoidDelegate(PromptWin_Cancel_Event);
		m_ConfirmObj.GetComponent<UIGameEvent>().onClick = new UIGameEvent.VoidDelegate(PromptWin_Confirm_Event);
	}
	
	public void ShowConfirm( string content , Prompt_Confirm_Delegate onConfirm )
	{
		Open();
		
		m_Content.GetComponent<UILabel>().text = content;
		m_ConfirmObj.SetActive(true);
		m_OkObj.SetActive(false);
		m_CancelObj.SetActive(false);
		
		// Only the delegate for the visible button is replaced; the Ok and Cancel delegates keep
		// their earlier values while their buttons stay hidden.
		m_Prompt_Confirm_Delegate = onConfirm;
	}
	
	public void ShowOkCancel( string content , Prompt_Ok_Delegate onOk , Prompt_Cancel_Delegate onCancel)
	{
		Open();
		
		m_Content.GetComponent<UILabel>().text = content;
		m_OkObj.SetActive(true);
		m_CancelObj.SetActive(true);
		m_ConfirmObj.SetActive(false);
		
		m_Prompt_Ok_Delegate = onOk;
		m_Prompt_Cancel_Delegate = onCancel;
	}
	
	public void Hide()
	{
		// Every click handler goes through here, so each button press plays this sound.
		SoundManger.playOneShot(Comm.Game_Sound_Btn, 1f);
		m_WinObj.SetActive(false);
	}	
	
	IEnumerator HideDelay()
	{
		yield return 0f;
	}
	
	public void Open()
	{
		m_WinObj.SetActive(true);
	}

	public void PromptWin_Confirm_Event( GameObject sender , int param )
	{
		// The window is hidden before the callback runs, so a callback that opens another prompt
		// is not hidden straight away.
		Hide();
		
		if( m_Prompt_Confirm_Delegate!=null )
			m_Prompt_Confirm_Delegate();
	}
	public void PromptWin_Ok_Event( GameObject sender , int param )
	{
		Hide();
		
		if( m_Prompt_Ok_Delegate!=null )
			m_Prompt_Ok_Delegate();
	}
	public void PromptWin_Cancel_Event( GameObject sender , int param )
	{
		Hide();
		
		if( m_Prompt_Cancel_Delegate!=null )
			m_Prompt_Cancel_Delegate();
	}
}
