/*
 * Holds the game's tuning values in one static class: pay and requirement tables, speed and
 * acceleration settings, layout distances, and the names of player animations and audio clips. The
 * const members are fixed, while the static fields and arrays can be changed at run time by any
 * code that reaches them. MotoRank, below it, pairs a score with an elapsed time and cannot be
 * changed once built.
 */
using UnityEngine;

public class Comm
{
    //自然灾害类型
    public const int Type_Volcano = 0;//火山
    //小猴速度
    public static float[] sudus =new float[6] { 10, 2, 3, 2 ,2,2};
    /// <summary>
    /// Six entries, indexes 0 to 5; reading any index beyond 5 throws IndexOutOfRangeException.
    /// </summary>
    public static int[] goldPays = new int[]{ 800,1200,1600,2400,1600,3200}; 
    /// <summary>
    /// Five entries, the same length as needGolds, so an index from 0 to 4 is valid in both; entry
    /// 2 is 20 here and 400 in needGolds.
    /// </summary>
    public static int[] needCounts = new int[]{ 5,10,20,30,40};
    public static int[] needGolds = new int[]{100,200,400,1000,2000};

    public static int CostVigorResturn = 300;

    public static int continousPayHit = 5;
    public static int goldChance = 1;
    /// <summary>
    /// Six entries: the first is 2 and every later one is 18.
    /// </summary>
    public static int[] waterCounts = new int[] { 2, 18, 18, 18, 18, 18 };

    //金币掉落几率
    public static int goldRechange = 19;
    //出发冲刺3s之后的自然波掉落数量上上限
    public static int dayNatureCount = 5000;

    //训练场的弹力反射器x的偏移量
    public static float TrainAngleOffx = 200;

    public const float delayTime = 0.006f;
    public const float ScreenSpace = 46.0f;
    public const float farGroundPos = 3f;
    public const int nearMoveObjCounttemp = 8;
    public const float nearMoveObjPos = 33.0f; 
    public const float nearMoveObjPos2 = 43.0f;
    public const float repjarotatez = 0.6f;
    public const float bottlecomerMove = 16f;
    public const float bottlecomrMove2 = 23.0f;
    public const float rotateSpeed1 = 0.3f;
    public const float rotateSpeed2 = 0.3f;
    public const float rotateSpeed3 = 0.1f;
    public const float grassRepeat = 16;
    public const float animatescale = 2.5f;

    /// <summary>
    /// normalSpeed 60 and acc_maxSpeed 90 leave a gap of 30 between the two speeds.
    /// </summary>
    public const int normalSpeed = 60;
    public const int acc_maxSpeed = 90;
    public const float acc_time = 3;
    public const float acc_deltaSpeed = 1;
    public const float acc_deltaSpeed2 = 1;
    public const float constN = 2;
    public const float dec_speed = 2;
    public const float maxdec_speed = 5;
    public const float dec_time = 1;
    public const float rollbacktime = 2;

    public const float max_xpos = 4.0f;
    public const string PlayerStand_pre = "Player1_Stand";
    public const string PlayerRide_pre = "Player1_Ride";
    public const string PlayerReadyAttack_pre = "Player1_ReadyAttack";
    public const string PlayerAttack_pre = "Player1_Attack";
    public const string PlayerDeath_pre = "Player1_Death";
    public const string PlayerJump1 = "Player1_Jump1"; 

    /// <summary>
    /// Unlike the const names above, these clip names are static fields, so they can be reassigned
    /// while the game runs.
    /// </summary>
    public static string Game_Music_bg = "Game_Music_bg";
    public static string Game_Music_Scenebg = "Game_Music_Scenebg";
    public static string Game_Sound_Btn = "Game_Sound_Btn";
    public static string Game_Music_idle = "Game_Music_idle";
    public static string Game_Music_begin = "Game_Music_begin";
    public static string Game_Sound_gold = "Game_Sound_gold";
    public static string Game_Sound_Attack = "Game_Sound_Attack";
    public static string Game_Sound_Reduce_Speed = "Game_Sound_Reduce_Speed";
    public static string Game_Sound_die = "Game_Sound_die";
    public static string Game_Sound_Add_Speed = "Game_Sound_Add_Speed"; 
    public static string Game_Sound_Sucess = "Game_Sound_Sucess";
    public static string Game_Sound_Fail = "Game_Sound_Fail";
    public static string Game_DaoDan_Attack = "Game_DaoDan_Attack";
    public static string Game_DaoDan_BaoZha = "Game_DaoDan_BaoZha";

    // One slot of PlayerBase.m_ItemCount per item
    public static int[] configItemId = new int[] { 1, 2, 3, 4, 5, 6 };
    // By item slot: unused, speed rate, sprint seconds, nitrogen factor, top speed and acceleration added
    public static float[] ItemValue = new float[] { 0, 1.1f, 3, 2, 0.5f, 1 };
    // The first stamina maximum, and the stamina given on the first start
    public const int configAddPhysicalCount = 10;
    // Stamina that a race takes
    public const int nStartGameNeedPhysical = 1;
    // Gold that unlocks a level
    public const int m_nMapLockPrice = 2000;
    // Distance after which a fired missile bursts
    public const float MISSILE_MAX_DISTANCE = 200f;
    
    /// <summary>
    /// Every member is static or const, so an instance carries no state of its own.
    /// </summary>
    public Comm()
    {

    }
}

/// <summary>
/// Both fields are set only in the constructor and exposed through getters without setters, so a
/// rank never changes after creation; useTimer returns useTime.
/// </summary>
public class MotoRank
{
    private int score;
    private float useTime;

    public MotoRank(int _score,float _usetime )
    {
        this.score = _score;
        this.useTime = _usetime;
    }

    public int Score
    {
        get
        {
            return score;
        }
    }
    public float useTimer
    {
        get
        {
            return useTime;
        }
    }
}
