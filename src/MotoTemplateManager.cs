/*
 * Holds the fixed moto templates in an ArrayList and looks them up by m_nMotoID. Create must run
 * before GetTemplate, which returns null on an empty list. Create adds six templates with IDs 1 to
 * 6 in order, so list position ID-1 holds that ID.
 */
using UnityEngine;
using System.Collections;

public class MotoTemplateManager {
	
	
	/// <summary>
	/// Untyped list: every entry is cast to MotoTemplate when read.
	/// </summary>
	public System.Collections.ArrayList m_TempLateList=new System.Collections.ArrayList();
	
	
	
	public MotoTemplate GetTemplate(int nIndex)
	{

		// Only IDs from 1 to Count are looked up at all. Any other value, including 0, negatives
		// and IDs above Count, returns null.
		if(nIndex>0 && nIndex-1<m_TempLateList.Count)
		{
			// Fast path: GetTemplate(3) reads position 2, finds ID 3 and returns it without
			// scanning.
			MotoTemplate emplate = (MotoTemplate)m_TempLateList[nIndex-1];
			if(emplate.m_nMotoID==nIndex)
			{
				return emplate;
			}

			// Fallback when the list order does not match the IDs: a linear scan returns the first
			// template with that ID.
			for(int i=0; i<m_TempLateList.Count; i++)
			{
				emplate = (MotoTemplate)m_TempLateList[i];
				if(emplate.m_nMotoID==nIndex)
				{
					return emplate;
				}
			}
		}
		
		return null;
	}
	public void Create()
	{
		MotoTemplate template=null;
		template = new MotoTemplate();
		template.m_nMotoID=1;
		template.m_szName="长岭战豹";
		template.m_nType=1;
		template.m_szUi="ui_moto1";
		template.m_nCash=50;
		template.m_szLogo="moto1";
		template.m_nSpeed=3f;
		template.m_nRange=36.2f;
		template.m_nIntroduce="单缸低排量,速度有待考验的入门级摩托.";
		template.m_nStatus=0;
		// The first three templates cost 50, 70000 and 120000 and have status 0.
		m_TempLateList.Add(template);
		
		template = new MotoTemplate();
		template.m_nMotoID=2;
		template.m_szName="蓝宝龙300";
		template.m_nType=1;
		template.m_szUi="ui_moto2";
		template.m_nCash=70000;
		template.m_szLogo="moto2";
		template.m_nIntroduce="发动机功率大的双缸轻型的进阶型摩托.";
		template.m_nSpeed=5f;
		template.m_nRange=38f;
		template.m_nStatus=0;
		m_TempLateList.Add(template);
		
		template = new MotoTemplate();
		template.m_nMotoID=3;
		template.m_szName="川崎忍者";
		template.m_nType=1;
		template.m_szUi="ui_moto3";
		template.m_nCash=120000;
		template.m_szLogo="moto3";
		template.m_nSpeed=7f;
		template.m_nRange=40f;
		template.m_nIntroduce="敏捷的操控性与更快极速结合的进阶型摩托.";
		template.m_nStatus=0;
		m_TempLateList.Add(template);
		
		// Templates 4 to 6 cost 0, have status 1 and reuse the ui_moto1 to ui_moto3 prefabs with
		// the speeds of templates 1 to 3.
		template = new MotoTemplate();
		template.m_nMotoID=4;
		template.m_szName="AI1";
		template.m_nType=1;
		template.m_szUi="ui_moto1";
		template.m_nCash=0;
		template.m_szLogo="moto4";
		template.m_nIntroduce="这是一摩托车d";
		template.m_nSpeed=3f;
		template.m_nRange=36f;
		template.m_nStatus=1;
		m_TempLateList.Add(template);
		
		template = new MotoTemplate();
		template.m_nMotoID=5;
		template.m_szName="AI2";
		template.m_nType=1;
		template.m_szUi="ui_moto2";
		template.m_nCash=0;
		template.m_szLogo="moto5";
		template.m_nIntroduce="这是一摩托车e";
		template.m_nSpeed=5f;
		template.m_nRange=38f;
		template.m_nStatus=1;
		m_TempLateList.Add(template);
		
		template = new MotoTemplate();
		template.m_nMotoID=6;
		template.m_szName="AI3";
		template.m_nType=1;
		template.m_szUi="ui_moto3";
		template.m_nCash=0;
		template.m_szLogo="moto6";
		template.m_nIntroduce="这是一摩托车f";
		template.m_nSpeed=7f;
		template.m_nRange=40f;
		template.m_nStatus=1;
		m_TempLateList.Add(template);
	}
}
