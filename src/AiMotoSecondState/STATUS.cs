namespace AiMotoSecondState{
    /// <summary>
    /// NONE is 0, so a field that is never assigned holds NONE, not IDLE.
    /// </summary>
    public enum STATUS
    {
        NONE,
        IDLE,  //默认（待机） (可以切换成任何状态)
        ATTACK_LEFT, //左侧攻击
        ATTACK_RIGHT, //右侧攻击   
    }
}
