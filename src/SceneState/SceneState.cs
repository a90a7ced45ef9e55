using UnityEngine;

namespace SceneState {
    // 空状态
    public class None : State<Scene> {
        public None(Scene owner) {
            this.m_pOwner = owner;

        }
        public virtual void OnEnter() {
            this.m_pOwner.m_State = SceneState.STATUS.NONE;
        }

        public override void Execute(float elapsed) {
        }

        public override void Exit() {
        }
        public override void Enter() {
            this.OnEnter();
        }
    }
    public class Create : State<Scene> {
        public Create(Scene owner) {
            this.m_pOwner = owner;
        }
        public virtual void OnEnter() {
            this.m_pOwner.m_State = SceneState.STATUS.CREATE;
            this.m_nTick = 1;
            this.m_nTime = 0;
            this.m_nTimeMax = 0.01f;
        }
        public virtual void OnExecute(float elapsed) {
            this.m_pOwner.m_Player.Update(elapsed);
            AiMoto ai;

            for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                ai = this.m_pOwner.m_AiMotos[i];
                ai.Update(elapsed);
            }
            if (this.m_nTick == 1) {
                this.m_nTime += elapsed;
                if (this.m_nTime >= this.m_nTimeMax) {
                    this.m_nTime = 0;
                    this.m_nTick = 2;
                }
            }
            else if (this.m_nTick == 2) {
                this.m_pOwner.m_Player.xa();

                for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                    ai = this.m_pOwner.m_AiMotos[i];
                    ai.ࢯ();
                }
                this.m_nTick = 3;
                this.m_nTime = 0;
                this.m_nTimeMax = 1;
                this.m_nFrame = 4;
            }
            else if (this.m_nTick == 3) {
                this.m_nTime += elapsed;
                if (this.m_nTime >= this.m_nTimeMax) {
                    this.m_nTime = 0;
                    this.m_nFrame--;
                    if (this.m_nFrame <= 0) {
                        this.m_nTick = 4;
                        this.m_nTime = 0;
                    }
                    else {
                        // 隐藏加载
                        Client.ps().m_LoadWin.SetActive(false);

                        this.m_pOwner.m_Player.tr.m_NumberSprite.gameObject.SetActive(true);
                        this.m_pOwner.m_Player.tr.m_NumberSprite.spriteName = this.m_nFrame.ToString();
                        this.m_pOwner.m_Player.tr.m_NumberSprite.MakePixelPerfect();
                    }
                }
            }
            else if (this.m_nTick == 4) {
                this.m_pOwner.m_Player.tr.m_NumberSprite.gameObject.SetActive(false);
                this.m_pOwner.SetRaceState();
                this.m_pOwner.m_Player.wa();
                this.m_pOwner.m_Player.xc();
                SoundManger.abl(Comm.ࡊ, true, 0.3f);
                for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                    ai = this.m_pOwner.m_AiMotos[i];
                    ai.oi();
                }
                this.m_nTime = 0;
                this.m_nTick = -1;
            }
        }

        public override void Exit() {
        }
        public override void Enter() {
            this.OnEnter();
        }
        public override void Execute(float elapsed) {
            this.OnExecute(elapsed);
        }
    }
    public class Race : State<Scene> {
        public Race(Scene owner) {
            this.m_pOwner = owner;
        }
        public virtual void OnEnter() {
            this.m_pOwner.m_State = SceneState.STATUS.RACE;
        }
        public virtual void OnExecute(float elapsed) {
            this.m_pOwner.m_Player.Update(elapsed);
            this.m_pOwner.m_Player.wt();
            {
                int i = 0;
                AiMoto ai;
                for (; i < this.m_pOwner.m_AiMotos.Length; i++) {
                    ai = this.m_pOwner.m_AiMotos[i];
                    ai.Update(elapsed);
                    ai.ࢪ();
                }
            }
        }
        public override void Exit() {
        }
        public override void Enter() {
            this.OnEnter();
        }
        public override void Execute(float elapsed) {
            this.OnExecute(elapsed);
        }
    }
    public class Slow : State<Scene> {
        public float m_fRate = 1;
        public Slow(Scene owner) {
            this.m_pOwner = owner;
        }
        public virtual void OnEnter() {
            this.m_pOwner.m_State = SceneState.STATUS.SLOW;
            Debug.Log("Scene 进入: " + this.m_pOwner.Describe());

            this.m_nTick = 1;
            this.m_nTime = 0;
            this.m_nTimeMax = 0.3f;
            this.m_nFrame = 0;

            this.m_pOwner.m_Player.wb();
            this.m_pOwner.m_Player.xc();
            for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                AiMoto ai = this.m_pOwner.m_AiMotos[i];
                ai.ࡶ();
            }
        }
        public virtual void OnExecute(float elapsed) {
            this.m_pOwner.m_Player.Update(elapsed);
            for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                AiMoto ai = this.m_pOwner.m_AiMotos[i];
                ai.Update(elapsed);
            }
            if (this.m_nTick == 1) {
                this.m_nTime += elapsed;
                if (this.m_nTime >= this.m_nTimeMax) {
                    this.m_nTime = 0;
                    this.m_nFrame++;
                    if (this.m_nFrame > 3) {
                        this.m_nTick = 2;
                    }
                }
            }
            else if (this.m_nTick == 2) {
                this.m_pOwner.SetRaceState();
                this.m_pOwner.m_Player.wc();
                for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                    AiMoto ai = this.m_pOwner.m_AiMotos[i];
                    ai.ob();
                }
                this.m_nTick = -1;
            }
        }

        public override void Exit() {
        }
        public override void Enter() {
            this.OnEnter();
        }
        public override void Execute(float elapsed) {
            this.OnExecute(elapsed);
        }
    }
    public class Stop : State<Scene> {
        public Stop(Scene owner) {
            this.m_pOwner = owner;
        }
        public virtual void OnEnter() {
            this.m_pOwner.m_State = SceneState.STATUS.STOP;
            Debug.LogError("Scene 进入: " + this.m_pOwner.Describe());
            this.m_nTick = 1;
            this.m_nTime = 0;
            this.m_nTimeMax = 0.03f; // 30毫秒
            for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                AiMoto ai = this.m_pOwner.m_AiMotos[i];
                ai.oh();
            }
        }
        public virtual void OnExecute(float elapsed) {
            if (this.m_nTick == 1) {
            }
        }
        public virtual void OnExit() {
            for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                AiMoto ai = this.m_pOwner.m_AiMotos[i];
                ai.oi();
            }
        }

        public override void Enter() {
            this.OnEnter();
        }
        public override void Execute(float elapsed) {
            this.OnExecute(elapsed);
        }
        public override void Exit() {
            this.OnExit();
        }
    }
    public class End : State<Scene> {
        public End(Scene owner) {
            this.m_pOwner = owner;
        }
        public virtual void OnEnter() {
            this.m_pOwner.m_State = SceneState.STATUS.END;
            Debug.Log("Scene 进入: " + this.m_pOwner.Describe());

            // 结束时停音乐和声音
            SoundManger.abm();

            this.m_nTick = 1;
            this.m_nTime = 0;
            this.m_nTimeMax = 0.03f; // 30毫秒
            if (this.m_pOwner.m_Road.ࢡ == 3) {
                this.m_pOwner.m_PlayerRank = 4;
                for (int i = 0; i < this.m_pOwner.m_Road.ࠌ.Length; i++) {
                    if (this.m_pOwner.m_Road.ࠌ[i] >= (int)this.m_pOwner.m_RaceTime) {
                        this.m_pOwner.m_PlayerRank = i + 1;
                        break;
                    }
                }
            }
            LevelItem levelItem = Client.ps().m_SceneWin.m_nLevelItem;

            // 记录关数
            if (levelItem.ࡽ == 0) {
                levelItem.ࡽ = 1;
            }
            // 获取记录
            if (levelItem.ࠂ > (int)this.m_pOwner.m_RaceTime || levelItem.ࠂ == 0) {
                levelItem.ࠂ = (int)this.m_pOwner.m_RaceTime;
            }
            if (levelItem.qy > this.m_pOwner.m_PlayerRank || levelItem.qy == 0) {
                levelItem.qy = this.m_pOwner.m_PlayerRank;
            }

            // 据排名拿金币
            // 达成条件
            bool success = true;
            for (int i = 0; i < this.m_pOwner.m_Road.aca.Length; i++) {
                int counterIndex = this.m_pOwner.m_Road.aca[i][0];
                int target = this.m_pOwner.m_Road.aca[i][1];
                int condition = this.m_pOwner.m_Road.aca[i][2];
                if (condition == 0) {
                    if (this.m_pOwner.m_Counters[counterIndex] < target) {
                        success = false;
                    }
                }
                else if (condition == 1) {
                    if (this.m_pOwner.m_Counters[counterIndex] >= target) {
                        success = false;
                    }
                }
                else if (condition == 2) {
                    if (this.m_pOwner.m_Player.vt > target) {
                        success = false;
                    }
                }
            }
            if (success) {
                levelItem.ࠓ = 1;
                // 达到成功
                if (this.m_pOwner.m_PlayerRank <= 3) {
                    Client.ps().m_nPlayerBase.qn();
                }
                else {
                    Client.ps().m_nPlayerBase.ࡒ(-Comm.ࡦ, 1);
                }

            }
            else {
                Client.ps().m_nPlayerBase.ࡒ(-Comm.ࡦ, 1);
            }

            // 数据记录到本地
            Client.ps().m_nPlayerBase.ࡣ();
            Client.ps().m_nPlayerBase.qj(this.m_pOwner.m_Counters[1]);
            Client.ps().m_nPlayerBase.qm();

            // 显示金币变化
            Client.ps().m_PublicWin.ShowCurrency();
        }
        public virtual void OnExecute(float elapsed) {
            if (this.m_nTick == 1) {
                // 结算赛车信息
                Client.ps().m_SceneWin.aar();
                this.m_nTick = 2;
            }
        }

        public override void Exit() {
        }
        public override void Enter() {
            this.OnEnter();
        }
        public override void Execute(float elapsed) {
            this.OnExecute(elapsed);
        }
    }
}
