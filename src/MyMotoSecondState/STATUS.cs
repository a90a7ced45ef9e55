namespace MyMotoSecondState {
    /// <summary>
    /// The first four members match the AI sub-state numbers, NONE 0 to ATTACK_RIGHT 3.
    /// </summary>
    public enum STATUS
    {
        NONE,
        IDLE,  //默认（待机） (可以切换成任何状态)
        ATTACK_LEFT, //左侧攻击
        ATTACK_RIGHT, //右侧攻击   
        ATTACK_FORWARD, //直线攻击
        AUTO_ATTACK, //自动攻击
    }
}
