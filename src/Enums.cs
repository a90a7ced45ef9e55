/// <summary>
/// m_Lock of a LevelItem: open (new), passed (1, set when a race on it ends) or locked.
/// </summary>
public enum E_LockState
{
    Open = 0,
    Lock = 2,
}

/// <summary>
/// Slots of PlayerBase.m_ItemCount and Comm.ItemValue, in the order of UIPublicWin.m_strItemName.
/// </summary>
public class PlayerTemplate
{
    public enum ItemType
    {
        ItemType_TNG = 2,
        ItemType_Magnet = 3,
        ItemType_NTFI = 4,
        ItemType_FGLO = 5,
    }
}

/// <summary>
/// ItemTemplate.Type values.
/// </summary>
public class GameConst
{
    public enum SceneObject
    {
        SceneObject_Gold = 1,
        SceneObject_Jewel = 5, // no item of the catalogue has this type
    }
}

/// <summary>
/// The third value of a task row (RoadTemplate.m_nTasks), as SceneState.End checks it.
/// </summary>
public class ObejctCond
{
    public enum ObeObjOperation
    {
        BIGGER = 0,
        LESS = 1,
        TIMELIMIT = 2,
    }
}

/// <summary>
/// Reward kinds (RoadTemplate.m_nRewards), numbered as the gift pack kinds: items 1-6, gold 7, stamina 8.
/// </summary>
public class Rank
{
    public enum ItemType
    {
        ITEM_LDYQ = 1,
        ITEM_SDYQ = 2,
        ITEM_YQTH = 3,
        ITEM_YQKS = 4,
        ITEM_YQYC = 5,
        ITEM_YQZD = 6,
        ITEM_YB = 7,
        ITEM_DDDH = 8,
    }
}
