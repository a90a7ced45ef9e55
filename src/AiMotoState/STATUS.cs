namespace AiMotoState {
    /// <summary>
    /// Numbered by position: NONE 0, IDLE 2, READY 12. Add new states at the end to keep these
    /// numbers.
    /// </summary>
    public enum STATUS {
        NONE,
        CREATE,  //创建
        IDLE,  //默认（待机） (默认能够切换到任何状态) //不能切换回CREAT_CAR状态
        RESET,  //重置自己
        WALK,   //开始行走
        HIT, //撞到攻击
        MOVE_RIGHT,   //右拐弯
        RUN,   //行走中
        STOP,  //停止行走  （只有在WALK状态才能切换到）
        JUMP_LEFT, //左跳
        JUMP_RIGHT, //右跳
        JUMP, //原地跳
        READY, //准备
    }
}
