/*
 * Holds the six states that the Scene's StateMachine switches between. Each Enter sets the owner's
 * m_State, which Scene uses to gate ranking, timing and repeated transitions. Create runs the
 * start countdown and hands over to Race, which updates the bikes and their item checks. Slow
 * slows all bikes for a while and then returns to Race, Stop halts the AIs until some other change
 * of state, and End records results and rewards once. The timed states step an m_nTick counter
 * using m_nTime, m_nTimeMax and m_nFrame, and set m_nTick to -1 after their last step so it does
 * not repeat.
 */
using UnityEngine;

namespace SceneState {
    // 空状态
    public class None : State<Scene> {
        public None(Scene owner) {
            this.m_pOwner = owner;

        }
        public virtual void OnEnter() {
            // Only records the status. Execute is empty, so nothing moves in this state.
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
            // Tick 1 waits 0.01 s of elapsed time, so at least one update runs on the freshly
            // loaded bikes before they are set ready.
            this.m_nTick = 1;
            this.m_nTime = 0;
            this.m_nTimeMax = 0.01f;
        }
        public virtual void OnExecute(float elapsed) {
            // The bikes are updated on every countdown step, before the tick logic runs.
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
                // Tick 2 runs on the next update: the player and the AIs go to ready, and a 1 s
                // timer starts with m_nFrame at 4.
                this.m_pOwner.m_Player.ChangeToReady();

                for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                    ai = this.m_pOwner.m_AiMotos[i];
                    ai.SetStateReady();
                }
                this.m_nTick = 3;
                this.m_nTime = 0;
                this.m_nTimeMax = 1;
                this.m_nFrame = 4;
            }
            else if (this.m_nTick == 3) {
                // Each second m_nFrame drops by one. The sprite shows 3 after 1 s, then 2, then 1,
                // and at the fourth second m_nFrame reaches 0 and tick 4 follows, about 4 s after
                // ready.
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
                        Client.Singleton().m_LoadWin.SetActive(false);

                        // The digit sprite is picked by name from m_nFrame and sized to its
                        // pixels. The loading window is hidden on each of these steps.
                        this.m_pOwner.m_Player.m_SceneWin.m_NumberSprite.gameObject.SetActive(true);
                        this.m_pOwner.m_Player.m_SceneWin.m_NumberSprite.spriteName = this.m_nFrame.ToString();
                        this.m_pOwner.m_Player.m_SceneWin.m_NumberSprite.MakePixelPerfect();
                    }
                }
            }
            else if (this.m_nTick == 4) {
                this.m_pOwner.m_Player.m_SceneWin.m_NumberSprite.gameObject.SetActive(false);
                // The switch to Race happens inside Create's own Execute. The rest of this block
                // still runs, and tick -1 stops it from running again if Create executes once
                // more.
                this.m_pOwner.SetRaceState();
                this.m_pOwner.m_Player.MyMotoUseItem();
                this.m_pOwner.m_Player.ChangeToWalk();
                // Background music is played again at 0.3, below the 0.5 used in Load.
                SoundManger.playAnotherMusic(Comm.Game_Music_Scenebg, true, 0.3f);
                for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                    ai = this.m_pOwner.m_AiMotos[i];
                    ai.SetStateWalk();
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
            // Each item check follows its bike's own update, so it uses positions from this same
            // update.
            this.m_pOwner.m_Player.CheckItem();
            {
                int i = 0;
                AiMoto ai;
                for (; i < this.m_pOwner.m_AiMotos.Length; i++) {
                    ai = this.m_pOwner.m_AiMotos[i];
                    ai.Update(elapsed);
                    ai.CheckItemAhead();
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

            // The player and every AI are slowed once on entry, and the player is also put into
            // walk.
            this.m_pOwner.m_Player.Slow();
            this.m_pOwner.m_Player.ChangeToWalk();
            for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                AiMoto ai = this.m_pOwner.m_AiMotos[i];
                ai.SlowDown();
            }
        }
        public virtual void OnExecute(float elapsed) {
            this.m_pOwner.m_Player.Update(elapsed);
            for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                AiMoto ai = this.m_pOwner.m_AiMotos[i];
                ai.Update(elapsed);
            }
            // The 0.3 s timer must fire four times before tick 2, so the slowdown lasts about 1.2
            // s plus one update.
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
                // Race is restored first, then Resume pairs with the player's Slow and ResumeSpeed
                // pairs with each AI's SlowDown from OnEnter.
                this.m_pOwner.SetRaceState();
                this.m_pOwner.m_Player.Resume();
                for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                    AiMoto ai = this.m_pOwner.m_AiMotos[i];
                    ai.ResumeSpeed();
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
            // The timer fields are set, but Execute does nothing with them and does not update the
            // player. The scene stays here until another state change, and leaving through Exit
            // sets every AI walking again.
            this.m_nTick = 1;
            this.m_nTime = 0;
            this.m_nTimeMax = 0.03f; // 30毫秒
            for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                AiMoto ai = this.m_pOwner.m_AiMotos[i];
                ai.SetStateStop();
            }
        }
        public virtual void OnExecute(float elapsed) {
            if (this.m_nTick == 1) {
            }
        }
        public virtual void OnExit() {
            for (int i = 0; i < this.m_pOwner.m_AiMotos.Length; i++) {
                AiMoto ai = this.m_pOwner.m_AiMotos[i];
                ai.SetStateWalk();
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
            SoundManger.StopAllSounds();

            this.m_nTick = 1;
            this.m_nTime = 0;
            this.m_nTimeMax = 0.03f; // 30毫秒
            // Map type 3 ranks by time instead of position, with a default rank of 4. The first
            // index whose threshold is at least the whole-second race time gives rank index + 1.
            // For example, thresholds {60, 90, 120} with 75.8 s give rank 2, while 130 s stays at
            // 4.
            if (this.m_pOwner.m_Road.m_nMapType == 3) {
                this.m_pOwner.m_PlayerRank = 4;
                for (int i = 0; i < this.m_pOwner.m_Road.m_nRankTimes.Length; i++) {
                    if (this.m_pOwner.m_Road.m_nRankTimes[i] >= (int)this.m_pOwner.m_RaceTime) {
                        this.m_pOwner.m_PlayerRank = i + 1;
                        break;
                    }
                }
            }
            LevelItem levelItem = Client.Singleton().m_SceneWin.m_nLevelItem;

            // 记录关数
            if (levelItem.m_Lock == 0) {
                levelItem.m_Lock = 1;
            }
            // 获取记录
            if (levelItem.m_BestTime > (int)this.m_pOwner.m_RaceTime || levelItem.m_BestTime == 0) {
                levelItem.m_BestTime = (int)this.m_pOwner.m_RaceTime;
            }
            // m_Level is compared with the rank, so it keeps the lowest rank, with 0 again meaning
            // none.
            if (levelItem.m_Level > this.m_pOwner.m_PlayerRank || levelItem.m_Level == 0) {
                levelItem.m_Level = this.m_pOwner.m_PlayerRank;
            }

            // 据排名拿金币
            // 达成条件
            bool success = true;
            // Each task is {counter index, target, condition}. Condition 0 needs the counter to
            // reach the target, 1 needs it to stay below, and 2 allows at most the target number
            // of player deaths. Other conditions are ignored, and an empty task list counts as
            // success.
            for (int i = 0; i < this.m_pOwner.m_Road.m_nTasks.Length; i++) {
                int counterIndex = this.m_pOwner.m_Road.m_nTasks[i][0];
                int target = this.m_pOwner.m_Road.m_nTasks[i][1];
                int condition = this.m_pOwner.m_Road.m_nTasks[i][2];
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
                    if (this.m_pOwner.m_Player.m_nDeathCount > target) {
                        success = false;
                    }
                }
            }
            // Success sets one star. A top-three finish with success calls IsOpenNextLevel; every
            // other outcome calls UsePhysical with the negated start cost.
            if (success) {
                levelItem.m_Star = 1;
                // 达到成功
                if (this.m_pOwner.m_PlayerRank <= 3) {
                    Client.Singleton().m_nPlayerBase.IsOpenNextLevel();
                }
                else {
                    Client.Singleton().m_nPlayerBase.UsePhysical(-Comm.nStartGameNeedPhysical, 1);
                }

            }
            else {
                Client.Singleton().m_nPlayerBase.UsePhysical(-Comm.nStartGameNeedPhysical, 1);
            }

            // 数据记录到本地
            Client.Singleton().m_nPlayerBase.SaveMapLevel();
            // m_Counters[1] goes to UseGold after the level data is saved; then currency is saved
            // and shown again.
            Client.Singleton().m_nPlayerBase.UseGold(this.m_pOwner.m_Counters[1]);
            Client.Singleton().m_nPlayerBase.SaveCurrency();

            // 显示金币变化
            Client.Singleton().m_PublicWin.ShowCurrency();
        }
        public virtual void OnExecute(float elapsed) {
            // The result panel appears on the first update after entering, and tick 2 then leaves
            // End idle.
            if (this.m_nTick == 1) {
                // 结算赛车信息
                Client.Singleton().m_SceneWin.ShowResultPanelInfo();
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
