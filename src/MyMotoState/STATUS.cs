namespace MyMotoState {
    /// <summary>
    /// Numbers match AiMotoState only up to RUN 7. Convert between the two by name, not by casting.
    /// </summary>
    public enum STATUS
    {
        NONE,
        CREATE,  //创建
        IDLE,  //默认（待机） (可以切换成任何状态)
        RESET,  //重置自己
        WALK,   //直线行走 //B键
        MOVE_LEFT,   //左拐弯
        MOVE_RIGHT,   //右拐弯
        RUN,   //疾跑  //Q键
        JUMP_LEFT, //横跳//左跳//A键
        JUMP_RIGHT, //横跳//右跳//D键
        JUMP, //竖跳//W键
        STOP,  //停止行走
        DEATH,  //死亡（切换到其他任何状态 但最后还是会回到DEATH状态）
        READY, //准备
    }
}
