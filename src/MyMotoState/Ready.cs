/*
 * Plays a short camera intro before a race as one state of the owner's state machine. Enter resets
 * the phase counter and timer. Execute then moves to the next phase after each second: a pause, a
 * sweep in front of the bike, a sweep behind it, and finally the scene's follow camera, which runs
 * every frame from then on.
 */
using UnityEngine;

namespace MyMotoState
{
	public class Ready : State<MyMoto>
	{
		private float m_Rate;
		private Vector3 m_VoEnd = new Vector3();

		public Ready( MyMoto owner )
		{
			m_pOwner = owner;
		}
		
		/// <summary>
		/// Runs on every entry, so entering the state again restarts the intro from the one-second
		/// pause.
		/// </summary>
		public virtual void OnEnterReady()
		{
			m_pOwner.m_eStatus = STATUS.READY;
			m_nTick = 1;
			m_nTime = 0f;
			m_nTimeMax = 1f;
			m_nFrame = 0;
			m_Rate = 0.01f;
			m_VoEnd.Set(m_pOwner.m_pMyMotoGameObject.transform.position.x, m_pOwner.m_pMyMotoGameObject.transform.position.y, m_pOwner.m_pMyMotoGameObject.transform.position.z);
			return;
		}

		public virtual void OnExecuteReady( float deltaTime )
		{
			this.m_nTime += deltaTime;
			if (m_nTick == 1)
			{
				if (this.m_nTime >= 1f) {
					m_nTick = 2;
					m_nTime = 0f;
				}
			}else if (m_nTick == 2) {
				Vector3[] ac = new Vector3[2];
				// Both ends are recomputed each frame from the bike's current transform, so the
				// sweep tracks a moving bike. With the bike at the origin facing +z, the sweep
				// runs from (0,20,40) to (0,15,35) and reaches (0,17.5,37.5) at half a second.
				ac[0] = m_pOwner.m_pMyMotoGameObject.transform.position + m_pOwner.m_pMyMotoGameObject.transform.forward * 40f + new Vector3(0f, 20f, 0f);
				ac[1] = m_pOwner.m_pMyMotoGameObject.transform.position + m_pOwner.m_pMyMotoGameObject.transform.forward * 35f + new Vector3(0f, 15f, 0f);
				Client.Singleton().m_Camera.transform.LookAt(m_pOwner.m_pMyMotoGameObject.transform);
				Client.Singleton().m_Camera.transform.localPosition = Vector3.Lerp(ac[0], ac[1], m_nTime);
				// Vector3.Lerp clamps t to 1, so a long frame can't push the camera past the end
				// point; any time over 1 is dropped when the timer resets.
				if (m_nTime >= 1f) {
					m_nTick = 3;
					m_nTime = 0f;
				}
			}else if (m_nTick == 3) {
				Vector3[] ac = new Vector3[2];
				ac[0] = m_pOwner.m_pMyMotoGameObject.transform.position + m_pOwner.m_pMyMotoGameObject.transform.forward * -30f + new Vector3(0f, 20f, 0f);
				ac[1] = m_pOwner.m_pMyMotoGameObject.transform.position + m_pOwner.m_pMyMotoGameObject.transform.forward * -25f + new Vector3(0f, 15f, 0f);
				Client.Singleton().m_Camera.transform.LookAt(m_pOwner.m_pMyMotoGameObject.transform);
				Client.Singleton().m_Camera.transform.localPosition = Vector3.Lerp(ac[0], ac[1], m_nTime);
				if (m_nTime >= 1f) {
					m_nTick = 4;
					m_nTime = 0f;
				}
			}else if (m_nTick == 4) {
				// Nothing here leaves phase 4, so the follow camera stays in charge until the
				// state machine switches state.
				m_pOwner.m_SceneWin.m_Scene.UpdateFollowCamera();
			}
			return;
		}
		
		public override void Exit()
		{
		}

		public override void Enter()
		{
			this.OnEnterReady();
		}
		
		public override void Execute( float deltaTime )
		{
			this.OnExecuteReady(deltaTime);
		}
	}
}
