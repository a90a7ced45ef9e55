using UnityEngine;

public class Item 
{
	/// <summary>
	/// Taken from the client singleton's scene window in the constructor, so an Item must be built
	/// only after that scene exists.
	/// </summary>
	public Scene m_pScene;
	
	public int m_Index;
	/// <summary>
	/// The model instance; it is placed at m_vPos and named from m_Index.
	/// </summary>
	public GameObject m_Perfab;
	/// <summary>
	/// The effect instance; when the template names an effect, it is the visible object and takes
	/// the collider in place of the model.
	/// </summary>
	public GameObject m_PerfabEff;
	
	public ItemState.STATUS m_Status;
	public string m_Name;
	
	/// <summary>
	/// Stays null until Create builds it, so Update and every ChangeTo method must wait until
	/// Create has run.
	/// </summary>
	public StateMachine<Item> m_sm;
	
	public ItemState.None m_None;
	public ItemState.Create m_Create;
	public ItemState.Idle m_Idle;
	public ItemState.Patrol m_Patrol;
	public ItemState.Rotation m_Rotation;
	public ItemState.Zoom m_Zoom;
	public ItemState.GoldAttrace m_GoldAttrace;
	public ItemState.NitrogenAttrace m_NitrogenAttrace;
	public ItemState.MagnetAttrace m_MagnetAttrace;
	public ItemState.Missle m_Missle;
	public ItemState.Breach m_Breach;
	public ItemState.PickWeapons m_PickWeapons;
	public ItemState.ThrowWeapons m_ThrowWeapons;
	public ItemState.Death m_Death;
	public ItemTemplate m_Template;
	public float m_Angle;
	/// <summary>
	/// Flat list of x, z pairs that Patrol visits in turn; null makes Patrol fall back to Idle.
	/// </summary>
	public float[] m_p;
	/// <summary>
	/// Only template 15 resets this in Create; Forward adds the distance moved for that template.
	/// </summary>
	public float m_n3DHigh;
	/// <summary>
	/// Last downward ground hit found by Forward.
	/// </summary>
	public RaycastHit m_Hit;
	public Vector3 m_vPos = new Vector3();
	/// <summary>
	/// Ray origin reused by Forward, set 1.6 above the current height at the candidate point.
	/// </summary>
	public Vector3 m_vDown = new Vector3();
	public Item() 
	{
		m_pScene = Client.Singleton().m_SceneWin.m_Scene;
	}

	//dump 调试
	public virtual string dump()
	{
		// 物品 type + id + name + state + index
		return string.Format(" 物品 type = {0}, id = {1}, name = {2}, state = {3}, index = {4}", 
			m_Template.Type, m_Template.ID, m_Template.Name, m_Status, m_Index);
	}
	//update 生命期
	public void Update(float fCost)
	{
		// Passes the frame time to whichever state is current; the states count their own timers
		// from it.
		m_sm.Update(fCost);
		
	}
	//create 产生道具物品
	public bool Create(int nItemIndex, int nTemplate, Vector3 vPos, float[] p)
	{
		m_Status = ItemState.STATUS.NONE;
		m_Index = nItemIndex;
		
		m_p = p;
		// Template ID checks below pick per-item height, scale and collect behaviour; Type picks
		// the state that follows Create.
		m_Template = Client.Singleton().m_ItemManager.GetTemplateAt(nTemplate);
		
		if(m_Template.ID == 15)
		{
			m_n3DHigh = 0;
		}


		// The height is the higher of ground and the given y. Example: ground 2.0 and vPos.y 1.5
		// give 2.0, then 2.5 for template 1.
		float fY = m_pScene.m_Player.GetGroundHeight(vPos.x, vPos.y, vPos.z);
		if(fY < vPos.y)
		{
			fY = vPos.y;
		}
		if(m_Template.ID == 1)//金币的悬空高度
		{	
			fY += 0.5f;
		}
		else if(m_Template.ID == 15)
		{
			fY += 0.5f;
		}


		
		// m_vPos also feeds the Create state, which moves the model here again later.
		m_vPos.Set(vPos.x, fY, vPos.z);

		//模型与特效的关系
		if (m_Template.Model != string.Empty)//道具模型名
		{			
			GameObject objEntry = Resources.Load("Perfabs/" + m_Template.Model) as GameObject;
			m_Perfab = GameObject.Instantiate(objEntry) as GameObject;
			if (null == m_Perfab)
			{
				Debug.LogError("模型名: " + m_Template.Model);
			}
			m_Perfab.transform.parent = Client.Singleton().m_MapObj.transform;
			m_Perfab.transform.position = m_vPos;
		}
		if(m_Template.Effect != string.Empty)
		{			
			//显示特效，调整位置
			m_vPos.y += 0.9f;
			
			GameObject objEntry = Resources.Load("effect/" + m_Template.Effect) as GameObject;	
			m_PerfabEff = GameObject.Instantiate(objEntry) as GameObject;
			if (null == m_PerfabEff)
			{
				Debug.LogError("显示特效名: " + m_Template.Effect);
			}
			m_PerfabEff.transform.parent = Client.Singleton().m_MapObj.transform;
			m_PerfabEff.transform.position = m_vPos;
			// Objects are named index plus 100, so index 5 becomes "105".
			m_PerfabEff.name = (m_Index + 100).ToString();

			// With an effect present, the model starts hidden, and the Create state later keeps it
			// hidden.
			if(m_Perfab != null)
			{
				m_Perfab.SetActive(false);
			}
		}
		// Type 1 items are added to m_ItemListB here; template ID 1 items are also added to
		// m_ItemListC near the end.
		if(m_Template.Type == 1)//是金币，则记录于镜头
		{
			m_pScene.m_ItemListB.Add(this);
		}

		if(m_Perfab != null)
		{
			//道具的方向与方向吻合
			if(m_pScene.m_Player.m_Hit.transform != null)
			{
				// Copies the rotation of the road surface the player last hit and adds 180 degrees
				// of yaw when the road's m_nMoveDir is -1.
				m_Perfab.transform.eulerAngles = new Vector3(m_pScene.m_Player.m_Hit.transform.eulerAngles.x, 
					m_pScene.m_Player.m_Hit.transform.eulerAngles.y + (m_pScene.m_Road.m_nMoveDir == -1 ? 1 : 0) * 180, 
					m_pScene.m_Player.m_Hit.transform.eulerAngles.z);


				// Templates 16 and 17 widen along x by the road's extra x scale. Example: model x
				// 1 on a road of x scale 3 gives x 3.
				if(m_Template.ID == 16 ||
					m_Template.ID == 17)
				{
					Vector3 tempScale = m_Perfab.transform.localScale;	
					tempScale.x += m_pScene.m_Player.m_Hit.transform.localScale.x - 1;
					m_Perfab.transform.localScale = tempScale;
				}
			}
			else
			{
				Debug.LogError("道具取路面的方向错误");

			}					
			m_Perfab.name = (m_Index + 100).ToString();
		}
		
		//道具的碰撞盒大小
		if(m_Template.Score[0] != 0 || m_Template.Score[1] != 0 || m_Template.Score[2] != 0)
		{
			
			if(m_PerfabEff != null)
			{
				BoxCollider bc = m_PerfabEff.GetComponent<BoxCollider>();
				// Effect colliders take the template size.
				bc.size = new Vector3(m_Template.Score[0], m_Template.Score[1], m_Template.Score[2]);
			}
			else	//奖励道具(20块,20圆,狗头)没有特效模型
			{
				BoxCollider bc = m_Perfab.GetComponent<BoxCollider>();
				bc.size = new Vector3(m_Template.Score[0], m_Template.Score[1], m_Template.Score[2]);
			}						
		}


		
		
		//create statemachine
		m_sm = new StateMachine<Item>(this);
		
		m_None = new ItemState.None(this);
		m_Create = new ItemState.Create(this);
		m_Idle = new ItemState.Idle(this);
		m_Patrol = new ItemState.Patrol(this);
		m_Rotation = new ItemState.Rotation(this);
		m_Zoom = new ItemState.Zoom(this);
		m_GoldAttrace = new ItemState.GoldAttrace(this);
		m_NitrogenAttrace = new ItemState.NitrogenAttrace(this);
		m_MagnetAttrace = new ItemState.MagnetAttrace(this);
		m_Missle = new ItemState.Missle(this);
		m_Breach = new ItemState.Breach(this);
		m_PickWeapons = new ItemState.PickWeapons(this);
		m_ThrowWeapons = new ItemState.ThrowWeapons(this);
		m_Death = new ItemState.Death(this);
		// The Create state moves straight on to the state chosen from the template Type.
		ChangeToCreate();
		
		
		//Add item
		m_pScene.m_ActiveItems.Add(this);
		
		if(m_Template.ID == 1)
		{
			m_pScene.m_ItemListC.Add(this);
		}
		
		return true;
	}
	
	
	//Destory 释放道具
	
	public void Release()
	{
		GameObject.Destroy(m_Perfab);	
		m_Perfab = null;
	}	
	
	
	//SetCollider 设置碰撞盒
	public void SetCollider(float fCollider, bool bAllChange = true)
	{
		// Resizes the effect's collider when there is one, else the model's.
		BoxCollider bc = (m_PerfabEff != null ? m_PerfabEff : m_Perfab).GetComponent<BoxCollider>();
		// When bAllChange is false, height becomes twice the current one. Example: y 1 and
		// fCollider 3 give size 3, 2, 3; with true it is 3, 3, 3.
		float fHigh = bc.size.y * 2;//对应与原本道具collider的高度比例
		if (bAllChange) {
			fHigh = fCollider;
		}
		bc.size = new Vector3(fCollider, fHigh, fCollider);
	}
	
	
	//Collect 道具收集
	public void Collect(int nPlayer)
	{
		// The switch is keyed on template ID; nPlayer 8 goes to the local player, and any other
		// value indexes m_AiMotos.
		int nType = m_Template.ID;
		// Only the local player's pickups set this, so TaskPrompt runs only for them.
		bool bBroadcast = false;
		switch(nType)
		{
		case 1:
			if(nPlayer == 8)
			{
				ChangeToGoldAttrace(nType);
				bBroadcast = true;
			}
			break;
		case 2:
			if(nPlayer == 8)
			{
				ChangeToNitrogenAttrace(nType);
				bBroadcast = true;
			}
			break;
		case 3:
			if(nPlayer == 8)
			{
				ChangeToMagnetAttrace(nType);
				bBroadcast = true;
			}
			break;
		case 4:
			if(nPlayer == 8)
			{
				m_pScene.m_Player.ChangeToJumpLeft(nType);
				bBroadcast = true;
			}
			else
			{
				// Templates 4, 5 and 6 are the only cases where a non-8 collector gets a reaction.
				m_pScene.m_AiMotos[nPlayer].SetStateJumpLeft();
			}
			break;
		case 5:
			if(nPlayer == 8)
			{
				m_pScene.m_Player.ChangeToJumpRight(nType);
				bBroadcast = true;
			}
			else
			{
				m_pScene.m_AiMotos[nPlayer].SetStateJumpRight();
			}
			break;
		case 6:
			if(nPlayer == 8)
			{
				m_pScene.m_Player.ChangeToJump(nType);
				bBroadcast = true;
			}
			else
			{
				m_pScene.m_AiMotos[nPlayer].SetStateJump();
			}
			break;
		case 7:
			if(nPlayer == 8)
			{
				m_pScene.m_Player.AddSpeedArea(nType);
				bBroadcast = true;
			}
			break;
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
			if(nPlayer == 8)
			{
				m_pScene.m_Player.Impact(m_Perfab, nType);
				bBroadcast = true;
			}
			break;
		case 13:
		case 14:
			if(nPlayer == 8)
			{
				m_pScene.m_Player.Bump(nType);
				bBroadcast = true;
			}
			break;
		case 16:
			if(nPlayer == 8)
			{
				m_pScene.m_Player.DestinationBegin(nType);
				bBroadcast = true;
			}
			break;
		case 17:
			if(nPlayer == 8)
			{
				m_pScene.m_Player.DestinationEnd(nType);
				bBroadcast = true;
			}
			break;
		case 18:
		case 19:
		case 20:
			if(nPlayer == 8)
			{
				ChangeToPickWeapons(nType);
				bBroadcast = true;
			}
			break;
		case 24:
			if(nPlayer == 8)
			{
				ChangeToGift();
				bBroadcast = true;
			}
			break;
		default:
		//销毁资源
		if(m_Status != ItemState.STATUS.NONE && nPlayer == 8)
		{
			ChangeToDeath();
		}
		break;
		}
		if(bBroadcast)
		{
			Client.Singleton().m_SceneWin.TaskPrompt();
		}
	}		
	
	//Forward 物件朝方向移动
	public void Forward(float fCost)
	{
		// Steps along the model's forward axis by fCost times m_Angle, so m_Angle acts as speed
		// here.
		Vector3 vPos = m_Perfab.transform.position;
		float fVelocity = fCost * m_Angle;
		Vector3 vDest = vPos + m_Perfab.transform.forward * fVelocity;			
		m_vDown.Set(vDest.x, vPos.y + 1.6f, vDest.z);
		//向下投射一条射线
		if (Physics.Raycast(m_vDown, Vector3.down, out m_Hit, 100, (1 << 8))) 
		{	
			//计算转速
			if(m_Template.ID == 15)
			{
				m_n3DHigh += fVelocity;
			}
			// On a direct hit the item rides 0.8 above the surface; the turned paths below use
			// 0.5.
			m_Perfab.transform.position = new Vector3(vDest.x, m_Hit.point.y + 0.8f, vDest.z);
		}
		else
		{
			// With no ground ahead, it tries turns of 6, 12, up to 90 degrees, positive before
			// negative at each size, and keeps the first that finds ground. If none does, the item
			// stays where it is.
			for (float oppo = 6.0f; oppo <= 90.0f; oppo += 6.0f) 
			{
				vDest = vPos + Quaternion.Euler(0.0f, oppo, 0.0f) * m_Perfab.transform.rotation * Vector3.forward * fVelocity;			
				m_vDown.Set(vDest.x, vPos.y + 1.6f, vDest.z);
				if (Physics.Raycast(m_vDown, Vector3.down, out m_Hit, 100, (1 << 8))) 
				{
					// The model is turned by the angle that worked, so later steps keep that
					// heading.
					m_Perfab.transform.Rotate(0.0f, oppo, 0.0f);
					//计算转速
					if(m_Template.ID == 15)
					{
						m_n3DHigh += fVelocity;
					}
					m_Perfab.transform.position = new Vector3(vDest.x, m_Hit.point.y + 0.5f, vDest.z);
					return;
				}
					
				vDest = vPos + Quaternion.Euler(0.0f, -1.0f * oppo, 0.0f) * m_Perfab.transform.rotation * Vector3.forward * fVelocity;			
				m_vDown.Set(vDest.x, vPos.y + 1.6f, vDest.z);
				if (Physics.Raycast(m_vDown, Vector3.down, out m_Hit, 100, (1 << 8))) 
				{
					m_Perfab.transform.Rotate(0.0f, -1.0f * oppo, 0.0f);
					//计算转速
					if(m_Template.ID == 15)
					{
						m_n3DHigh += fVelocity;
					}
					m_Perfab.transform.position = new Vector3(vDest.x, m_Hit.point.y + 0.5f, vDest.z);
					return;
				}				
			}
		}
	}
	
	////////////////////////////////////////////////////////////////
	//Begin Trigger
	////////////////////////////////////////////////////////////////
	
	//ChangeToNone
	public void ChangeToNone()
	{
		m_sm.ChangeState(m_None);
	}
	
	
	//ChangeToCreate
	public void ChangeToCreate()
	{
		m_sm.ChangeState(m_Create);
	}
	
	//ChangeToIdle
	public void ChangeToIdle()
	{
		m_sm.ChangeState(m_Idle);
	}
	
	//ChangeToPatrol
	public void ChangeToPatrol()
	{
		m_sm.ChangeState(m_Patrol);
	}
	
	//ChangeToRotation
	public void ChangeToRotation()
	{
		m_sm.ChangeState(m_Rotation);
	}
	
	//ChangeToZoom
	public void ChangeToZoom()
	{
		m_sm.ChangeState(m_Zoom);
	}
	
	//ChangeToGoldAttrace 自动吸上来道具金币（金币就在身上，不然就是进游程执行金币飞回来的动作状态）
	public void ChangeToGoldAttrace(int nType)
	{
		// Guarding on status stops a repeat pickup from counting twice or replaying the sound.
		if(m_Status != ItemState.STATUS.GOLD_ATTRACE)
		{
			m_sm.ChangeState(m_GoldAttrace);
			// m_Counters is indexed by template ID, here the value passed in from Collect.
			m_pScene.m_Counters[nType]++;
			SoundManger.playOneShot(Comm.Game_Sound_gold, 1f);
		}
	}
	
	//ChangeToNitrogenAttrace
	public void ChangeToNitrogenAttrace(int nType)
	{
		if(m_Status != ItemState.STATUS.NITROGEN_ATTRACE)
		{
			m_sm.ChangeState(m_NitrogenAttrace);
			m_pScene.m_Counters[nType]++;
		}
	}
	
	//ChangeToMagnetAttrace
	public void ChangeToMagnetAttrace(int nType)
	{
		if(m_Status != ItemState.STATUS.MAGNET_ATTRACE)
		{
			m_sm.ChangeState(m_MagnetAttrace);
			m_pScene.m_Counters[nType]++;
		}
	}
	
	//ChangeToMissle
	public void ChangeToMissle()
	{
		if(m_Status != ItemState.STATUS.MISSILE)
		{
			m_sm.ChangeState(m_Missle);
		}
	}
	
	//ChangeToBreach
	public void ChangeToBreach()
	{
		if(m_Status != ItemState.STATUS.BREACH)
		{
			m_sm.ChangeState(m_Breach);
		}
	}
	
	//ChangeToPickWeapons
	public void ChangeToPickWeapons(int nType)
	{	
		if(m_Status != ItemState.STATUS.PICK_WEAPONS)
		{
			// Pickup happens only while the player's attack state is IDLE; otherwise the call does
			// nothing.
			if(m_pScene.m_Player.m_eAttackStatus == MyMotoSecondState.STATUS.IDLE)
			{
				m_sm.ChangeState(m_PickWeapons);	
			}		
		}
	}
	
	//ChangeToThrowWeapons
	public void ChangeToThrowWeapons()
	{
		
		// Throwing is refused from THROW_WEAPONS or DEATH and only logs an error.
		if(m_Status != ItemState.STATUS.THROW_WEAPONS &&
			m_Status != ItemState.STATUS.DEATH)
		{
			m_sm.ChangeState(m_ThrowWeapons);	
		}
		else
		{
			Debug.LogError("错误的扔武器: " + m_Status);
			
		}
	}
	
	
	//ChangeToDeath
	public void ChangeToDeath()
	{
		m_sm.ChangeState(m_Death);
	}
	
	//ChangeToGift
	public void ChangeToGift()
	{
		int gid = 0;
		// Random.Range with int bounds excludes the upper bound, so any index of m_n20RMBGift can
		// be picked.
		gid = Client.Singleton().m_PublicWin.m_n20RMBGift[UnityEngine.Random.Range(0, Client.Singleton().m_PublicWin.m_n20RMBGift.Length)];
		
		// Pauses the scene window, sets gift type 11 and shows the chosen gift, then hides the
		// effect; the item's state stays as it was.
		Client.Singleton().m_SceneWin.m_bIsPase = true;
		Client.Singleton().m_PublicWin.m_nGiftType = 11;
		Client.Singleton().m_PublicWin.m_nGiftTemplate = Client.Singleton().m_GiftEemplateManger.GetTemplate(gid);
		Client.Singleton().m_PublicWin.ShowGiftInfo();
		m_PerfabEff.SetActive(false);
	}

	public override string ToString()
	{
		// Logging an Item prints the dump text.
		return dump();
	}
}

//General item state
namespace ItemState
{
	//No state
	public class None : State<Item>
	{
		public None(Item pOwner)
		{
			m_pOwner = pOwner;
		}
		
		public override void Enter()
		{
			Set();
		}
		public virtual void Set()
		{
			// Only records the status; Execute and Exit do nothing.
			m_pOwner.m_Status = STATUS.NONE;			
			// 初始化
		}
		public override void Execute(float fCost)
		{
			
		}
		
		public override void Exit()
		{
			
		}
	}
	
	
	//Create state
	public class Create : State<Item>
	{
		public Create(Item pOwner)
		{
			m_pOwner = pOwner;
		}
		
		public override void Enter()
		{
			Set();
		}
		
		public virtual void Set()
		{
			// The tick fields count 0.01 seconds, then go to 2 and then -1, after which Update
			// does nothing.
			m_pOwner.m_Status = STATUS.CREATE;
			m_nTick = 1;
			m_nTime = 0;
			m_nTimeMax = 0.01f;
			
			// Items with an effect show only the effect; items without one show the model.
			if(m_pOwner.m_Template.Effect != string.Empty)
			{				
				//特效层打开，模型关闭
				if(m_pOwner.m_Perfab != null)
				{
					m_pOwner.m_Perfab.SetActive(false);
				}
				m_pOwner.m_PerfabEff.SetActive(true);
			}
			else
			{			
				//模型层打开，显示特效关闭
				m_pOwner.m_Perfab.SetActive(true);
			}
			
			
			if(m_pOwner.m_Perfab != null)
			{
				m_pOwner.m_Perfab.transform.position = m_pOwner.m_vPos;			
			}
			// Type 1 spins, 2 patrols, 3 zooms, 4 becomes a missile, any other Type idles.
			if(m_pOwner.m_Template.Type == 1)
			{
				m_pOwner.ChangeToRotation();
			}
			else if(m_pOwner.m_Template.Type == 2)
			{
				m_pOwner.ChangeToPatrol();
			}
			else if(m_pOwner.m_Template.Type == 3)
			{
				m_pOwner.ChangeToZoom();
			}
			else if(m_pOwner.m_Template.Type == 4)
			{
				m_pOwner.ChangeToMissle();
			}
			else
			{
				m_pOwner.ChangeToIdle();
			}
		}
		
		
		
		public override void Execute(float fCost)
		{
			Update(fCost);
		}
		
		
		public virtual void Update(float fCost)
		{			
			if(m_nTick == 1)
			{
				m_nTime += fCost;	
				if(m_nTime >= m_nTimeMax)
				{
					m_nTime = 0;
					m_nTick = 2;
				}
			}
			else if(m_nTick == 2)
			{
				m_nTick = -1;
			}
		}
		
		
		public override void Exit()
		{
			
		}
	}
	
	
	//Idle state
	public class Idle : State<Item>
	{
		public Idle(Item pOwner)
		{
			m_pOwner = pOwner;
		}
		
		public override void Enter()
		{
			Set();
		}
		
		public virtual void Set()
		{
			// Idle and Zoom only record their status and do nothing per frame.
			m_pOwner.m_Status = STATUS.IDLE;
		}
		
		public override void Execute(float fCost)
		{
			
		}
		
		public override void Exit()
		{
			
		}
	}
	
	
	//Patrol state
	public class Patrol : State<Item>
	{
		/// <summary>
		/// Not reset in Set, so a patrol resumes from the last point it used.
		/// </summary>
		int m_nIndex;	//停留点
		Vector3 m_vDest = new Vector3();	//停留点的位置
		
		public Patrol(Item pOwner)
		{
			m_pOwner = pOwner;
		}
		
		public override void Enter()
		{
			Set();
		}
		
		public virtual void Set()
		{
			m_pOwner.m_Status = STATUS.PATROL;
			m_nTick = 1;
			m_nTime = 0;
			// The first move to a point comes after 0.6 seconds.
			m_nTimeMax = 0.6f;
			if(m_pOwner.m_p == null)
			{
				// With no points, the item switches to Idle and the -1 tick keeps Update from
				// reading m_p.
				m_pOwner.ChangeToIdle();
				m_nTick = -1;
			}
		}
		
		
		public virtual void Update(float fCost)
		{		
			
			if(m_nTick == 1)
			{
				m_nTime += fCost;	
				if(m_nTime >= m_nTimeMax)
				{
					m_nTime = 0;
					m_nTimeMax = 0.1f;
					m_nTick = 2;
					// Incremented before use. Example: six values give points 0 to 2, visited 1,
					// 2, 0, 1 and so on.
					m_nIndex++;
					if(m_nIndex * 2 >=  m_pOwner.m_p.Length)
					{
						m_nIndex = 0;
					}
					// Height is fixed at 0.5 whatever the ground below.
					m_vDest.Set(m_pOwner.m_p[m_nIndex * 2], 0.5f, m_pOwner.m_p[m_nIndex * 2 + 1]);				
				}					
			}
			else if(m_nTick == 2)
			{
				m_nTime += fCost;	
				if(m_nTime >= m_nTimeMax)
				{
					m_nTimeCount = m_nTime;
					m_nTime = 0;
					float fDis = Vector3.Distance(m_vDest, m_pOwner.m_Perfab.transform.position);
					// Each step covers 6 units per second of time elapsed since the last step.
					float fDest = m_nTimeCount * 6;//物品直线运动的速度
					if(fDis > fDest)
					{
						m_pOwner.m_Perfab.transform.position = Vector3.MoveTowards(m_pOwner.m_Perfab.transform.position, m_vDest, fDest);
					}
					else
					{
						m_nTime = 0;
						// On arrival, it waits a random 2 to 5 seconds before heading to the next
						// point.
						m_nTimeMax = UnityEngine.Random.Range(2f, 5f);
						m_nTick = 1;
					}
				}					
			}
			
		}
		
		public override void Exit()
		{
			
		}

		public override void Execute(float fCost)
		{
			Update(fCost);
		}
	}
	
	//Rotation state
	public class Rotation : State<Item>
	{
		/// <summary>
		/// Degrees added each 0.3 second step, redrawn between 6 and 18 on entry.
		/// </summary>
		float m_fA = 6f;
		
		public Rotation(Item pOwner)
		{
			m_pOwner = pOwner;
		}
		
		public override void Enter()
		{
			Set();
		}
		
		public virtual void Set()
		{
			m_pOwner.m_Status = STATUS.ROTATION;
			m_nTick = 1;
			m_nTime = 0;
			m_nTimeMax = 0.3f;
			m_fA = UnityEngine.Random.Range(6f, 18f);
		}
		
		
		public virtual void Update(float fCost)
		{
			if(m_nTick == 1)
			{
				m_nTime += fCost;	
				if(m_nTime >= m_nTimeMax)
				{
					m_nTime = 0;
					// The x and z angles are reset to 0, so only yaw is kept.
					m_pOwner.m_Perfab.transform.localEulerAngles = new Vector3(0, m_pOwner.m_Perfab.transform.localEulerAngles.y + m_fA, 0);
				}
			}					
		}
		
		public override void Exit()
		{
			
		}

		public override void Execute(float fCost)
		{
			Update(fCost);
		}
	}
	
	//Zoom state
	public class Zoom : State<Item>
	{
		public Zoom(Item pOwner)
		{
			m_pOwner = pOwner;
		}
		
		public override void Enter()
		{
			Set();
		}
		public virtual void Set()
		{
			m_pOwner.m_Status = STATUS.ZOOM;	
		}
		public override void Execute(float fCost)
		{
			
		}
		
		public override void Exit()
		{
			
		}
	}
	
	//GoldAttrace state
	public class GoldAttrace : State<Item>
	{
		Vector3 m_vStart = new Vector3();
		
		public GoldAttrace(Item pOwner)
		{
			m_pOwner = pOwner;
		}
		
		public override void Enter()
		{
			Set();
		}
		
		public virtual void Set()
		{
			m_pOwner.m_Status = STATUS.GOLD_ATTRACE;
			m_nTick = 1;
			m_nTime = 0;
			m_nTimeMax = 0.03f;
			m_nFrame = 0;
			
			m_pOwner.m_pScene.m_Player.Gold();
			
			// Movement is measured from this fixed start, so each step sets the whole distance
			// covered so far.
			m_vStart = m_pOwner.m_Perfab.transform.localPosition;
			
			m_nTimeCount = 0;
			//添加特效
			m_pOwner.m_pScene.m_Player.m_pGoldEffect.SetActive(false);
			m_pOwner.m_pScene.m_Player.m_pGoldEffect.SetActive(true);
		}
		
		
		public virtual void Update(float fCost)
		{
			if(m_nTick == 1)
			{
				m_nTime += fCost;
				if(m_nTime >= m_nTimeMax)
				{
					// Adds only the frame time of frames that fire, so the distance in MoveTowards
					// grows by 35 units per second of that sum.
					m_nTimeCount += fCost;
					m_nTime = 0;
					// Target is the local position of the bike's root; both positions are
					// local, so they only line up if the parents match.
					Vector3 vDest = m_pOwner.m_pScene.m_Player.m_pMyMotoGameObject.transform.localPosition;//金币停留的位置
					float fDis = Vector3.Distance(m_pOwner.m_Perfab.transform.localPosition, vDest);
					
					// Gives up to 3 steps, or 9 with the player's magnet open, then snaps to the
					// target.
					int nMaxFrame = 2;
					if(m_pOwner.m_pScene.m_Player.m_bOpenMagnet)
					{
						nMaxFrame = 8;
					}
					// Stops early once within 1 unit; each step also switches scale between 1.3
					// and 1.
					if(fDis > 1 && m_nFrame <= nMaxFrame)
					{
						m_pOwner.m_Perfab.transform.localPosition = Vector3.MoveTowards(m_vStart, vDest, m_nTimeCount * 35);
						if(m_nFrame % 2 == 0)
						{
							m_pOwner.m_Perfab.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
						}
						else
						{
							m_pOwner.m_Perfab.transform.localScale = new Vector3(1,1,1);
						}
						m_nFrame++;
						
					}
					else
					{
						m_pOwner.m_Perfab.transform.localPosition = m_pOwner.m_pScene.m_Player.m_pMyMotoGameObject.transform.localPosition;
						m_nTick = 2;
						m_pOwner.m_Perfab.transform.localScale = new Vector3(1,1,1);
					}
					
					
				}
			}
			else if(m_nTick == 2)
			{
				// Death comes one update after the snap, so the item is seen at the bike for a
				// frame.
				m_pOwner.ChangeToDeath();
				m_nTick = -1;
			}
			
		}
		
		
		public override void Exit()
		{
			
		}

		public override void Execute(float fCost)
		{
			Update(fCost);
		}
	}
	
	//NitrogenAttrace state
	public class NitrogenAttrace : State<Item>
	{
		public NitrogenAttrace(Item pOwner)
		{
			m_pOwner = pOwner;
		}
		
		public override void Enter()
		{
			Set();
		}
		
		public virtual void Set()
		{
			m_pOwner.m_Status = STATUS.NITROGEN_ATTRACE;
			m_nTick = 1;
			m_nTime = 0;
			m_nTimeMax = 0.03f;
			m_nFrame = 0;
			
			m_pOwner.m_pScene.m_Player.Nitrogen();
			
			//添加特效
			m_pOwner.m_pScene.m_Player.m_pGetN2OEffect.SetActive(false);
			m_pOwner.m_pScene.m_Player.m_pGetN2OEffect.SetActive(true);
		}
		
		
		public virtual void Update(float fCost)
		{
			if(m_nTick == 1)
			{
				m_nTime += fCost;
				if(m_nTime >= m_nTimeMax)
				{
					m_nTime = 0;
					// Four pulses of 0.03 seconds alternate the effect's scale; once m_nFrame
					// reaches 4 the scale resets and the next update kills the item.
					if(m_nFrame % 2 == 0)
					{
						m_pOwner.m_PerfabEff.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
					else
					{
						m_pOwner.m_PerfabEff.transform.localScale = new Vector3(1,1,1);
					}
					m_nFrame++;
					if(m_nFrame > 3)
					{
						
						m_nTick = 2;
						m_pOwner.m_PerfabEff.transform.localScale = new Vector3(1,1,1);
					}
				}
			}
			else if(m_nTick == 2)
			{
				
				m_pOwner.ChangeToDeath();
				m_nTick = -1;
			}
			
		}
		
		
		public override void Exit()
		{
			
		}

		public override void Execute(float fCost)
		{
			Update(fCost);
		}
	}
	
	//MagnetAttrace state
	public class MagnetAttrace : State<Item>
	{
		public MagnetAttrace(Item pOwner)
		{
			m_pOwner = pOwner;
		}
		
		public override void Enter()
		{
			Set();
		}
		
		public virtual void Set()
		{
			m_pOwner.m_Status = STATUS.MAGNET_ATTRACE;
			m_nTick = 1;
			m_nTime = 0;
			m_nTimeMax = 0.03f;
			m_nFrame = 0;
			
			// Tells the player about the magnet, then pulses the effect just as the nitrogen
			// pickup does.
			m_pOwner.m_pScene.m_Player.Magnet();
		}
		
		
		public virtual void Update(float fCost)
		{
			if(m_nTick == 1)
			{
				m_nTime += fCost;
				if(m_nTime >= m_nTimeMax)
				{
					m_nTime = 0;
					if(m_nFrame % 2 == 0)
					{
						m_pOwner.m_PerfabEff.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
					}
					else
					{
						m_pOwner.m_PerfabEff.transform.localScale = new Vector3(1,1,1);
					}
					m_nFrame++;
					if(m_nFrame > 3)
					{
						
						m_nTick = 2;
						m_pOwner.m_PerfabEff.transform.localScale = new Vector3(1,1,1);
					}
				}
			}
			else if(m_nTick == 2)
			{
				m_pOwner.ChangeToDeath();
				m_nTick = -1;
			}
			
		}
		
		
		public override void Exit()
		{
			
		}

		public override void Execute(float fCost)
		{
			Update(fCost);
		}
	}
}
