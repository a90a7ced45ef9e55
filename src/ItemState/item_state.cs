/*
 * Builds a fixed table of 24 item templates with IDs 1 to 24 and looks them up by ID. It also
 * defines the per-item states that an Item runs: Missle, Breach, PickWeapons, ThrowWeapons and
 * Death. Each state's Enter sets the owner's m_Status and primes m_nTick, m_nTime and m_nTimeMax.
 * Execute then adds frame deltas to m_nTime and moves to the next tick once m_nTimeMax is passed;
 * tick -1 means the state has nothing left to do. Missle, Breach and ThrowWeapons finish by
 * calling the owner's ChangeToDeath, and Death then either releases the item, respawns it, or
 * leaves it idle. Create must run before GetTemplate can find anything, because the list starts
 * empty.
 */
using UnityEngine;

public class ItemTemplateManager{
	/// <summary>
	/// Holds ItemTemplate objects in the order they were added. The fast path in GetTemplateAt
	/// relies on the template with ID n sitting at index n-1, which CreateItem_Template keeps by
	/// adding IDs 1 to 24 in order.
	/// </summary>
	public System.Collections.ArrayList m_vectorTemplate = new System.Collections.ArrayList();
		   
	public ItemTemplateManager(){
	}
	
	/// <summary>
	/// Tries index ID-1 first and falls back to a linear scan if that slot holds a different ID. An
	/// ID of 0 or less, or one past Count, returns null without scanning; with 24 entries, ID 25
	/// gives null. GetTemplateAt(7), for example, reads index 6 and returns at once.
	/// </summary>
	public ItemTemplate GetTemplateAt(int nTemplateID){
		if(nTemplateID > 0 && nTemplateID - 1 < m_vectorTemplate.Count){
			//# vector is start with index 0, but template id is start with 1
			ItemTemplate ptItem = (ItemTemplate)(m_vectorTemplate[nTemplateID - 1]);
			// The list is public, so entries could be inserted out of order. The ID check stops a
			// misplaced entry from being returned for the wrong ID.
			if(ptItem.ID == nTemplateID){
				return ptItem;
			}
			for(int i = 0; i < m_vectorTemplate.Count; i++){
				ptItem = (ItemTemplate)(m_vectorTemplate[i]);
				if(ptItem.ID == nTemplateID){
					return ptItem;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Appends one template per ID. Calling it twice adds a second copy of every entry, but lookups
	/// of IDs 1 to 24 still hit the first copies at indexes 0 to 23.
	/// </summary>
	public void CreateItem_Template(){
		ItemTemplate pTemplate = null;

		pTemplate = new ItemTemplate();
		pTemplate.ID = 1;
		pTemplate.Name = "金币";
		pTemplate.Type = 1;
		pTemplate.IsEffect = 0;
		pTemplate.Model = "gold";
		// Score always has three floats. Templates given new float[3] get three zeros.
		pTemplate.Score = new float[]{1.6f, 1.6f, 1.6f};
		pTemplate.Effect = string.Empty;
		// Death reads CanBreak: a value above zero makes the item respawn through ChangeToCreate
		// 3.6 s after dying. Only IDs 1, 2, 3, 18, 19 and 20 set it to 1.
		pTemplate.CanBreak = 1;
		m_vectorTemplate.Add(pTemplate);
	
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 2;
		pTemplate.Name = "氮气";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 0;
		pTemplate.Model = string.Empty;
		pTemplate.Score = new float[]{1.6f, 1.6f, 1.6f};
		pTemplate.Effect = "effect_nitrogen";
		pTemplate.CanBreak = 1;
		m_vectorTemplate.Add(pTemplate);
				
		pTemplate = new ItemTemplate();
		pTemplate.ID = 3;
		pTemplate.Name = "磁铁";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 0;
		pTemplate.Model = string.Empty;
		pTemplate.Score = new float[]{1.6f, 1.2f, 1.6f};
		pTemplate.Effect = "effect_magnet";
		pTemplate.CanBreak = 1;
		m_vectorTemplate.Add(pTemplate);

		pTemplate = new ItemTemplate();
		pTemplate.ID = 4;
		pTemplate.Name = "跳台_左";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 1;
		pTemplate.Model = "jump_left";
		pTemplate.Score = new float[]{3f, 1f, 3f};
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 5;
		pTemplate.Name = "跳台_右";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 1;
		pTemplate.Model = "jump_right";
		pTemplate.Score = new float[]{3f, 1f, 3f};
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 6;
		pTemplate.Name = "跳台_中";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 1;
		pTemplate.Model = "jump";
		pTemplate.Score = new float[]{4f, 2f, 4f};
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 7;
		pTemplate.Name = "加速带";
		pTemplate.Type = 3;
		pTemplate.IsEffect = 0;
		pTemplate.Model = "add_speed_area";
		pTemplate.Score = new float[]{2f, 1.6f, 5f};
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 8;
		pTemplate.Name = "雪糕桶";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 1;
		pTemplate.Model = string.Empty;
		pTemplate.Score = new float[3];
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 9;
		pTemplate.Name = "铁桶";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 1;
		pTemplate.Model = string.Empty;
		pTemplate.Score = new float[3];
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 10;
		pTemplate.Name = "木桶";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 1;
		pTemplate.Model = string.Empty;
		pTemplate.Score = new float[3];
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 11;
		pTemplate.Name = "铁马";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 1;
		pTemplate.Model = "horse";
		pTemplate.Score = new float[3];
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 12;
		pTemplate.Name = "木箱";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 1;
		pTemplate.Model = "box";
		pTemplate.Score = new float[3];
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 13;
		pTemplate.Name = "水泥隔离墩";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 1;
		pTemplate.Model = "block";
		pTemplate.Score = new float[3];
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 14;
		pTemplate.Name = "汽车";
		pTemplate.Type = 2;
		pTemplate.IsEffect = 1;
		pTemplate.Model = "car_2";
		pTemplate.Score = new float[3];
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		// Death special-cases ID 15: it clears the scene's m_Missile and releases the item instead
		// of waiting.
		pTemplate.ID = 15;
		pTemplate.Name = "导弹";
		pTemplate.Type = 4;
		pTemplate.IsEffect = 0;
		pTemplate.Model = "missle";
		pTemplate.Score = new float[3];
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 16;
		pTemplate.Name = "终点标志1";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 0;
		pTemplate.Model = "destination_1";
		pTemplate.Score = new float[3];
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 17;
		pTemplate.Name = "终点标志2";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 0;
		pTemplate.Model = "destination_2";
		pTemplate.Score = new float[3];
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		//weapons
		pTemplate = new ItemTemplate();
		// IDs 18, 19 and 20 are the three that PickWeapons gives their own hand offsets; any other
		// ID gets a zeroed pose.
		pTemplate.ID = 18;
		pTemplate.Name = "啤酒瓶";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 0;
		pTemplate.Model = "bottle";
		pTemplate.Score = new float[]{1.8f, 1.8f, 1.8f};
		pTemplate.Effect = "effect_jiuping";
		pTemplate.CanBreak = 1;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 19;
		pTemplate.Name = "棒球棒";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 0;
		pTemplate.Model = "bat";
		pTemplate.Score = new float[]{1.8f, 1.8f, 1.8f};
		pTemplate.Effect = "effect_bangqiubang";
		pTemplate.CanBreak = 1;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 20;
		pTemplate.Name = "狗腿刀";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 0;
		pTemplate.Model = "knife";
		pTemplate.Score = new float[]{1.8f, 1.8f, 1.8f};
		pTemplate.Effect = "effect_goutuidao";
		pTemplate.CanBreak = 1;
		m_vectorTemplate.Add(pTemplate);
			
		//other 
		pTemplate = new ItemTemplate();
		pTemplate.ID = 21;
		pTemplate.Name = "小汽车";
		pTemplate.Type = 2;
		pTemplate.IsEffect = 1;
		pTemplate.Model = "car_1";
		pTemplate.Score = new float[3];
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 22;
		pTemplate.Name = "警车";
		pTemplate.Type = 2;
		pTemplate.IsEffect = 1;
		pTemplate.Model = "car_2";
		pTemplate.Score = new float[3];
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 23;
		pTemplate.Name = "大卡车";
		pTemplate.Type = 2;
		pTemplate.IsEffect = 1;
		pTemplate.Model = "car_3";
		pTemplate.Score = new float[3];
		pTemplate.Effect = string.Empty;
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
		
		pTemplate = new ItemTemplate();
		pTemplate.ID = 24;
		pTemplate.Name = "礼包";
		pTemplate.Type = 0;
		pTemplate.IsEffect = 0;
		pTemplate.Model = string.Empty;
		pTemplate.Score = new float[]{20f, 2f, 1f};
		pTemplate.Effect = "effect_libao";
		pTemplate.CanBreak = 0;
		m_vectorTemplate.Add(pTemplate);
	}
	
	/// <summary>
	/// Same result as GetTemplateAt, including null for unknown IDs.
	/// </summary>
	public ItemTemplate GetTemplate(int nTemplateID){
		return  GetTemplateAt(nTemplateID);
	}
	
	public void Create(){
		CreateItem_Template();
	}
};

namespace ItemState
{
	//# 导弹
	public class Missle : State<Item>
	{
		/// <summary>
		/// The chosen target is kept across ticks. tempValue stays 0 until a car (1) or an item (2)
		/// is picked.
		/// </summary>
		Item tempItem;
		Car tempCar;
		int tempValue;//# 1为car，2为item
		
		public Missle(Item owner){
			m_pOwner = owner;
		}
		
		/// <summary>
		/// Tick 1 begins with a 0.3 s wait before the first flight step. The downward raycast
		/// reaches 100 units and only tests layer 8 (mask 1 &lt;&lt; 8 = 256). On a hit, the
		/// missile copies the hit object's rotation, turns a further 180° in yaw when the road's
		/// m_nMoveDir is -1, sits 0.5 above the hit point, and takes the player's m_fSpeed as its
		/// starting speed in m_Angle. On a miss, m_Angle keeps whatever value it had.
		/// </summary>
		public virtual void DoMissleStart(){
			m_pOwner.m_Status = STATUS.MISSILE;
			m_nTick = 1;
			m_nTime = 0;
			m_nTimeMax = 0.3f;
			
			Vector3 pos = m_pOwner.m_Perfab.transform.position;
			m_pOwner.m_vDown.Set(pos.x, pos.y + 1.6f, pos.z);
			
			bool flag = Physics.Raycast(pos, Vector3.down, out m_pOwner.m_Hit, 100, 1 << 8);
			if(flag){
				m_pOwner.m_Perfab.transform.eulerAngles = new Vector3(m_pOwner.m_Hit.transform.eulerAngles.x, m_pOwner.m_Hit.transform.eulerAngles.y + (m_pOwner.m_pScene.m_Road.m_nMoveDir == -1 ? 1 : 0) * 180, m_pOwner.m_Hit.transform.eulerAngles.z);
				m_pOwner.m_Perfab.transform.position = new Vector3(m_pOwner.m_Perfab.transform.position.x, m_pOwner.m_Hit.point.y + 0.5f, m_pOwner.m_Perfab.transform.position.z);
				m_pOwner.m_Angle = m_pOwner.m_pScene.m_Player.m_fSpeed;

			}
			
		}
		
		/// <summary>
		/// Tick 1 flies forward and scans for targets; tick 2 homes in on the target; tick 3 waits
		/// 1 s after impact; tick 4 waits and then dies.
		/// </summary>
		public virtual void UpdateDoMissle(float Delta){
			if(m_nTick == 1){
				m_nTime += Delta;
				// The comparison is strict, and Forward gets the whole accumulated time. With 0.02
				// s frames, the first step fires once m_nTime passes 0.3, at about 0.32, and moves
				// by that 0.32.
				if(m_nTime > m_nTimeMax){
					m_nTimeCount = m_nTime;
					m_nTime = 0;
					m_nTimeMax = 0.06f;
								
					// Speed grows by a flat 0.8 per step, whatever the step length. At steps of
					// just over 0.06 s, that is roughly 13 per second.
					m_pOwner.m_Angle = m_pOwner.m_Angle + 0.8f;
									
					m_pOwner.Forward(m_nTimeCount);
							
					// The first living car within 13 units is taken. The break stops the scan, so
					// later cars in m_Cars are never considered.
					for(int i = 0; i < m_pOwner.m_pScene.m_Cars.Length; i++){
						Car pCar = m_pOwner.m_pScene.m_Cars[i];
						if(pCar.m_nStatus != CarState.STATUS.DEATH && Vector3.Distance(pCar.m_nPrefab.transform.position, m_pOwner.m_Perfab.transform.position) < 13){
							
							tempCar = pCar;
							tempValue = 1;
							m_nTick = 2;
							break;
						}
					}
					
					// This loop runs after the car loop. When both find a target within 13 units,
					// the item replaces the car: tempValue ends as 2 and tick 2 homes on the item.
					for(int i = 0; i < m_pOwner.m_pScene.m_ActiveItems.Count; i++){
						Item pItem = (Item)m_pOwner.m_pScene.m_ActiveItems[i];
						if(pItem != m_pOwner && pItem.m_Status != STATUS.DEATH && pItem.m_Perfab != null){
							if(Vector3.Distance(pItem.m_Perfab.transform.position, m_pOwner.m_Perfab.transform.position) < 13){
								tempItem = pItem;
								tempValue = 2;
								m_nTick = 2;
								break;
							}
						}
					}
					
					// The range check runs after the target scans. A target found on this same
					// step is overridden: the burst plays and tick 4 removes the missile after 1
					// s.
					if(m_pOwner.m_n3DHigh > Comm.MISSILE_MAX_DISTANCE){
						ParticleSystem pParticle = m_pOwner.m_Perfab.transform.Find("burst").GetComponent<ParticleSystem>();
						pParticle.Play();
						m_nTime = 0;
						m_nTimeMax = 1;
						m_nTick = 4;
					}
				}
			}else if(m_nTick == 2){
				m_nTime += Delta;
				// m_nTimeMax is still 0.06 from the tick 1 steps, so homing moves in steps of
				// about 0.06 s.
				if(m_nTime >= m_nTimeMax){
					m_nTimeCount = m_nTime;
					m_nTime = 0;
					
					Vector3 posTarget = Vector3.zero;

					if(tempValue == 1){
						posTarget = tempCar.m_nPrefab.transform.position;
					}else if(tempValue == 2){
						posTarget = tempItem.m_Perfab.transform.position;
					}else{
						m_nTime = 0;
						m_nTimeMax = 1;
						m_nTick = 4;
					}

					// Closer than 1 unit counts as a hit. A car is killed at once, while an item
					// target only dies in tick 3, after the 1 s wait.
					if(Vector3.Distance(posTarget, m_pOwner.m_Perfab.transform.position) < 1.0){
						ParticleSystem pParticle = m_pOwner.m_Perfab.transform.Find("burst").GetComponent<ParticleSystem>();
						pParticle.Play();
						SoundManger.playOneShot(Comm.Game_DaoDan_BaoZha, 1f);
						if(tempValue == 1){
							tempCar.ChangeToDeath();
						}
						
						m_nTime = 0;
						m_nTimeMax = 1.0f;
						m_nTick = 3;
					}else{
						Vector3 pos = m_pOwner.m_Perfab.transform.position;
						Vector3 direction = posTarget - pos;
						Quaternion lookRotation = Quaternion.LookRotation(direction);
						
						// The Lerp fraction is elapsed time × 3.6. A 0.06 s step turns the missile
						// about 22% of the way toward the target. MoveTowards moves speed × time
						// but never past the target.
						m_pOwner.m_Perfab.transform.rotation = Quaternion.Lerp(m_pOwner.m_Perfab.transform.rotation, lookRotation, m_nTimeCount * 3.6f);
						m_pOwner.m_Perfab.transform.position = Vector3.MoveTowards(pos, posTarget, m_pOwner.m_Angle * m_nTimeCount);
					}
				}
			}else if(m_nTick == 3){
				m_nTime += Delta;
				if(m_nTime > m_nTimeMax){
					// After the delay, a hit car has Create called on it and a hit item is sent to
					// Death.
					if(tempValue == 1){
						tempCar.Create();
					}else if(tempValue == 2){
						tempItem.ChangeToDeath();
					}
					
					m_nTime = 0;
					// With m_nTimeMax at 0, tick 4 fires on the next frame that has a positive
					// delta.
					m_nTimeMax = 0;
					m_nTick = 4;
				}
			}else if(m_nTick == 4){
				m_nTime += Delta;
				if(m_nTime > m_nTimeMax){
					// For this template (ID 15), Death releases the item at once and clears the
					// scene's m_Missile.
					m_pOwner.ChangeToDeath();
					m_nTick = -1;
				}
			}
		}
		
		public override void Exit(){}
		
		public override void Enter(){
			DoMissleStart();
		}
		
		public override void Execute(float Delta){
			UpdateDoMissle(Delta);
		}
	}
	
	public class Breach : State<Item>
	{
		public Breach(Item owner){
			m_pOwner = owner;
		}
		
		/// <summary>
		/// The item's prefab is hidden at the start. Tick 1 then runs one step every time more than
		/// 3.6 s has passed, six steps in all, so death comes after more than 21.6 s.
		/// </summary>
		public virtual void DoBreakStart(){
			m_pOwner.m_Status = STATUS.BREACH;
			m_pOwner.m_Perfab.SetActive(false);
			m_nTick = 1;
			m_nTime = 0;
			m_nTimeMax = 3.6f;
			m_nFrame = 0;
		}
		
		public virtual void UpdateDoBreak(float Delta){
			if(m_nTick == 1){
				m_nTime += Delta;
				if(m_nTime > m_nTimeMax){
					m_nTime = 0;
					
					// Frames 0, 2 and 4 set scale 0.6, and frames 1, 3 and 5 set scale 1.0. After
					// the sixth step the scale is reset to 1 and tick 2 follows.
					if(m_nFrame % 2 == 0){
						m_pOwner.m_Perfab.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
					}else{
						m_pOwner.m_Perfab.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					}
					
					m_nFrame++;
					
					if(m_nFrame >= 6){
						m_pOwner.m_Perfab.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
						m_nTick = 2;
					}
				}
			}else if(m_nTick == 2){
				// Tick 2 sends the item to Death on the next Execute.
				m_pOwner.ChangeToDeath();
				m_nTick = -1;
			}
		}
		
		public override void Exit(){}
		
		public override void Enter(){
			DoBreakStart();
		}
		
		public override void Execute(float Delta){
			UpdateDoBreak(Delta);
		}
	}

	public class PickWeapons : State<Item>
	{
		GameObject m_pGameObject;
		public PickWeapons(Item owner){
			m_pOwner = owner;
		}
		
		/// <summary>
		/// The scene holds one picked-up item in m_Horn at a time: any earlier one is sent to Death
		/// and replaced by this owner, and the player's previous weapon clone is destroyed. The
		/// weapon mount is posed for IDs 18 to 20. A clone of the prefab is then parented under the
		/// mount with a zeroed local transform and kept hidden until tick 2 shows it.
		/// </summary>
		public virtual void DoPickWeaponsStart(){
			m_pOwner.m_Status = STATUS.PICK_WEAPONS;
			m_nTick = 1;
			m_nTime = 0;
			m_nTimeMax = 0;
			
			if(m_pOwner.m_pScene.m_Horn != null){
				m_pOwner.m_pScene.m_Horn.ChangeToDeath();
				m_pOwner.m_pScene.m_Horn = null;
			}
			
			if(m_pOwner.m_pScene.m_Player.m_pWeaponsObject != null){
				GameObject.Destroy(m_pOwner.m_pScene.m_Player.m_pWeaponsObject);
				m_pOwner.m_pScene.m_Player.m_pWeaponsObject = null;
			}
			
			m_pOwner.m_pScene.m_Horn = m_pOwner;
			m_pOwner.m_Perfab.SetActive(false);
			if(m_pOwner.m_PerfabEff != null){
				m_pOwner.m_PerfabEff.SetActive(false);
			}
			
//# 武器指向
			if(m_pOwner.m_Template.ID == 18){//bottle
				m_pOwner.m_pScene.m_Player.m_pWeapons.transform.localPosition = new Vector3(-0.07622245f, 0.02797932f, -0.0254367f);
				m_pOwner.m_pScene.m_Player.m_pWeapons.transform.localEulerAngles = new Vector3(67.00854f, 13.76204f, 53.5565f);
				m_pOwner.m_pScene.m_Player.m_pWeapons.transform.localScale = new Vector3(1, 1, 1);
			}else if(m_pOwner.m_Template.ID == 19){ //bat
				m_pOwner.m_pScene.m_Player.m_pWeapons.transform.localPosition = new Vector3(-0.08190006f, 0.03847578f, -0.07780607f);
				m_pOwner.m_pScene.m_Player.m_pWeapons.transform.localEulerAngles = new Vector3(-46.89423f, 3.936878f, 80.57964f);
				m_pOwner.m_pScene.m_Player.m_pWeapons.transform.localScale = new Vector3(1, 1.5f, 1);
			}else if(m_pOwner.m_Template.ID == 20){// knife
				m_pOwner.m_pScene.m_Player.m_pWeapons.transform.localPosition = new Vector3(-0.01816343f, 0.01147461f, -0.094363f);
				m_pOwner.m_pScene.m_Player.m_pWeapons.transform.localEulerAngles = new Vector3(-0.08865356f, -35.14279f, 81.79695f);
				m_pOwner.m_pScene.m_Player.m_pWeapons.transform.localScale = new Vector3(1, 2, 1);
			}else{
				m_pOwner.m_pScene.m_Player.m_pWeapons.transform.localPosition = Vector3.zero;
				m_pOwner.m_pScene.m_Player.m_pWeapons.transform.localEulerAngles = Vector3.zero;
				m_pOwner.m_pScene.m_Player.m_pWeapons.transform.localScale = new Vector3(1, 1, 1);
			}
			
			m_pGameObject = (GameObject)GameObject.Instantiate(m_pOwner.m_Perfab);
			
			if( m_pGameObject != null && m_pOwner.m_pScene.m_Player.m_pWeapons != null){
				m_pGameObject.transform.parent = m_pOwner.m_pScene.m_Player.m_pWeapons.transform;
				
				// The part before the first '(' is kept. A clone named "bottle(Clone)" becomes
				// "bottle".
				string[] parm = m_pGameObject.transform.name.Split('(');
				m_pGameObject.transform.name = parm[0]; //#去掉克隆的物体名
				
				m_pGameObject.transform.localPosition = new Vector3(0, 0, 0);
				m_pGameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
				m_pGameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				
				// The clone's root must have a BoxCollider for this call to work. The collider is
				// turned off so the held weapon does not collide with anything.
				m_pGameObject.transform.GetComponent<BoxCollider>().enabled = false;
				m_pGameObject.SetActive(false);
				
				// # 装载武器
				m_pOwner.m_pScene.m_Player.m_pWeaponsObject = m_pGameObject;
			}
		}
		
		public virtual void UpdatePickWeapons(float Delta){
			// Tick 1 waits until the player has a weapon object. If the clone was not attached
			// above, the state stays at tick 1.
			if(m_nTick == 1 && m_pOwner.m_pScene.m_Player.m_pWeaponsObject != null){
				m_pOwner.m_pScene.m_Player.m_AnimationCom.CrossFade("Player1_ReadyAttack");
				m_nTick = 2;
				m_nTime = 0;
				m_nTimeMax = 0.2f;
			}else if(m_nTick == 2){
				m_nTime += Delta;
				// After 0.2 s the held weapon is shown. ThrowWeapons or a later pick can destroy
				// the clone in the meantime; SetActive then throws MissingReferenceException,
				// which is only logged.
				if(m_nTime >= m_nTimeMax){
					m_nTime = 0;
					try{
						m_pGameObject.SetActive(true);
					}catch(MissingReferenceException e){
						Debug.LogError(e.ToString());
					}
					
					// The state ends here, and the item stays as the scene's m_Horn. The next pick
					// sends it to Death.
					m_nTick = -1;
				}
			}else if(m_nTick == 3){
				m_pOwner.ChangeToDeath();
				m_nTick = -1;
			}
		}
						
		public override void Exit(){}

		public override void Enter(){
			DoPickWeaponsStart();
		}
		
		public override void Execute(float Delta){
			UpdatePickWeapons(Delta);
		}
	}

	public class ThrowWeapons : State<Item>
	{
		Transform pEffect;
		public Vector3 m_Target = new Vector3();
		
		public ThrowWeapons(Item owner){
			m_pOwner = owner;
		}
		
		/// <summary>
		/// The throw needs the player's m_AiEnemy; without one, the item goes straight to Death.
		/// With an enemy, the held clone is destroyed and the scene's shared m_AttackEffect starts
		/// at the weapon mount. Speed is 1.2 × the enemy's m_fMoveTargetSpeed, so 10 gives 12.
		/// m_Counters is indexed by template ID, so it needs at least ID+1 slots.
		/// </summary>
		public virtual void DoThrowWeaponsStart(){
			m_pOwner.m_Status = STATUS.THROW_WEAPONS;
			m_nTick = 1;
			m_nTime = 0;
			m_nTimeMax = 0.01f;
			
			if(m_pOwner.m_pScene.m_Player.m_AiEnemy == null){
				Debug.LogError("扔武器出现空对象");
				m_pOwner.ChangeToDeath();
				return ;
			}
			
			m_pOwner.m_pScene.m_Player.m_AnimationCom.CrossFade("Player1_Attack");
			m_pOwner.m_Perfab.SetActive(false);
			if(m_pOwner.m_pScene.m_Player.m_pWeaponsObject != null){
				GameObject.Destroy(m_pOwner.m_pScene.m_Player.m_pWeaponsObject);
				m_pOwner.m_pScene.m_Player.m_pWeaponsObject = null;
			}
			
			Vector3 posAttack = m_pOwner.m_pScene.m_Player.m_pWeapons.transform.position;
			pEffect = Client.GetInstance().m_SceneWin.m_AttackEffect.transform;
			pEffect.gameObject.SetActive(true);
			pEffect.transform.position = new Vector3(posAttack.x, posAttack.y, posAttack.z);
			
			m_pOwner.m_Angle = m_pOwner.m_pScene.m_Player.m_AiEnemy.m_fMoveTargetSpeed * 1.2f;
			m_pOwner.m_pScene.m_Counters[m_pOwner.m_Template.ID]++;
			
		}
		
		/// <summary>
		/// About once a frame (m_nTimeMax is 0.01), the effect is turned toward the enemy's current
		/// position and moved nSpan = elapsed × speed. Speed then grows by 30 per second. At speed
		/// 12 with a 0.02 s step, nSpan is 0.24 and speed becomes 12.6.
		/// </summary>
		public virtual void UpdateThrowWeapons(float Delta){
			if(m_nTick == 1){
				m_nTime += Delta;
				if(m_nTime >= m_nTimeMax){
					m_nTimeCount = m_nTime;
					m_nTime = 0;
					
					try{
						Vector3 pAttackPos = pEffect.position;
						Vector3 pPosTarget = m_pOwner.m_pScene.m_Player.m_AiEnemy.m_GameObj.transform.position;
						Vector3 direction = pPosTarget - pAttackPos;
						pEffect.rotation = Quaternion.LookRotation(direction);
						
						float nLen = direction.magnitude;
						
						float nSpan = m_nTimeCount * m_pOwner.m_Angle;
						m_pOwner.m_Angle = m_pOwner.m_Angle + m_nTimeCount * 1 * 30;
						// Arrival means the next step would overshoot, or the effect is within 3
						// units. Otherwise it moves along the unit direction, with y held at 1.
						if(nLen < nSpan || nLen < 3){
							// The ride animation comes back only if no new weapon was picked up
							// during the flight.
							if(m_pOwner.m_pScene.m_Player.m_AnimationCom != null && m_pOwner.m_pScene.m_Player.m_pWeaponsObject == null){
								m_pOwner.m_pScene.m_Player.m_AnimationCom.CrossFade("Player1_Ride");
							}
							
							m_nTick = 2;
						}else{
							pEffect.position = pAttackPos + direction / nLen * nSpan;
							pEffect.position = new Vector3(pEffect.position.x, 1, pEffect.position.z);
						}
					}catch(System.NullReferenceException ){//# 投掷物命中对象失效
						Debug.LogError("扔武器，目标对象为空");
						// With no target left the throw ends as after a hit, without the hit: the
						// effect is hidden, the rider can pick up again and tick 3 removes the item.
						pEffect.gameObject.SetActive(false);
						m_pOwner.m_pScene.m_Player.m_AiEnemy = null;
						m_pOwner.m_pScene.m_Player.ChangeToSecondIdle();
						m_nTick = 3;
					}
				}
			}else if(m_nTick == 2){
				// A hit hides the effect, puts the enemy into its hit state, clears the player's
				// target and returns the player to idle. Tick 3 then sends the item to Death on
				// the next frame.
				pEffect.gameObject.SetActive(false);
				m_pOwner.m_Perfab.SetActive(false);
				m_pOwner.m_pScene.m_Player.m_AiEnemy.SetStateHit();
				m_pOwner.m_pScene.m_Player.m_AiEnemy = null;
				m_pOwner.m_pScene.m_Player.ChangeToSecondIdle();
				m_nTick = 3;
			}else if(m_nTick == 3){
				m_pOwner.ChangeToDeath();
				m_nTick = -1;
			}
		}
		
		public override void Exit(){}
		
		public override void Enter(){
			DoThrowWeaponsStart();
		}
		
		public override void Execute(float Delta){
			UpdateThrowWeapons(Delta);
		}
	}
}
namespace ItemState
{
	public class Death : State<Item>
	{
		public Death(Item owner){
			m_pOwner = owner;
		}
		
		/// <summary>
		/// Hides the prefab and effect only when they exist. ID 15 resets m_n3DHigh, clears the
		/// scene's m_Missile and is released at once. Any other ID either waits to respawn or stays
		/// dead at tick -1.
		/// </summary>
		public virtual void DoDeathStart(){

			m_pOwner.m_Status = STATUS.DEATH;
			if(m_pOwner.m_Perfab != null){
				m_pOwner.m_Perfab.SetActive(false);
			}
			if(m_pOwner.m_PerfabEff != null){
				m_pOwner.m_PerfabEff.SetActive(false);
			}
			
			if(m_pOwner.m_Template.ID == 15){
				m_pOwner.m_n3DHigh = 0;
				m_pOwner.m_pScene.m_Missile = null;
				m_pOwner.Release();
				return ;
			}
			
			// Only templates with CanBreak above zero come back. For them, tick 1 waits for more
			// than 3.6 s before ChangeToCreate.
			if(m_pOwner.m_Template.CanBreak > 0){
				m_nTick = 1;
				m_nTime = 0;
				m_nTimeMax = 3.6f;
			}else{
				m_nTick = -1;
			}
		}
		
		public virtual void UpdateDeath(float Delta){
			if(m_nTick == 1){
				m_nTime += Delta;
				// The comparison is strict, so with 0.02 s frames the respawn fires once m_nTime
				// passes 3.6, at about 3.62.
				if(m_nTime > m_nTimeMax){
					m_nTime = 0;
					m_pOwner.ChangeToCreate();
					m_nTick = -1;
				}
			}
		}
		
		public override void Exit(){}
		
		public override void Enter(){
			DoDeathStart();
		}
		
		public override void Execute(float Delta){
			UpdateDeath(Delta);
		}
	}
}
