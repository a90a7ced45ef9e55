/*
 * Turns a horizontal press-and-release drag into map page turns: dragging right more than 10
 * pixels goes back a page, left goes forward.
 */
using UnityEngine;

public class UiBagDrag : MonoBehaviour {
	
	Client m_client;
	
	float m_fMouseDownX;
	
	void Awake()
	{
		m_client = Client.Singleton();
	}
	
	void OnPress(bool isdown)
	{
		if(isdown)
		{
			m_fMouseDownX = Input.mousePosition.x;
		}
		else
		{
			float x = Input.mousePosition.x - m_fMouseDownX ;
			if(x > 10)
			{
				m_client.m_MapWin.Map_BackBt_Event(this.gameObject, 0);
			}
			else if (x < -10)
			{
				m_client.m_MapWin.Map_FrontBt_Event(this.gameObject, 0);
			}
		}
	}
	

	
}
