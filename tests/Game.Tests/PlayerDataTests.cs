/*
 * Checks the player data behind the menus directly on PlayerBase and on Client's template
 * managers, restarting on the same PlayerPrefs file wherever saving matters. Each part of the save
 * has its own Save call, so a test saves every part it changes before restarting. The stamina test
 * also backdates the stored refill time so that periods pass while the game is closed.
 */
using UnityEngine;
using Xunit;
using static Games;

public class PlayerDataTests
{
    [Fact]
    public void ProgressIsReadBackAfterARestart()
    {
        // Gold, bikes, levels and item counts are written by separate Save calls, and each call is
        // needed for its part to survive the restart.
        string save = NewSave();
        Start(save);
        PlayerBase player = Player;
        player.UseGold(1234);
        player.SaveCurrency();
        player.m_MotoList[0].m_IsSelected = 1;
        // m_IsSelected 2 marks the current bike, so the restart makes index 2 current; 1 marks a
        // bike as owned.
        player.m_MotoList[2].m_IsSelected = 2;
        player.SaveMotoItem();
        player.m_LevelList[0].m_BestTime = 95;
        player.m_LevelList[1].m_Lock = (int)E_LockState.Open;
        player.SaveMapLevel();
        player.m_ItemCount[3] = 4;
        player.SaveItemCount();

        GameHost game = Start(save);
        player = Player;

        Assert.Equal(1234, player.m_Gold);
        Assert.Equal(2, player.m_CurrentMotoIndex);
        Assert.Equal("川崎忍者", player.GetCurrentTemplate().m_szName);
        Assert.Equal(95, player.m_LevelList[0].m_BestTime);
        Assert.Equal((int)E_LockState.Open, player.m_LevelList[1].m_Lock);
        // Level 2 was never changed, so it keeps its default lock.
        Assert.Equal((int)E_LockState.Lock, player.m_LevelList[2].m_Lock);
        Assert.Equal(4, player.m_ItemCount[3]);
        Sees(game, "Info/gold: 1234");
    }

    [Fact]
    public void StaminaRefillsOnePointAPeriodUpToItsMaximum()
    {
        string save = NewSave();
        Start(save);
        // A fresh save starts full: the count and the maximum both equal the config value, which
        // the label below shows is 10.
        Assert.Equal(Comm.configAddPhysicalCount, Player.m_PhysiclCount);
        Assert.Equal(Comm.configAddPhysicalCount, Player.m_MaxPhysicl);

        // Three and a third periods pass while the game is closed.
        Player.m_PhysiclCount = 2;
        Player.SaveCurrency();
        // This is written after SaveCurrency, so the backdated time is the one on file at restart.
        // 1000 earlier is three and a third periods of 300, which adds 3 whole points: 2 + 3 = 5.
        PlayerPrefs.SetInt("moto_physicl_time", Player.m_LastPhysiclTime - 1000);
        GameHost game = Start(save);
        Assert.Equal(5, Player.m_PhysiclCount);
        Sees(game, "Physical/count: 5/10");

        // 9 + 3 would be 12, but the count stops at the maximum of 10.
        Player.m_PhysiclCount = 9;
        Player.SaveCurrency();
        PlayerPrefs.SetInt("moto_physicl_time", Player.m_LastPhysiclTime - 1000);
        Start(save);
        Assert.Equal(10, Player.m_PhysiclCount);
    }

    [Fact]
    public void PassingALevelOpensOnlyTheNextLockedOne()
    {
        Start();
        PlayerBase player = Player;
        player.m_CurrentLevel = 0;

        // From level 0, the walk opens level 1 and stops, so level 2 stays locked.
        player.IsOpenNextLevel();
        Assert.Equal((int)E_LockState.Open, player.m_LevelList[1].m_Lock);
        Assert.Equal((int)E_LockState.Lock, player.m_LevelList[2].m_Lock);

        // An open level that is not passed stops the walk.
        player.IsOpenNextLevel();
        Assert.Equal((int)E_LockState.Lock, player.m_LevelList[2].m_Lock);

        // Nothing opens while a level before the current one is still locked.
        player.m_CurrentLevel = 4;
        player.IsOpenNextLevel();
        Assert.Equal((int)E_LockState.Lock, player.m_LevelList[5].m_Lock);
    }

    [Fact]
    public void TemplatesAreFoundByIdAndGiftsBySdkId()
    {
        Start();
        Client client = Client.Singleton();

        // Ids 3 and 5 are found, while 0 and 7 give null.
        Assert.Equal(3, client.m_RoadTemplateManager.FindTemplate(3).m_nRoadID);
        Assert.Null(client.m_RoadTemplateManager.FindTemplate(0));
        Assert.Null(client.m_RoadTemplateManager.FindTemplate(7));
        // Level 5's first task, as its text says: collect 100 coins (task type 1).
        Assert.StartsWith("任务1：收集100个金币", client.m_RoadTemplateManager.FindTemplate(5).m_szTaskTexts[0]);
        // Each task is three numbers. The first two here are the task type 1 and the count 100
        // that the text names.
        Assert.Equal(new[] { 1, 100, 0 }, client.m_RoadTemplateManager.FindTemplate(5).m_nTasks[0]);
        Assert.Equal("长岭战豹", client.m_MotoTemplateManager.GetTemplate(1).m_szName);
        // Items are looked up by position, and the item at position 15 has ID 15.
        Assert.Equal(15, client.m_ItemManager.GetTemplateAt(15).ID);
        Assert.Equal(20, client.m_GiftEemplateManger.GetTemplate(20).m_GiftID);
        // Pack 20 repeats pack 5's SDK id: the first pack with it is found.
        Assert.Equal(5, client.m_GiftEemplateManger.GetTemplateOfSdkID(1).m_GiftID);
    }
}
