/*
 * Owns one race. Load takes the current level's road and builds the player, the AI bikes, the path
 * items, the obstacle paths and the traffic cars, then starts the music and enters the Create
 * state. Update takes the elapsed time and runs the state machine, whose states in SceneState
 * drive the bikes. It then updates the active items and cars and keeps the race clock and the
 * on-screen rank refresh. GetPlayerRank sorts all bikes by progress, stores their ranks and nudges
 * each AI's speed relative to the player. The camera methods place the camera behind or around the
 * player's bike. The constructor must run before Load, because it creates the states, lists and
 * counters that Load resets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scene {
	Client m_Client; // 客户端管理类的指针

	Camera m_Camera; // 相机
	public Vector3[][] m_ObstaclePaths = new Vector3[6][]; // 地图中障碍路径的Catmull曲线点坐标

	#region 摄像机

	/// <summary>
	/// Passed by ref to SmoothDampAngle as its running velocity, so after the first call it holds
	/// damping state rather than this starting value. It is shared by the follow and jump cameras,
	/// so yaw smoothing carries over between them.
	/// </summary>
	float m_CameraVelocity = 0.1f; // 摄像机x轴的移动变化率
	float m_SmoothTime = 0.3f; // 摄像机视角平滑时使用的值
	float m_Distance = 5.5f; // 摸拟摄像机距离角色的距离
	float m_Height = 2.5f; // 摸拟摄像机角度
	float m_Pitch = 23f; // 摸拟摄像机离的顶空角度

	/// <summary>
	/// SmoothDamp velocity for RotateCamera. It is kept between calls so the orbit eases in and
	/// out.
	/// </summary>
	Vector3 m_RotateVelocity = Vector3.zero;
	float m_SmoothValue = 0.3f;

	#endregion

	// 场景状态
	public SceneState.STATUS m_State;
	public string m_Name;

	public StateMachine<Scene> m_StateMachine;

	public SceneState.None m_NoneState;
	public SceneState.Create m_CreateState;
	public SceneState.Race m_RaceState;
	public SceneState.Slow m_SlowState;
	public SceneState.Stop m_StopState;
	public SceneState.End m_EndState;

	public RoadTemplate m_Road;

	public MyMoto m_Player; // 玩家

	public AiMoto[] m_AiMotos; // 电脑

	public List<Item> m_Items; // 道具容器
	public ArrayList m_ActiveItems;
	public ArrayList m_ItemListB;
	public ArrayList m_ItemListC;
	public ArrayList m_ItemListD;
	public Item m_Missile; // 每次游戏中只产生1个导弹道具

	public Item m_Horn; // 喇叭道具

	public int[] m_Counters; // 计数器

	public List<MotoRank> m_Ranks; // 排名容器
	public Car[] m_Cars;

	public int m_PlayerRank; // 玩家到达目的地时的名次

	public float m_RaceTime; // 玩家到达目的地的时间

	public float m_SpeedRate; // 增加玩家10%的速度

	private float m_RankTimer; // 区别显示实时名次的时间

	public int m_MapTourCount; // 3D导航地图巡视次数

	public int m_AiBoostCount; // AI bikes boosting at once (AiMoto.SetSpeedFlag admits at most 3)

	public Scene() {
		m_CameraVelocity = 0.1f; // 摄像机x轴的移动变化率
		m_SmoothTime = 0.3f; // 摄像机视角平滑时使用的值
		m_Distance = 5.5f; // 摸拟摄像机距离角色的距离
		m_Height = 2.5f; // 摸拟摄像机角度
		m_Pitch = 23f; // 摸拟摄像机离的顶空角度

		this.m_Client = Client.Singleton();

		this.m_ActiveItems = new ArrayList();
		this.m_ItemListB = new ArrayList();
		this.m_ItemListC = new ArrayList();
		this.m_ItemListD = new ArrayList();

		this.m_State = SceneState.STATUS.NONE;

		this.m_StateMachine = new StateMachine<Scene>(this);
		this.m_NoneState = new SceneState.None(this);
		this.m_CreateState = new SceneState.Create(this);
		this.m_RaceState = new SceneState.Race(this);
		this.m_SlowState = new SceneState.Slow(this);
		this.m_StopState = new SceneState.Stop(this);
		this.m_EndState = new SceneState.End(this);

		// Holds one slot per item template plus one. End reads task counters from here by index
		// and pays out m_Counters[1] as gold.
		this.m_Counters = new int[this.m_Client.m_ItemManager.m_vectorTemplate.Count + 1];
		// 计数器
		this.m_Ranks = new List<MotoRank>();
		this.m_PlayerRank = 0;
		this.m_RaceTime = 0;
		this.m_SpeedRate = 1f;
		// If at least one of item 1 is owned, creating a Scene spends it at once: the speed rate
		// becomes Comm.ItemValue[1] and the reduced count is saved. Otherwise the rate stays 1.
		if (this.m_Client.m_nPlayerBase.m_ItemCount[1] > 0) {
			this.m_SpeedRate = Comm.ItemValue[1];
			this.m_Client.m_nPlayerBase.m_ItemCount[1]--;
			this.m_Client.m_nPlayerBase.SaveItemCount();
		}
	}
	public virtual string Describe() {
		return string.Format(" 场景 name = {0}, state = {1}", this.m_Name, this.m_State);
	}

	public void Update(float elapsed) {
		// The state runs before the items and cars, so they see bike positions from this same
		// update.
		this.m_StateMachine.Update(elapsed);

		Item item;

		for (int i = 0; i < this.m_ActiveItems.Count; i++) {
			item = (Item)this.m_ActiveItems[i];

			item.Update(elapsed);
		}
		// 电脑板显示
		if (this.m_State != SceneState.STATUS.END && this.m_State != SceneState.STATUS.CREATE) {
			// Race time and the rank display run in every state except CREATE and END, so time
			// spent in SLOW or STOP still counts.
			this.m_RankTimer += elapsed;
			//实时显示名次
			if (this.m_RankTimer >= 0.16f) {
				// The HUD refreshes every 0.16 s, not on every update. Time past 0.16 is dropped
				// when the timer resets.
				this.m_Client.m_SceneWin.ShowSceneBaseInfo();
				this.m_RankTimer = 0;
			}
			this.m_RaceTime += elapsed;
		}

		// 车更新
		for (int i = 0; i < this.m_Cars.Length; i++) {
			// m_Cars is created in Load, so Update must not run before Load.
			this.m_Cars[i].Update(elapsed);
		}
	}

	// 为了３差值进行跟随赋值
	public void UpdateFollowCamera() {
		var fieldOfView = this.m_Camera.fieldOfView;

		// Yaw eases toward the bike's yaw over about m_SmoothTime seconds, while pitch stays at
		// m_Pitch and roll at 0.
		float angleY = Mathf.SmoothDampAngle(this.m_Camera.transform.eulerAngles.y,
		this.m_Player.m_pMyMotoGameObject.transform.eulerAngles.y,
		ref this.m_CameraVelocity,
		this.m_SmoothTime);

		this.m_Camera.transform.eulerAngles = new Vector3(m_Pitch, angleY, 0);

		// 反向计算出角度
		Vector3 back = this.m_Camera.transform.rotation * -Vector3.forward;

		// The camera sits m_Height above the bike body and m_Distance back along its own backward
		// axis. At pitch 23 the back vector is about (0, 0.39, -0.92) in camera-yaw space. The
		// result is about 2.5 + 2.15 = 4.65 units up and 5.06 behind.
		this.m_Camera.transform.position = this.m_Player.m_MotoBodyTransform.transform.position + new Vector3(0, m_Height, 0) + back * m_Distance;

		// Each call widens the view by 1.5 degrees, up to 90, while any of the three boost flags
		// is set, and narrows it by 1.5, down to 60, otherwise. The change is per call, not per
		// second.
		if (this.m_Player.m_bNumberActive == true || this.m_Player.m_bSpeedArea == true || this.m_Player.m_bMagnetizationOfVelvet == true) {
			fieldOfView += 1.5f;
			if (fieldOfView > 90) {
				fieldOfView = 90;
			}
		}
		else {
			fieldOfView -= 1.5f;
			if (fieldOfView < 60) {
				fieldOfView = 60;
			}
		}
		this.m_Camera.fieldOfView = fieldOfView;
	}

	/// <summary>
	/// 根据现在的路径位置来排名
	/// </summary>
	public void SortRanks() {
		// 初始化排名容器
		this.m_Ranks.Clear();

		// 根据已知区间来初始化分数
		for (int i = 0; i < this.m_AiMotos.Length; i++) {
			// The AI array index becomes the Score that GetPlayerRank and PrintRanks use to index
			// m_AiMotos. 8 marks the player, so ids stay unique only while there are fewer than
			// nine AIs.
			MotoRank aiRank = new MotoRank(i, this.m_AiMotos[i].m_fLength);
			this.m_Ranks.Add(aiRank);
		}
		MotoRank playerRank = new MotoRank(8, this.m_Player.m_fLength);
		this.m_Ranks.Add(playerRank);

		// 根据分数大小进行排名，排名为数组下标0开始，加1
		m_Ranks.Sort(delegate(MotoRank a, MotoRank b) {
			// Sorting is descending by useTimer, so index 0 is the leader and rank = index + 1.
			return b.useTimer.CompareTo(a.useTimer); // 从大到小排序
		});
	}

	/// <summary>
	/// 获得玩家的名次
	/// </summary>
	/// <returns></returns>
	public int GetPlayerRank() {
		// No ranking runs during the countdown or after the finish. The method returns 0 and
		// leaves m_PlayerRank unchanged.
		if (this.m_State == SceneState.STATUS.CREATE || this.m_State == SceneState.STATUS.END) {
			return 0;
		}
		this.SortRanks();
		//========求出名次=================
		this.m_PlayerRank = 0;
		MotoRank playerRank = null;

		// A single pass writes each AI's rank into m_nRank and the player's rank into
		// m_PlayerRank.
		for (int i = 0; i < this.m_Ranks.Count; i++) {
			if (this.m_Ranks[i].Score == 8) {
				playerRank = this.m_Ranks[i];
				this.m_PlayerRank = i + 1;
			}
			else {
				AiMoto ai = this.m_AiMotos[this.m_Ranks[i].Score];
				ai.m_nRank = i + 1;
			}
		}
		//=========AI走位=================
		if (this.m_PlayerRank == 1) {
			//玩家第1名时，随机改变最后1到3名AI的速度
			int count = m_Client.m_Random.Next(1, 4);
			for (int i = 1; i <= count; i++) {
				// 改变速度
				MotoRank rank = this.m_Ranks[this.m_Ranks.Count - i];
				AiMoto ai = this.m_AiMotos[rank.Score];

				ai.SetSpeedFlag(1);
			}
		}
		else {
			//AI的速度分配
			for (int k = 0; k < this.m_Ranks.Count; k++) {
				MotoRank rank = this.m_Ranks[k];
				if (rank.Score != 8) {
					AiMoto ai = this.m_AiMotos[rank.Score];
					// 改变速度
					if (rank.useTimer - 200 > playerRank.useTimer) {
						ai.SetSpeedFlag(-1);
					}
					else if (rank.useTimer + 160 < playerRank.useTimer) {
						ai.SetSpeedFlag(1);
					}
					else {
						if (ai.m_nRank > this.m_PlayerRank) {
							ai.SetSpeedFlag(2);
						}
					}
				}
			}
		}
		if (this.m_PlayerRank == 0) {
			Debug.LogError("没有找到名次!nRank = 0");
		}
		return this.m_PlayerRank;

	}

	/// <summary>
	/// 排名打印
	/// </summary>
	public void PrintRanks() {
		string text = string.Empty;

		for (int i = 0; i < this.m_Ranks.Count; i++) {
			MotoRank rank = this.m_Ranks[i];
			// Each entry shows the id, useTimer, cruise speed (the player's original speed for id
			// 8) and passed segments.
			text += "[index = " + rank.Score + ", distance = " + rank.useTimer + ", ";
			if (rank.Score != 8) {
				text += this.m_AiMotos[rank.Score].m_fCruiseSpeed + ", count = " + this.m_AiMotos[rank.Score].m_nPassedSegments + "]";
			}
			else {
				text += this.m_Player.m_fSpeedinessOrg + ", count = " + this.m_Player.m_nPassedSegments + "]";
			}
		}
		Debug.LogWarning("排名: " + text);
	}

	/// <summary>
	/// 围绕玩家车子，左右旋转摄像机
	/// </summary>
	public void RotateCamera(float direction) {
		// The offset uses world axes, not the bike's heading. Direction 1 puts the target 5 units
		// along +x and -1 puts it along -x, always 5 up and 2 along +z.
		Vector3 target = this.m_Player.m_pMyMotoGameObject.transform.position + new Vector3(5.0f * direction, 5.0f, 2.0f);

		// The camera moves toward the target over about 0.6 s using m_RotateVelocity, then turns
		// to face the bike.
		this.m_Camera.transform.position = Vector3.SmoothDamp(this.m_Camera.transform.position, target, ref this.m_RotateVelocity, 0.6f);

		Vector3 lookDir = this.m_Player.m_pMyMotoGameObject.transform.position - this.m_Camera.transform.position;

		Quaternion rotation = Quaternion.LookRotation(lookDir);

		this.m_Camera.transform.rotation = rotation;
	}

	/// <summary>
	/// 加速时的相机
	/// </summary>
	public void AddSpeedCamera() {
	}

	/// <summary>
	/// 当准备时的相机
	/// </summary>
	public void ReadyCamera() {
	}
	/// <summary>
	/// 跳跃的摄象机
	/// </summary>
	public void UpdateJumpCamera(float height, float fieldOfView) {
		// The view narrows with jump height. For example, height 2.5 with fieldOfView 70 gives
		// ratio 1 and a final 55, while height 0 leaves 70. The position follows the same rule as
		// UpdateFollowCamera.
		float ratio = height / 2.5f;
		// 为了３差值进行跟随赋值
		float angleY = Mathf.SmoothDampAngle(this.m_Camera.transform.eulerAngles.y,
		this.m_Player.m_pMyMotoGameObject.transform.eulerAngles.y,
		ref this.m_CameraVelocity,
		this.m_SmoothTime);

		this.m_Camera.transform.eulerAngles = new Vector3(m_Pitch, angleY, 0);

		// 反向计算出角度
		Vector3 back = this.m_Camera.transform.rotation * -Vector3.forward;

		this.m_Camera.transform.position = this.m_Player.m_MotoBodyTransform.transform.position + new Vector3(0, m_Height, 0) + back * m_Distance;

		this.m_Camera.fieldOfView = fieldOfView - ratio * 15;
	}

	/// <summary>
	/// Always returns true on completion; problems show up as logged errors or exceptions. The road
	/// comes from the current level entry, so m_CurrentLevel must be a valid index into
	/// m_LevelList.
	/// </summary>
	public bool Load() {
		this.m_Camera = this.m_Client.m_Camera; // 相机
		this.m_Road = this.m_Client.m_nPlayerBase.m_LevelList[this.m_Client.m_nPlayerBase.m_CurrentLevel].m_Road; // 当前道路信息
		this.m_Ranks.Clear(); // 初始化排名容器
		this.m_PlayerRank = 0; // 玩家么到达时的名次为0
		// Counters restart at zero on each load, so End's task checks and gold count only this
		// race.
		for (int i = 0; i < this.m_Counters.Length; i++) {
			this.m_Counters[i] = 0; // 计数器
		}

		// 数据初始化
		this.m_Player = new MyMoto(); // 按照玩家的摩托编号相应来产生车
		this.m_Player.CreateMoto();

		// 地图中障碍路径处理
		for (int i = 0; i < 6; i++) {
			// Six obstacle paths are looked up by name; map 2, for example, gives Map2_Path1 to
			// Map2_Path6. Each path is resampled by PathHelper.PathList with 16 as its second
			// argument.
			string pathName = "Map" + this.m_Road.m_nMapID + "_Path" + (i + 1);
			Vector3[] points = iTweenPath.GetPath(pathName);

			this.m_ObstaclePaths[i] = PathHelper.PathList(points, 16);
			Debug.Log("获得路径:" + pathName);
		}

		this.m_Missile = null; // 每次游戏中只产生1个导弹道具
		// One AI bike is created per entry in the road's AI list. Here only the count is used, and
		// each bike gets its array index.
		int nMax = this.m_Road.m_nAiMotoIDs.Length;


		// AI数据初始化
		this.m_AiMotos = new AiMoto[nMax];
		for (int i = 0; i < this.m_AiMotos.Length; i++) {
			this.m_AiMotos[i] = new AiMoto(i, this);
			this.m_AiMotos[i].Load();
			this.m_AiMotos[i].m_fLength = 0; // AI路程清零
		}

		// 清除道具
		this.m_ActiveItems.Clear();
		this.m_ItemListB.Clear();
		this.m_ItemListC.Clear();
		this.m_ItemListD.Clear();

		// 道具初始化
		this.m_Items = new List<Item>();
		int nPos = 0;
		Debug.Log("开始加载地图道具路径---------");

		// The guard checks only the first entry's length, so an empty first entry skips every item
		// path.
		for (int i = 0; i < this.m_Road.m_nPathItems.Length && this.m_Road.m_nPathItems[0].Length > 0; i++) {
			// 把路径物体加载到画面中
			GameObject prefab = Resources.Load("Perfabs/Map" + this.m_Road.m_nMapID + "_" + this.m_Road.m_nBgMode + "_Item" + (i + 1)) as GameObject;
			// The prefab is placed under the map object before the data check below. A path with
			// bad data still appears in the scene but spawns no items.
			GameObject pathObj = MonoBehaviour.Instantiate(prefab) as GameObject;
			pathObj.name = "Path" + (i + 1);
			pathObj.transform.parent = this.m_Client.m_MapObj.transform;
			Debug.Log("加载地图道具路径：" + "Map" + this.m_Road.m_nMapID + "_" + this.m_Road.m_nBgMode + "_Item" + (i + 1) + "成功！");

			Vector3[] points = iTweenPath.GetPath("Map" + this.m_Road.m_nMapID + "_" + this.m_Road.m_nBgMode + "_Item" + (i + 1));
			int[] itemIds = iTweenPath.GetPathItemIds("Map" + this.m_Road.m_nMapID + "_" + this.m_Road.m_nBgMode + "_Item" + (i + 1));
			// Points and ids pair up by position. A length mismatch is logged and the whole path
			// is skipped.
			if (points.Length != itemIds.Length) {
				Debug.LogError("道具配置错误, Map" + this.m_Road.m_nMapID + "_" + this.m_Road.m_nBgMode + "_Item" + (i + 1));
				continue;
			}

			// id对应
			float[] param = null;
			for (int j = 0; j < points.Length; j++) {
				// 需要产生道具的点
				if (itemIds[j] > 0) {
					this.m_Items.Add(null);
					this.m_Items[nPos] = new Item();
					try {
						this.m_Items[nPos].Create(nPos, itemIds[j], points[j], param);
					}
					catch (IndexOutOfRangeException e) {
						Debug.LogError("nPos = " + nPos + ", PathPos = " + j + ", i = " + i + ", j = " + j);
					}
					nPos++;
				}
			}
		}
		Debug.Log("结束加载地图道具路径---------");


		// 其他车辆
		int nMax2 = this.m_Road.m_nCarIDs.Length;
		// One traffic car is created per entry in the road's car list.
		this.m_Cars = new Car[nMax2];
		for (int i = 0; i < this.m_Cars.Length; i++) {
			this.m_Cars[i] = new Car(i, this);
			this.m_Cars[i].Create();
		}

		SoundManger.playMusic(Comm.Game_Music_begin, true, 0.4f); // 摩托车开启声音		
		SoundManger.playAnotherMusic(Comm.Game_Music_Scenebg, true, 0.5f); // 调用场景背景音乐

		// Create is entered last, so the countdown starts only after every object above exists.
		this.SetCreateState();

		return true;
	}

	/// <summary>
	/// 释放资源
	/// </summary>
	public void Release() {
	}

	/// <summary>
	/// 玩家使用道具导弹
	/// </summary>
	public void FireMissile() {
		// Only one missile exists at a time, and further calls do nothing while m_Missile is set.
		// Each firing takes one from the item 0 count, saves it and updates the HUD count.
		if (this.m_Missile == null) {
			this.m_Client.m_nPlayerBase.m_ItemCount[0]--;
			this.m_Client.m_nPlayerBase.SaveItemCount();
			this.m_Client.m_SceneWin.ShowDanDanCount();
			SoundManger.playOneShot(Comm.Game_DaoDan_Attack, 1); // 装备导弹
			// 导弹也使用道具表里的类型15
			this.m_Missile = new Item();
			Vector3 position = this.m_Player.m_pMyMotoGameObject.transform.position;
			this.m_Missile.Create(99, 15, position, null);
		}
	}

	/// <summary>
	/// 空状态
	/// </summary>
	public bool SetNoneState() {
		this.m_StateMachine.ChangeState(this.m_NoneState);
		return true;
	}

	// 创建状态
	public bool SetCreateState() {
		this.m_StateMachine.ChangeState(this.m_CreateState);
		return true;
	}

	/// <summary>
	/// 比赛状态
	/// </summary>
	public void SetRaceState() {
		this.m_StateMachine.ChangeState(this.m_RaceState);
	}

	/// <summary>
	/// 玩家减速状态
	/// </summary>
	public void SetSlowState() {
		this.m_StateMachine.ChangeState(this.m_SlowState);
	}

	/// <summary>
	/// 玩家撞车状态
	/// </summary>
	public void SetStopState() {
		// Entering STOP again is refused and logged, so Stop's OnEnter cannot run twice in a row.
		if (this.m_State != SceneState.STATUS.STOP) {
			this.m_StateMachine.ChangeState(this.m_StopState);
		}
		else {
			Debug.LogError("场景已经是停止状态");
		}
	}

	// 玩家结束状态
	public void SetEndState() {
		// A repeated end request is ignored without logging, so End's results and rewards are
		// applied once per entry.
		if (this.m_State != SceneState.STATUS.END) {
			this.m_StateMachine.ChangeState(this.m_EndState);
		}
	}

	public override string ToString() {
		return this.Describe();
	}
	/// <summary>
	/// These aliases each forward to the method they call, with the same arguments.
	/// </summary>
	public void FollowCamera() {
		UpdateFollowCamera();
	}
	public void MotoRankSort() {
		SortRanks();
	}
	public void DebugPrint() {
		PrintRanks();
	}
	public void RotationCamera(float direction) {
		RotateCamera(direction);
	}
	public void JumpCamera(float height, float fieldOfView) {
		UpdateJumpCamera(height, fieldOfView);
	}
	public void CreateMissle() {
		FireMissile();
	}
	public void ChangeToRace() {
		SetRaceState();
	}
	public void ChangeToSlow() {
		SetSlowState();
	}
	public void ChangeToStop() {
		SetStopState();
	}
	public void ChangeToEnd() {
		SetEndState();
	}
}
