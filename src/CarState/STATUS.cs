namespace CarState {
    public enum STATUS {
        NONE,
        CREATE,  //创建
        IDLE,  //默认（待机） (默认能够切换到任何状态) //不能切换回CREAT_MYMOTO状态
        /// <summary>
        /// Fixed at 4, so 3 is unused, STOP is 5 and DEATH is 6.
        /// </summary>
        WALK = 4,   //直线行走
        STOP,  //停止行走  （只有在WALK,RIDE状态才能切换到）
        DEATH,  //死亡（不能切换到其他任何状态）
    }
}
