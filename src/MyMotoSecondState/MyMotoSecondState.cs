using UnityEngine;

namespace MyMotoSecondState
{
	//第二个状态任务

	//初始状态
	public class None : State<MyMoto>
	{
		public None(MyMoto pOwner) 
		{ 
			m_pOwner = pOwner; 
		}
		
		public override void Enter ()
		{	
            this.m_pOwner.m_eAttackStatus = STATUS.NONE;
		}
		
		public override void Execute (float fTimeElapsed)
		{
				
		}
		
		public override void Exit ()
		{	
				
		}
		
	}

	/// <summary>
	/// The second-track idle state runs one of two polling loops chosen by m_nTick. As Enter always
	/// sets m_nTick to 2, only the weapon-aim branch runs unless something else sets it to 1.
	/// </summary>
	public class Idle : State<MyMoto>
	{
		public Idle(MyMoto pOwner) 
		{ 
			m_pOwner = pOwner; 
		}
		
		public override void Enter ()
		{	
			m_pOwner.m_eAttackStatus = STATUS.IDLE;
			// Tick 2 is the weapon-aim poll. Tick 1 is the auto-attack poll, which picks a target
			// on the left, then the right, then forward.
			m_nTick = 2;
			m_nTime = 0.0f;
			// Work runs at most once per 0.01 s of accumulated time. m_nTimeCount keeps the whole
			// elapsed slice so the cooldown below advances by real time.
			m_nTimeMax = 0.01f;
		}
		
		public override void Execute (float fTimeElapsed)
		{
			if(m_nTick == 1)
			{
				m_nTime = m_nTime + fTimeElapsed;
				if(m_nTime >= m_nTimeMax)
				{
					m_nTimeCount = m_nTime;
					m_nTime = 0;
					
					//经过慢速
					if(m_pOwner.m_SceneWin.m_Scene.m_State == SceneState.STATUS.SLOW)
					{
						return;
					}
					
					if(m_pOwner.m_eStatus != MyMotoState.STATUS.WALK)
					{
						return;
					}
					
					// m_fAttackTime is a cooldown timer: 0 means ready, and any positive value counts up
					// until it reaches 3.6 s, then resets to 0. Setting it to 0.001 below starts
					// it, so a successful attack blocks the next one for about 3.6 s.
					if(m_pOwner.m_fAttackTime > 0)
					{
						m_pOwner.m_fAttackTime = m_pOwner.m_fAttackTime + m_nTimeCount;
						if(m_pOwner.m_fAttackTime >= 3.6f)
						{
							m_pOwner.m_fAttackTime = 0;
						}
					}
					
					if(m_pOwner.m_fAttackTime > 0)
					{
						return;
					}
					
					
					// The order of the lookups gives priority. A target found by CheckLeftAttack wins, then CheckRightAttack,
					// then the parameterless CheckForwardAttack, and only the first match triggers an attack.
					AiMoto pAttackTarget = m_pOwner.CheckLeftAttack();
					bool blUseSkill = false;
					if(pAttackTarget != null)
					{
						
						m_pOwner.m_AiEnemy = pAttackTarget;
						// m_fRate records the chosen side for the scene: 1 with the CheckLeftAttack target, -1 with
						// CheckRightAttack, and 0 with the parameterless CheckForwardAttack.
						m_pOwner.m_SceneWin.m_Scene.m_SlowState.m_fRate = 1;
						m_pOwner.ChangeToSecondAttackLeft();
						
						blUseSkill = true;
						
					}
					else
					{
						pAttackTarget = m_pOwner.CheckRightAttack();
						if(pAttackTarget != null)
						{
							
							m_pOwner.m_AiEnemy = pAttackTarget;
							m_pOwner.m_SceneWin.m_Scene.m_SlowState.m_fRate = -1;
							m_pOwner.ChangeToSecondAttackRight();	
							
							blUseSkill = true;
						}
						else
						{
							pAttackTarget = m_pOwner.CheckForwardAttack();
							if(pAttackTarget != null)
							{
								m_pOwner.m_AiEnemy = pAttackTarget;
								m_pOwner.m_SceneWin.m_Scene.m_SlowState.m_fRate = 0;
								m_pOwner.ChangeToSecondAttackForward();
								blUseSkill = true;
							}
						}
					}
					
					if(blUseSkill == true)
					{
						// Any non-zero value starts the cooldown above, and 0.001 makes it start
						// from almost zero.
						m_pOwner.m_fAttackTime = 0.001f;
						m_pOwner.m_SceneWin.m_Scene.SetSlowState();
					}
				}
			}
			else if(m_nTick == 2)
			{
				
				m_nTime = m_nTime + fTimeElapsed;
				if(m_nTime >= m_nTimeMax)
				{
					m_nTimeCount = m_nTime;
					m_nTime = 0;
					
					//经过慢速
					if(m_pOwner.m_SceneWin.m_Scene.m_State == SceneState.STATUS.SLOW)
					{
						
						// Moving the aim sprite to x = 1024 puts it away from the target for every
						// early exit below, except the one for a held item that is not a weapon,
						// which leaves the sprite where it is.
						m_pOwner.m_SceneWin.m_AimSprte.transform.position = new Vector3(1024, 0, 0);
						return;
					}
					
					if( m_pOwner.m_eStatus != MyMotoState.STATUS.WALK && 
						m_pOwner.m_eStatus != MyMotoState.STATUS.MOVE_LEFT &&
						m_pOwner.m_eStatus != MyMotoState.STATUS.MOVE_RIGHT )
					{
						m_pOwner.m_SceneWin.m_AimSprte.transform.position = new Vector3(1024, 0, 0);
						return;
					}
					
					if(m_pOwner.m_SceneWin.m_Scene.m_Horn == null)
					{
						m_pOwner.m_SceneWin.m_AimSprte.transform.position = new Vector3(1024, 0, 0);
						return;
					}
					
					// Aiming needs a held item whose state is PICK_WEAPONS. With no item at all,
					// the check above has already run, so m_Horn is not null here.
					if(m_pOwner.m_SceneWin.m_Scene.m_Horn.m_Status != ItemState.STATUS.PICK_WEAPONS)
					{
						return;
					}
					
					
					// A target is accepted only if it is not already being hit or reset, so one
					// rider cannot be locked twice in a row.
					AiMoto pAttackTarget = m_pOwner.CheckForwardAttack(36);
					if(pAttackTarget != null)
					{
						if(pAttackTarget.m_CurStatus != AiMotoState.STATUS.HIT && pAttackTarget.m_CurStatus != AiMotoState.STATUS.RESET)
						{
						
						m_pOwner.m_SceneWin.m_Scene.m_Player.m_AiEnemy = pAttackTarget;
						m_pOwner.ChangeToSecondAutoAttack();
							
						// -1 matches no branch, so this state does nothing more until it is left.
						// Setting m_Player.m_AiEnemy before calling ChangeToSecondAutoAttack hands the target over first.
						m_nTick = -1;
						
					
						}
				
						
					}
				}
				
			}
		}
		
		public override void Exit ()
		{	
				
		}
	}
	
	
	/// <summary>
	/// AttackLeft, AttackRight and AttackForward share one timeline: 0.3 s wind-up, then SetStateHit on the
	/// target, then 1 s before ChangeToSecondIdle ends the attack. They differ only in the status they record.
	/// </summary>
	public class AttackLeft : State<MyMoto>
	{
		public AttackLeft(MyMoto pOwner) 
		{ 
			m_pOwner = pOwner; 
		}
		
		public override void Enter ()
		{	
			m_pOwner.m_eAttackStatus = STATUS.ATTACK_LEFT;
			
			
			m_nTick = 1;
			m_nTime = 0;
			m_nTimeMax = 0.3f;
		}
		
		public override void Execute (float fTimeElapsed)
		{	
			// The camera keeps tracking every frame, whichever phase the attack is in.
			m_pOwner.m_SceneWin.m_Scene.UpdateFollowCamera();
			if(m_nTick == 1)
			{
				m_nTime = m_nTime + fTimeElapsed;
				if(m_nTime >= m_nTimeMax)
				{	
					m_nTime = 0;
					m_nTick = 2;
				}
			}
			else if(m_nTick == 2)
			{
				// If m_AiEnemy is null, the state stays at tick 2 and retries each frame, so the attack
				// waits rather than skipping the hit.
				if(m_pOwner.m_AiEnemy != null)
				{
					m_pOwner.m_AiEnemy.SetStateHit();
					
					// SetStateHit is called on the target once only, because the state moves straight on to
					// tick 3.
					m_nTick = 3;
					m_nTime = 0;
					m_nTimeMax = 1;
						
				}

			}
			else if(m_nTick == 3)
			{
				m_nTime = m_nTime + fTimeElapsed;
				if(m_nTime >= m_nTimeMax)
				{	
					m_pOwner.ChangeToSecondIdle();
					m_nTick = -1;
				}
			}
		}
		
		public override void Exit ()
		{	

		}
		
	}	
	
	public class AttackRight : State<MyMoto>
	{
		public AttackRight(MyMoto pOwner) 
		{ 
			m_pOwner = pOwner; 
		}
		
		public override void Enter ()
		{	
			m_pOwner.m_eAttackStatus = STATUS.ATTACK_RIGHT;
			


			Debug.Log("moto second state 进入: "+m_pOwner.DebugString());
			
			m_nTick = 1;
			m_nTime = 0;
			m_nTimeMax = 0.3f;
		}
		
		public override void Execute (float fTimeElapsed)
		{	
			m_pOwner.m_SceneWin.m_Scene.UpdateFollowCamera();
			if(m_nTick == 1)
			{
				m_nTime = m_nTime + fTimeElapsed;
				if(m_nTime >= m_nTimeMax)
				{	
					m_nTime = 0;
					m_nTick = 2;
				}
			}
			else if(m_nTick == 2)
			{
				if(m_pOwner.m_AiEnemy != null)
				{
					m_pOwner.m_AiEnemy.SetStateHit();
					
					m_nTick = 3;
					m_nTime = 0;
					m_nTimeMax = 1;
						
				}

			}
			else if(m_nTick == 3)
			{
				m_nTime = m_nTime + fTimeElapsed;
				if(m_nTime >= m_nTimeMax)
				{	
					m_pOwner.ChangeToSecondIdle();
					m_nTick = -1;
				}
			}
		}
		
		public override void Exit ()
		{	

		}
	}
	
		public class AttackForward : State<MyMoto>
	{
		public AttackForward(MyMoto pOwner) 
		{ 
			m_pOwner = pOwner; 
		}
		
		public override void Enter ()
		{	
			m_pOwner.m_eAttackStatus = STATUS.ATTACK_FORWARD;
			


			Debug.Log("moto second state 进入: "+m_pOwner.DebugString());
			
			m_nTick = 1;
			m_nTime = 0;
			m_nTimeMax = 0.3f;
		}
		
		public override void Execute (float fTimeElapsed)
		{	
			m_pOwner.m_SceneWin.m_Scene.UpdateFollowCamera();
			if(m_nTick == 1)
			{
				m_nTime = m_nTime + fTimeElapsed;
				if(m_nTime >= m_nTimeMax)
				{	
					m_nTime = 0;
					m_nTick = 2;
				}
			}
			else if(m_nTick == 2)
			{
				if(m_pOwner.m_AiEnemy != null)
				{
					m_pOwner.m_AiEnemy.SetStateHit();
					
					m_nTick = 3;
					m_nTime = 0;
					m_nTimeMax = 1;
						
				}

			}
			else if(m_nTick == 3)
			{
				m_nTime = m_nTime + fTimeElapsed;
				if(m_nTime >= m_nTimeMax)
				{	
					m_pOwner.ChangeToSecondIdle();
					m_nTick = -1;
				}
			}
		}
		
		public override void Exit ()
		{	

		}
	}
	
	/// <summary>
	/// AutoAttack plays a sound, calls ChangeToThrowWeapons on the held item and hides the aim sprite, then waits 0.6
	/// s and goes idle at tick -1. Enter reads m_Horn without a null check, so it needs a held item.
	/// </summary>
	public class AutoAttack : State<MyMoto>
	{
		public AutoAttack(MyMoto pOwner) 
		{ 
			m_pOwner = pOwner; 
		}
		
		public override void Enter ()
		{	
			
			SoundManger.playOneShot(Comm.Game_Sound_Attack, 1f);
			m_pOwner.m_eAttackStatus = STATUS.AUTO_ATTACK;
			
			
			m_nTick = 1;
			m_nTime = 0;
			m_nTimeMax = 0.6f;
			// Enter reads m_Horn without checking for null, so this state must only be entered while an
			// item is held, as the idle weapon poll ensures.
			m_pOwner.m_SceneWin.m_Scene.m_Horn.ChangeToThrowWeapons();
			m_pOwner.m_SceneWin.m_AimSprte.gameObject.SetActive(false);
		}
		
		public override void Execute (float fTimeElapsed)
		{	


			if(m_nTick == 1)
			{
				m_nTime = m_nTime + fTimeElapsed;
				if(m_nTime >= m_nTimeMax)
				{	
					m_nTick = -1;
				}
			}
	
		}
		
		public override void Exit ()
		{	

		}
		
	}	
	
	
}
