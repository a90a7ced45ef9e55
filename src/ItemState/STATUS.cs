namespace ItemState {
    /// <summary>
    /// Numbered from NONE 0 to DEATH 13. Inserting a state renumbers every state after it.
    /// </summary>
    public enum STATUS
    {
        NONE,
        CREATE,  //创建
        IDLE,  //默认（待机） (默认能够切换到任何状态) //不能切换回CREAT_CAR状态
        PATROL, //是否碰撞装备 //切换装备
        ROTATION, //持续旋转
        ZOOM, //放大缩小
        GOLD_ATTRACE, //金币吸附
        NITROGEN_ATTRACE, //氮气吸附
        MAGNET_ATTRACE, //磁铁吸附
        MISSILE, //导弹发射
        BREACH, //击碎
        PICK_WEAPONS, //拾取武器
        THROW_WEAPONS, //扔出武器
        DEATH, //无状态
    }
}
