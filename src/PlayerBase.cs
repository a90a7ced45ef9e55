/*
 * Holds the player's saved progress (currencies, stamina, owned bikes, level states, item counts
 * and gift flags) and moves it to and from PlayerPrefs. Init is the entry point: it reads the
 * plain values, then either seeds default bikes and levels on the first run (marked by the
 * moto_init key) or rebuilds them from comma-separated strings. It then works out stamina refill
 * from the time elapsed since the last save. MotoItem and LevelItem each turn into one such string
 * through ToString, parse back with Set, and resolve their template through Client.Singleton().
 * Changes made by the Use methods stay in memory until the matching Save method runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;



public class PlayerBase
{
    public int m_Gold;
    public int m_Diamond;
    public int m_Star;
    public List<MotoItem> m_MotoList = new List<MotoItem>();
    public List<LevelItem> m_LevelList = new List<LevelItem>();
    public int m_PhysiclCount;
    /// <summary>
    /// Index into m_MotoList of the bike whose m_IsSelected is 2. It is not saved itself and is
    /// recomputed from those flags on load.
    /// </summary>
    public int m_CurrentMotoIndex;
    public int m_CurrentLevel;
    public int m_MaxPhysicl;                       //当前最大体力值
    /// <summary>
    /// Seconds since the base moment shared by SaveTime and LastTime. A value of 0 means no time
    /// has been saved yet, and EnergyInit treats that as a first run.
    /// </summary>
    public int m_LastPhysiclTime;                  //进入游戏时间
    /// <summary>
    /// Sized from Comm.configItemId.Length by ReadItemCount, and null until that method runs.
    /// </summary>
    public int[] m_ItemCount;
    public int m_FreeGift;
    public int m_NewGift;                          //关卡通关礼包
    public int m_HappyGift;                        //礼包免费或快来领取礼包是否全部领完
    public int[] m_LevelGift;                      //关卡礼包当前第几个
    public PlayerBase()
    {
       
    }
    public void Init()
    {
        ReadCurrency();
        ReadItemCount();
        ReadGiftInfo();
        ReadGiftLevelInfo();
        // First-run branch. The flag is set before seeding, and the seeded bikes and levels are
        // saved at the end of this branch, so later launches take the read path.
        if (PlayerPrefs.GetInt("moto_init", 0) == 0)
        {
            PlayerPrefs.SetInt("moto_init", 1);
            #region 初始化车手
            MotoItem item = new MotoItem();
            item.m_MotoID = 1;
            // A selection value of 2 marks the current bike, and the read path below uses the same
            // value to restore m_CurrentMotoIndex.
            item.m_IsSelected = 2;
            item.InitTemplate();
            this.m_MotoList.Add(item);

            item = new MotoItem();
            item.m_MotoID = 2;
            item.m_IsSelected = 0;
            item.InitTemplate();
            this.m_MotoList.Add(item);

            item = new MotoItem();
            item.m_MotoID = 3;
            item.m_IsSelected = 0;
            item.InitTemplate();
            this.m_MotoList.Add(item);
            m_CurrentMotoIndex = 0;
            #endregion
            #region 初始化地图关卡
            RoadTemplateManager rtm = Client.Singleton().m_RoadTemplateManager;
            //初始化所有关卡，第一关开放
            LevelItem li;
            for (int i = 0; i < rtm.m_TemplateList.Count; i++)
            {
                li = new LevelItem();
                li.m_TemplateID = ((RoadTemplate)rtm.m_TemplateList[i]).m_nRoadID;
                li.m_Lock = (int)E_LockState.Lock;
                li.m_BestTime = 0;
                li.m_Star = 0;
                li.InitTemplate();

                m_LevelList.Add(li);
            }
            // Opens only the first level. If the road template list is empty, m_LevelList has no
            // element 0 and this line throws ArgumentOutOfRangeException.
            m_LevelList[0].m_Lock = (int)E_LockState.Open;
            #endregion
            SaveMotoItem();
            SaveMapLevel();
        }
        else
        {
            #region 读取车手

            // The saved count bounds the loop, so entries left over from an earlier, longer save
            // are ignored.
            int size = PlayerPrefs.GetInt("moto_item_count", 0);
            for (int i = 0; i < size; i++)
            {
                MotoItem mi = new MotoItem();
                string[] s = PlayerPrefs.GetString("moto_item_" + i).Split(new char[] { ',' });
                mi.Set(s);
                mi.InitTemplate();
                m_MotoList.Add(mi);
                // If several entries carry 2, the last one wins. If none does, the index keeps its
                // default of 0.
                if (mi.m_IsSelected == 2)
                {
                    m_CurrentMotoIndex = i;
                }
            }
            #endregion
            #region 读取关卡
            size = PlayerPrefs.GetInt("moto_levelItem_count", 0);
            for (int i = 0; i < size; i++)
            {
                LevelItem li = new LevelItem();
                // This key has no underscore before the index, matching SaveMapLevel. The two must
                // stay identical or saved levels are not found.
                string[] s = PlayerPrefs.GetString("moto_levelItem" + i).Split(new char[] { ',' });
                li.Set(s);
                li.InitTemplate();
                m_LevelList.Add(li);
            }
            #endregion
        }
        // GetPhyscilMax must run before EnergyInit, because EnergyInit clamps its refill against
        // m_MaxPhysicl, which would otherwise still be 0.
        GetPhyscilMax();
        this.EnergyInit();
    }
    //读取货币
    public void ReadCurrency()
    {
        this.m_Gold = PlayerPrefs.GetInt("moto_currency_gold", 0);
        this.m_Diamond = PlayerPrefs.GetInt("moto_currency_diamond", 0);
        this.m_Star = PlayerPrefs.GetInt("moto_currency_star", 0);
        this.m_PhysiclCount = PlayerPrefs.GetInt("moto_currency_physical", 0);
    }
    //使用金币
    public void UseGold(int value)
    {
        // Adds the value, so spending takes a negative argument. No lower bound is enforced, and
        // UseDiamond and UseStar behave the same way. Nothing persists until SaveCurrency runs.
        this.m_Gold += value;
    }
    //使用钻石
    public void UseDiamond(int value)
    {
        this.m_Diamond += value;
    }
    //使用星星
    public void UseStar(int value)
    {
        this.m_Star += value;

    }
    public void GetPhyscilMax()
    {
        this.m_MaxPhysicl = PlayerPrefs.GetInt("moto_max_physicl", Comm.configAddPhysicalCount);

    }
    public void SavePhysiclMax()
    {
        PlayerPrefs.SetInt("moto_max_physicl", this.m_MaxPhysicl);

    }
    public void UsePhysical(int value, int act = 0)
    {
        this.m_PhysiclCount += value;
        // Only act 0 caps the result at m_MaxPhysicl. Any other act lets stamina exceed the cap: 9
        // + 5 with a maximum of 10 gives 14. Negative values are not floored at 0.
        if (act == 0 && this.m_PhysiclCount > this.m_MaxPhysicl)
        {
            this.m_PhysiclCount = this.m_MaxPhysicl;
        }

    }
    //保存货币
    public void SaveCurrency()
    {
        PlayerPrefs.SetInt("moto_currency_gold", this.m_Gold);
        PlayerPrefs.SetInt("moto_currency_diamond", this.m_Diamond);
        PlayerPrefs.SetInt("moto_currency_star", this.m_Star);
        PlayerPrefs.SetInt("moto_currency_physical", this.m_PhysiclCount);
    }

    public void IsOpenNextLevel()
    {
        // Does nothing unless every level before m_CurrentLevel is unlocked. An m_CurrentLevel
        // beyond the list size makes this loop throw.
        for (int i = 0; i < m_CurrentLevel; i++)
        {
            if (m_LevelList[i].m_Lock == (int)E_LockState.Lock)
            {
                return;
            }
        }
        // Walks forward from m_CurrentLevel + 1, opens the first locked level and stops. It also
        // stops at an open level that IsPass rejects. Example: with current level 2, level 3 open
        // and passed, and level 4 locked, level 4 opens.
        for (int i = 1; i < m_LevelList.Count; i++)
        {
            int index = m_CurrentLevel + i;
            if (index < m_LevelList.Count)
            {
                if (m_LevelList[index].m_Lock == (int)E_LockState.Lock)
                {
                    m_LevelList[index].m_Lock = (int)E_LockState.Open;
                    return;
                }
                else if (!m_LevelList[index].IsPass())
                {
                    return;
                }


            }
            else
            {
                break;
            }
        }
    }
    #region 车子相关
    public void SaveMotoItem()
    {
        // The count is written first so that Init's read path knows how many indexed keys to load.
        PlayerPrefs.SetInt("moto_item_count", m_MotoList.Count);

        for (int i = 0; i < m_MotoList.Count; i++)
        {
            PlayerPrefs.SetString("moto_item_" + i, m_MotoList[i].ToString());
        }
    }
    #endregion
    #region 储存关卡数据
    public void SaveMapLevel()
    {
        PlayerPrefs.SetInt("moto_levelItem_count", m_LevelList.Count);

        for (int i = 0; i < m_LevelList.Count; i++)
        {
            PlayerPrefs.SetString("moto_levelItem" + i, m_LevelList[i].ToString());
        }
    }
    #endregion
    #region 道具使用数量
    //读取道具使用数量
    public void ReadItemCount()
    {
        m_ItemCount = new int[Comm.configItemId.Length];
        for (int i = 0; i < m_ItemCount.Length; i++)
        {
            if (i == 0)
            {
                // Slot 0 defaults to 1 when never saved and every other slot defaults to 0. The
                // key has a space before the index, and SaveItemCount uses exactly the same text.
                this.m_ItemCount[i] = PlayerPrefs.GetInt("moto_items_count_ " + i, 1);
            }
            else
            {
                this.m_ItemCount[i] = PlayerPrefs.GetInt("moto_items_count_ " + i, 0);
            }

        }
    }

    //保存道具使用数量
    public void SaveItemCount()
    {
        for (int i = 0; i < m_ItemCount.Length; i++)
        {
            PlayerPrefs.SetInt("moto_items_count_ " + i, this.m_ItemCount[i]);

        }
    }
    //获取当前选择的摩托车车手
    public MotoTemplate GetCurrentTemplate()
    {
        return m_MotoList[m_CurrentMotoIndex].m_Moto;
    }


    #endregion

    #region 进游戏时间存储
    public void SaveTime()
    {
        //将当前时间缓存
        System.DateTime now = System.DateTime.Now;
        // SaveTime and LastTime use the same base moment, so the stored value and the elapsed time
        // computed from it stay consistent. The value is stored as an int of whole seconds.
        System.DateTime jan1st1970 = new System.DateTime(1970, 01, 01, 8, 0, 0);
        System.TimeSpan ts = now - jan1st1970;
        PlayerPrefs.SetInt("moto_physicl_time", (int)ts.TotalSeconds);
        this.m_LastPhysiclTime = (int)ts.TotalSeconds;
    }
    public System.TimeSpan LastTime()
    {
        System.DateTime now = System.DateTime.Now;
        System.DateTime jan1st1970 = new System.DateTime(1970, 01, 01, 8, 0, 0);
        jan1st1970 = jan1st1970.AddSeconds(this.m_LastPhysiclTime);
        System.TimeSpan ts = now - jan1st1970;
        // Refill is counted in whole periods. For example, with Comm.CostVigorResturn = 300 and
        // 1000 s elapsed, addcount = 3. The timestamp is then reset to now, so the leftover 100 s
        // is dropped.
        int addcount = (int)(ts.TotalSeconds / Comm.CostVigorResturn);
        if (addcount > 0)
        {
            //加体力
            if (this.m_PhysiclCount < this.m_MaxPhysicl)
            {
                UsePhysical(addcount, 0);
            }
            SaveTime();
            SaveCurrency();
            //将当前时间缓存
        }
        else if (addcount < 0)
        {
            SaveTime();
        }
        // The returned span is measured from the old timestamp, before any reset above.
        return ts;
    }
    public void EnergyInit()
    {
        this.m_LastPhysiclTime = PlayerPrefs.GetInt("moto_physicl_time", 0);
        // 0 is the PlayerPrefs default when no time was ever saved. In that case a full
        // Comm.configAddPhysicalCount is granted, clamped to the maximum, and saved together with
        // a fresh timestamp.
        if (this.m_LastPhysiclTime == 0)
        {
            UsePhysical(Comm.configAddPhysicalCount, 0);
            SaveCurrency();
            SaveTime();
            //将当前时间缓存
        }
        else
        {
            LastTime();
        }
       
    }
    #endregion

    #region 礼包相关保存
    //保存当前关卡通关礼包是否已领取
    //保存倒计时是否给予了道具
    public void ReadGiftInfo()
    {
        m_FreeGift = PlayerPrefs.GetInt("moto_free_gift", 0);
        m_NewGift = PlayerPrefs.GetInt("moto_new_gift", 0);
        m_HappyGift = PlayerPrefs.GetInt("moto_happy_gift", 0);
    }
    public void SaveGiftInfo()
    {
        PlayerPrefs.SetInt("moto_free_gift", m_FreeGift);
        PlayerPrefs.SetInt("moto_new_gift", m_NewGift);
        PlayerPrefs.SetInt("moto_happy_gift", m_HappyGift);
    }

    public void ReadGiftLevelInfo()
    {
        this.m_LevelGift = new int[6];               //礼包数量
        for (int i = 0; i < m_LevelGift.Length; i++)
        {
            this.m_LevelGift[i] = PlayerPrefs.GetInt("moto_level_gift" + i, 0);

        }
    }
    //保存关卡礼包领取记录
    public void SaveGiftLevelInfo()
    {
        for (int i = 0; i < m_LevelGift.Length; i++)
        {
            PlayerPrefs.SetInt("moto_level_gift" + i, m_LevelGift[i]);
        }
    }
    #endregion
}
public class MotoItem
{
    public int m_MotoID;
    public int m_IsSelected;
    public MotoTemplate m_Moto;
    public MotoItem()
    {
        
    }
    public void InitTemplate()
    {
        this.m_Moto = Client.Singleton().m_MotoTemplateManager.GetTemplate(this.m_MotoID);
    }
    /// <summary>
    /// Serializes as id,selected, the exact two-field form that Set parses back.
    /// </summary>
    public override string ToString()
    {
        return string.Format("{0},{1}", this.m_MotoID, this.m_IsSelected);
    }
    public void Set(string[] infos)
    {
        // Any other field count only logs an error and leaves the fields unchanged. Non-numeric
        // fields make int.Parse throw FormatException.
        if (infos.Length == 2)
        {
            this.m_MotoID = int.Parse(infos[0]);
            this.m_IsSelected = int.Parse(infos[1]);
        }
        else
        {
            Debug.LogError("数据出错");
        }

    }

}
public class LevelItem
{
    public int m_TemplateID;
    public int m_Lock;
    public int m_Star;
    public int m_BestTime;
    public int m_Level;
    public RoadTemplate m_Road;

    public LevelItem()
    {
        
    }
    public void InitTemplate()
    {
        this.m_Road = Client.Singleton().m_RoadTemplateManager.GetTemplate(this.m_TemplateID);
    }
    public override string ToString()
    {
        // Writes five fields in the order Set reads them. The road template is not stored and is
        // restored by InitTemplate.
        return string.Format("{0},{1},{2},{3},{4}", this.m_TemplateID, this.m_Lock, this.m_Star, this.m_BestTime, this.m_Level);
    }
    public void Set(string[] infos)
    {
        if (infos.Length == 5)
        {
            this.m_TemplateID = int.Parse(infos[0]);
            this.m_Lock = int.Parse(infos[1]);
            this.m_Star = int.Parse(infos[2]);
            this.m_BestTime = int.Parse(infos[3]);
            this.m_Level = int.Parse(infos[4]);
        }
        else
        {
            Debug.LogError("数据出错");
        }

    }
    public int GetRoadID()
    {
        // Resolves the template lazily. If m_Road is still null after InitTemplate, the next line
        // throws NullReferenceException.
        if (this.m_Road == null)
        {
            InitTemplate();
        }
        return m_Road.m_nRoadID;
    }
    public int GetPrice()
    {
        int price = 0;
        // Levels 1 to 3 add 4 - m_Level, so level 1 gives 3 and level 3 gives 1. A star value of
        // exactly 1 adds 2, so level 1 with star 1 gives 5. Level 0 or any level above 3 adds
        // nothing.
        if (this.m_Level <= 3 && m_Level > 0)
        {
            price += (4 - this.m_Level);
        }
        if (this.m_Star == 1)
        {
            price += 2;
        }
        return price;
    }
    public bool IsPass()
    {
        // Requires star 1 and a level of at most 3 other than 0. Unlike GetPrice, a negative level
        // also qualifies.
        if (this.m_Level <= 3 && this.m_Level != 0 && this.m_Star == 1)
        {
            return true;
        }
        return false;
    }
}
