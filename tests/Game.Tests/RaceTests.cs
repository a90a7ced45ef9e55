using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Games;

/// <summary>
/// Races on a small track (Track.cs), started from the pre-race shop as a player starts them, through the
/// host: the countdown, the race and its controls, the end and the screens after it.
/// </summary>
public class RaceTests : IDisposable
{
    public void Dispose() { AndroidJavaObject.ClearAnswers(); }

    /// <summary>The finish line three times: once just ahead of the grid, then after each of the two laps
    /// (RoadTemplate.m_nLaps, 2 for every road), as MyMoto.DestinationEnd counts them.</summary>
    static (int, float)[] Laps(float lap)
    {
        return Track.Finish(5).Concat(Track.Finish(5 + lap)).Concat(Track.Finish(5 + 2 * lap)).ToArray();
    }

    static Client Client { get { return Client.Singleton(); } }
    static Scene Scene { get { return Client.m_SceneWin.m_Scene; } }

    /// <summary>Main menu start, the level map (level `level` picked), its start, the shop's start: the race
    /// window opens and counts down.</summary>
    static void StartRace(GameHost game, int level = 0)
    {
        game.Click("MainPanel/start");
        game.Click("MapList/List/Map1/" + level);
        game.Click("MapPanel/start");
        game.Click("BuyItemPanel/StarGame");
    }

    static void WaitUntil(GameHost game, Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds / GameHost.FrameTime && !done(); i++) game.Frames(1);
        Assert.True(done(), "still waiting after " + seconds + " s");
    }

    static void WaitForRace(GameHost game)
    {
        WaitUntil(game, () => Scene.m_State == SceneState.STATUS.RACE, 5);
    }

    static void WaitForEnd(GameHost game, float seconds = 10)
    {
        WaitUntil(game, () => Scene.m_State == SceneState.STATUS.END, seconds);
        game.Frames(2);
    }

    static string Label(GameHost game, string path)
    {
        string line = game.Labels().FirstOrDefault(l => l.Contains(path + ": "));
        return line == null ? null : line.Substring(line.IndexOf(path + ": ") + path.Length + 2);
    }

    [Fact]
    public void RaceFromTheShopReachesTheResultScreenAndSavesTheBestTime()
    {
        string save = NewSave();
        GameHost game = Start(save);
        Track track = Track.For(Client.m_nPlayerBase.m_LevelList[0].m_Road);
        track.Items(1, Laps(35));
        StartRace(game);

        // 3-2-1 on the Number sprite, a second each, then the race.
        List<string> numbers = new List<string>();
        for (int i = 0; i < 6 / GameHost.FrameTime && Scene.m_State != SceneState.STATUS.RACE; i++)
        {
            GameObject number = GameObject.Find("SceneWin/Number");
            if (number != null && (numbers.Count == 0 || numbers.Last() != number.GetComponent<UISprite>().spriteName))
                numbers.Add(number.GetComponent<UISprite>().spriteName);
            game.Frames(1);
        }
        Assert.Equal(new[] { "3", "2", "1" }, numbers);

        // The HUD: the first pass of the finish line starts lap 1; without a boost the player sets off last.
        Vector3 ai = Scene.m_AiMotos[0].m_SkatingboardObj.transform.position;
        game.Wait(2);
        Assert.Equal("圈数: 1/2", Label(game, "BattleWin/ciclecount"));
        Assert.Equal("排名: 8/8", Label(game, "BattleWin/ranking"));
        Assert.Equal("1", Label(game, "BattleWin/Missle/count"));
        Assert.StartsWith("00:01.", Label(game, "BattleWin/time"));   // shown every 0.16 s
        Assert.True(Scene.m_AiMotos[0].m_SkatingboardObj.transform.position.z > ai.z + 10);
        Transform needle = GameObject.Find("NitrogenSpeed/Pointer").transform;
        float slow = needle.localEulerAngles.z;

        WaitForEnd(game);
        Assert.True(needle.localEulerAngles.z < slow - 100, "the speed needle turns as the bike gets faster");
        float time = Scene.m_RaceTime;
        Assert.Equal("排名: 第 8 名[ff0000](未进前三失败)", Label(game, "ResultPanel/Frame/Rank"));
        Assert.Equal("最终成绩: " + SceneWin.GetFlotString(time), Label(game, "ResultPanel/Frame/time"));
        Assert.Equal("battle_fail", Sprite(game, "ResultPanel/Frame/win"));
        Assert.Null(GameObject.Find("ResultPanel/Frame/next"));
        Assert.All(new[] { "0", "1", "2" }, star => Assert.Equal("battle_star_2", Sprite(game, "Frame/Rank/" + star)));

        // Restart: back to the pre-race shop; from it the level runs again (its map loaded anew).
        game.Click("ResultPanel/Frame/restart");
        Assert.NotNull(GameObject.Find("BuyItemPanel/StarGame"));
        Assert.Null(GameObject.Find("SceneWin"));
        track.Reload();
        game.Click("BuyItemPanel/StarGame");
        WaitForRace(game);
        game.Wait(1);
        Assert.Equal("圈数: 0/2", Label(game, "BattleWin/ciclecount"));
        Assert.Empty(Host.Exceptions);

        // Saved: the level is passed with its best time and rank; the race took its stamina.
        Start(save);
        LevelItem level = Client.m_nPlayerBase.m_LevelList[0];
        Assert.Equal(1, level.m_Lock);
        Assert.Equal((int)time, level.m_BestTime);
        Assert.Equal(8, level.m_Level);
        Assert.Equal(Client.m_nPlayerBase.m_MaxPhysicl - Comm.nStartGameNeedPhysical, Client.m_nPlayerBase.m_PhysiclCount);
        Assert.Equal((int)E_LockState.Lock, Client.m_nPlayerBase.m_LevelList[1].m_Lock);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void BoostBoughtInTheShopWinsTheRaceAndOpensTheNextLevel()
    {
        string save = NewSave();
        GameHost game = Start(save);
        Track track = Track.For(Client.m_nPlayerBase.m_LevelList[0].m_Road);
        track.Items(1, Laps(80));
        Client.m_nPlayerBase.m_Gold = 1600;
        game.Click("MainPanel/start");
        game.Click("MapPanel/start");
        game.Click("BuyItemPanel/List/ItemList/2/Buy");   // the boost (slot 2, 1600 gold)
        Assert.Equal(1, Client.m_nPlayerBase.m_ItemCount[2]);
        game.Click("BuyItemPanel/StarGame");
        WaitForRace(game);

        // The boost starts at once: the bike is 2 under its top speed and aims 2 over it; the AI bikes
        // that set off ahead fall behind.
        game.Frames(1);
        Assert.Equal(0, Client.m_nPlayerBase.m_ItemCount[2]);
        Assert.True(Scene.m_Player.m_fSpeed > 30);
        game.Wait(2);
        Assert.Equal("排名: 1/8", Label(game, "BattleWin/ranking"));
        Assert.All(Scene.m_AiMotos, ai => Assert.True(ai.m_nRank > 1));

        // The bikes behind are given boosts, at most three at once: each ended boost gives its slot back.
        WaitUntil(game, () =>
        {
            Assert.Equal(Scene.m_AiMotos.Count(ai => ai.m_nSpeedFlag == 1), Scene.m_AiBoostCount);
            return Scene.m_State == SceneState.STATUS.END;
        }, 10);
        WaitForEnd(game);
        Assert.Equal("排名: 第 1 名", Label(game, "ResultPanel/Frame/Rank"));
        Assert.All(new[] { "0", "1", "2" }, star => Assert.Equal("battle_star_1", Sprite(game, "Frame/Rank/" + star)));
        Assert.Equal("battle_sucess", Sprite(game, "ResultPanel/Frame/win"));
        LevelItem level = Client.m_nPlayerBase.m_LevelList[0];
        Assert.Equal(1, level.m_Level);
        Assert.Equal(1, level.m_Star);
        Assert.Equal((int)E_LockState.Open, Client.m_nPlayerBase.m_LevelList[1].m_Lock);
        Assert.Equal(Client.m_nPlayerBase.m_MaxPhysicl, Client.m_nPlayerBase.m_PhysiclCount);

        // Next: the pre-race shop of the next level.
        game.Click("ResultPanel/Frame/next");
        Assert.NotNull(GameObject.Find("BuyItemPanel/StarGame"));
        Assert.Equal(1, Client.m_nPlayerBase.m_CurrentLevel);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TaskRowsShowWhatWasDoneAndEachDoneTaskSavesItsReward()
    {
        // Level 4: collect 120 coins; collect 3 nitrogen; no crash. Its rewards: item kinds 2, 4 and 5.
        string save = NewSave();
        GameHost game = Start(save);
        Client.m_nPlayerBase.m_LevelList[3].m_Lock = (int)E_LockState.Open;
        RoadTemplate road = Client.m_nPlayerBase.m_LevelList[3].m_Road;
        Track track = Track.For(road);
        track.Items(1, Laps(35).Concat(new (int, float)[] { (2, 12), (1, 18), (2, 24), (1, 30), (2, 36) }).ToArray());
        int[] items = (int[])Client.m_nPlayerBase.m_ItemCount.Clone();
        StartRace(game, 3);
        WaitForRace(game);

        // The third nitrogen fulfils task 2: the prompt says so at once.
        WaitUntil(game, () => Scene.m_Counters[2] == 3, 6);
        game.Frames(1);
        Assert.Equal("[00FF00]任务2：收集3个氮气(成功)", Label(game, "BattleWin/TaskPrompt"));

        WaitForEnd(game);
        Assert.Equal(2, Scene.m_Counters[1]);
        Assert.Equal("[ff0000]任务1：收集120个金币(失败)", Label(game, "Frame/condition1"));
        Assert.Equal("[00ff00]任务2：收集3个氮气(完成)", Label(game, "Frame/condition2"));
        Assert.Equal("[00ff00]任务3：无损伤(完成)", Label(game, "Frame/condition3"));
        Assert.Equal("2", Label(game, "Frame/gold/count"));

        // The reward window walks the done tasks, each reward saved when shown.
        Assert.Equal(Client.m_PublicWin.m_strItemIcon[4 - 1], Sprite(game, "TaskPanel/reward/icon"));
        Assert.Equal(items[3] + 1, Client.m_nPlayerBase.m_ItemCount[3]);
        game.Click("TaskPanel/get");
        Assert.Equal(Client.m_PublicWin.m_strItemIcon[5 - 1], Sprite(game, "TaskPanel/reward/icon"));
        Assert.Equal(items[4] + 1, Client.m_nPlayerBase.m_ItemCount[4]);
        game.Click("TaskPanel/get");
        Assert.Null(GameObject.Find("SceneWin/TaskPanel"));
        Assert.Equal(items[1], Client.m_nPlayerBase.m_ItemCount[1]);
        Assert.Equal(2, Client.m_nPlayerBase.m_Gold);

        // Exit: back to the main menu, which stays the client's main window when the race window goes.
        game.Click("ResultPanel/Frame/exit");
        Assert.NotNull(GameObject.Find("MainPanel/start"));
        Assert.NotNull(Client.m_MainWin);
        Assert.Empty(Host.Exceptions);

        Start(save);
        Assert.Equal(items[3] + 1, Client.m_nPlayerBase.m_ItemCount[3]);
        Assert.Equal(items[4] + 1, Client.m_nPlayerBase.m_ItemCount[4]);
    }

    [Fact]
    public void MissileClearsTheRoadAndWithNoneLeftTheRacePausesForPack19ThatGivesMore()
    {
        string save = NewSave();
        GameHost game = Start(save);
        Track track = Track.For(Client.m_nPlayerBase.m_LevelList[0].m_Road);
        track.Items(1, (13, 110));   // a concrete barrier
        StartRace(game);
        WaitForRace(game);
        Item barrier = Scene.m_Items.First(item => item.m_Template.ID == 13);

        game.Click("BattleWin/Missle");
        Assert.Equal("0", Label(game, "BattleWin/Missle/count"));
        WaitUntil(game, () => barrier.m_Status == ItemState.STATUS.DEATH, 7);
        WaitUntil(game, () => Scene.m_Player.m_pMyMotoGameObject.transform.position.z > barrier.m_vPos.z + 5, 6);
        Assert.Equal(0, Scene.m_Player.m_nDeathCount);

        // None left: the race stops and pack 19 is offered; closing the offer goes on with the race.
        game.Click("BattleWin/Missle");
        Assert.True(Client.m_SceneWin.m_bIsPase);
        Assert.Equal(19, Client.m_PublicWin.m_nGiftTemplate.m_GiftID);
        float time = Scene.m_RaceTime;
        game.Wait(1);
        Assert.Equal(time, Scene.m_RaceTime);
        game.Click("GiftInfo/Info/Close");
        game.Wait(1);
        Assert.True(Scene.m_RaceTime > time);

        // Paid, the pack gives 10 missiles, shown at once, and the race goes on.
        game.Click("BattleWin/Missle");
        AndroidJavaObject.SetAnswer("Order", 1);
        game.Click("GiftInfo/Info/Buy");
        game.Frames(2);
        Assert.False(Shown("GiftInfo"));
        Assert.False(Client.m_SceneWin.m_bIsPase);
        Assert.Equal("10", Label(game, "BattleWin/Missle/count"));
        Assert.Empty(Host.Exceptions);

        Start(save);
        Assert.Equal(10, Client.m_nPlayerBase.m_ItemCount[0]);
    }

    [Fact]
    public void CrashIntoACarDiesAndRestartsWhereItCrashed()
    {
        GameHost game = Start();
        Track track = Track.For(Client.m_nPlayerBase.m_LevelList[0].m_Road);
        track.Items(1, Laps(80));
        // Car 0 rides its path (Map1_Path4) from its birth point towards the grid, on the player's line.
        track.Path("Map1_Path4", track.Line(0, 120, 0, 10));
        // Car 1's path is shorter than its birth index (150): it starts on the path's end and rides.
        track.Path("Map1_Path5", track.Line(-25, 0, 20, 10));
        StartRace(game);
        Car car = Scene.m_Cars[0];
        Vector3 carAt = car.m_nPrefab.transform.position;
        WaitForRace(game);
        Assert.True(car.m_nPrefab.transform.position.z < carAt.z - 20);

        WaitUntil(game, () => Scene.m_Player.m_eStatus == MyMotoState.STATUS.DEATH, 6);
        Vector3 crash = Scene.m_Player.m_pMyMotoGameObject.transform.position;
        Assert.Equal(1, Scene.m_Player.m_nDeathCount);
        Assert.Equal(0f, Scene.m_Player.m_fSpeed);
        game.Wait(0.5f);
        Assert.NotNull(GameObject.Find("SceneWin/die"));
        Assert.Equal(crash, Scene.m_Player.m_pMyMotoGameObject.transform.position);

        // After the fall the bike is put back where it crashed and rides on.
        WaitUntil(game, () => Scene.m_Player.m_eStatus == MyMotoState.STATUS.WALK, 2);
        Assert.Null(GameObject.Find("SceneWin/die"));
        game.Wait(1);
        Assert.True(Scene.m_Player.m_pMyMotoGameObject.transform.position.z > crash.z + 1);
        Assert.Equal(1, Scene.m_Player.m_nDeathCount);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AWeaponPickedUpIsThrownAtTheBikeAheadAndAThrowThatLosesItsTargetEnds()
    {
        GameHost game = Start();
        Track track = Track.For(Client.m_nPlayerBase.m_LevelList[0].m_Road);
        track.Items(1, Laps(140).Concat(new (int, float)[] { (19, 15), (19, 25) }).ToArray());
        // AI bikes 2 and 5 ride the player's line, ahead of the player.
        track.Path("Map1_Path3", track.Line(0, 5, 300, 20, 0.3f));
        StartRace(game);
        WaitForRace(game);
        Item[] bats = Scene.m_Items.Where(item => item.m_Template.ID == 19).ToArray();

        // Picked up on the way, a bat is thrown at the bike ahead; a throw whose target is gone ends at once.
        WaitUntil(game, () => bats[0].m_Status == ItemState.STATUS.THROW_WEAPONS, 4);
        Assert.NotNull(Scene.m_Player.m_AiEnemy);
        Scene.m_Player.m_AiEnemy = null;
        game.Frames(3);
        Assert.Equal(ItemState.STATUS.DEATH, bats[0].m_Status);
        Assert.False(Client.m_SceneWin.m_AttackEffect.activeSelf);

        // The next bat flies at the bike ahead and knocks it down.
        WaitUntil(game, () => bats[1].m_Status == ItemState.STATUS.THROW_WEAPONS, 4);
        AiMoto target = Scene.m_Player.m_AiEnemy;
        WaitUntil(game, () => bats[1].m_Status == ItemState.STATUS.DEATH, 2);
        Assert.Equal(AiMotoState.STATUS.HIT, target.m_CurStatus);
        Assert.Null(Scene.m_Player.m_AiEnemy);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SteeringNitrogenBrakeAndTiltChangeTheRide()
    {
        GameHost game = Start();
        Track track = Track.For(Client.m_nPlayerBase.m_LevelList[0].m_Road);
        track.Items(1, Laps(140).Concat(new (int, float)[] { (2, 10) }).ToArray());
        StartRace(game);
        WaitForRace(game);
        MyMoto player = Scene.m_Player;
        Transform bike = player.m_pMyMotoGameObject.transform;

        // The nitrogen picked up on the way: nitrogen on adds 2 to the top speed, off takes it away.
        WaitUntil(game, () => player.m_fNitrogenValue > 0, 3);
        game.Click("BattleWin/Nitrogen");
        Assert.Equal(player.m_fSpeedinessOrg + 2, player.m_fMoveTargetSpeed);
        Assert.True(player.m_pSpeedEffect.activeSelf);
        game.Click("BattleWin/Nitrogen");
        Assert.Equal(player.m_fSpeedinessOrg, player.m_fMoveTargetSpeed);

        // Left held: the bike turns left; released: it rides straight on.
        game.Press("Left/LeftBtn");
        game.Wait(0.5f);
        Assert.Equal(MyMotoState.STATUS.MOVE_LEFT, player.m_eStatus);
        float yaw = bike.eulerAngles.y;
        Assert.InRange(yaw, 330f, 350f);
        game.Release("Left/LeftBtn");
        Assert.Equal(MyMotoState.STATUS.WALK, player.m_eStatus);
        game.Press("Right/RightBtn");
        game.Wait(0.5f);
        Assert.Equal(MyMotoState.STATUS.MOVE_RIGHT, player.m_eStatus);
        game.Release("Right/RightBtn");
        Assert.True(bike.eulerAngles.y < 5 || bike.eulerAngles.y > 355, "heading " + bike.eulerAngles.y);

        // The brake takes 10 off the speed.
        game.Wait(1);
        float speed = player.m_fSpeed;
        game.Click("Right/Brake");
        Assert.InRange(player.m_fSpeed, speed - 10, speed - 9);

        // Tilt mode: the steering buttons go, the phone's tilt steers.
        game.Click("BattleWin/Mode");
        Assert.Null(GameObject.Find("Left/LeftBtn"));
        Assert.Null(GameObject.Find("Right/RightBtn"));
        Host.Acceleration = new Vector3(0.2f, 0, -1);
        game.Frames(2);
        Assert.Equal(MyMotoState.STATUS.MOVE_RIGHT, player.m_eStatus);
        Host.Acceleration = new Vector3(-0.2f, 0, -1);
        game.Frames(2);
        Assert.Equal(MyMotoState.STATUS.MOVE_LEFT, player.m_eStatus);
        Host.Acceleration = new Vector3(0, 0, -1);
        game.Frames(2);
        Assert.Equal(MyMotoState.STATUS.WALK, player.m_eStatus);
        game.Click("BattleWin/Mode");
        Assert.NotNull(GameObject.Find("Left/LeftBtn"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PauseStopsTheRaceUntilContinueAndExitCostsStamina()
    {
        string save = NewSave();
        GameHost game = Start(save);
        Track track = Track.For(Client.m_nPlayerBase.m_LevelList[0].m_Road);
        track.Items(1, Laps(60));
        StartRace(game);
        WaitForRace(game);

        game.Click("BattleWin/Interrupt");
        Assert.NotNull(GameObject.Find("SceneWin/PasePanel"));
        float time = Scene.m_RaceTime;
        Vector3 at = Scene.m_Player.m_pMyMotoGameObject.transform.position;
        game.Wait(1);
        Assert.Equal(time, Scene.m_RaceTime);
        Assert.Equal(at, Scene.m_Player.m_pMyMotoGameObject.transform.position);

        game.Click("PasePanel/continue");
        Assert.Null(GameObject.Find("SceneWin/PasePanel"));
        game.Wait(1);
        Assert.True(Scene.m_RaceTime > time + 0.9f);

        game.Click("BattleWin/Interrupt");
        game.Click("PasePanel/Exit");
        Assert.NotNull(GameObject.Find("MainPanel/start"));
        Assert.Equal(Client.m_nPlayerBase.m_MaxPhysicl - Comm.nStartGameNeedPhysical, Client.m_nPlayerBase.m_PhysiclCount);
        Assert.Empty(Host.Exceptions);

        Start(save);
        Assert.Equal(Client.m_nPlayerBase.m_MaxPhysicl - Comm.nStartGameNeedPhysical, Client.m_nPlayerBase.m_PhysiclCount);
        Assert.Equal(0, Client.m_nPlayerBase.m_LevelList[0].m_BestTime);
    }
}
