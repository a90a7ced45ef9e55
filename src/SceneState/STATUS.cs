namespace SceneState {
    /// <summary>
    /// END is 5 and the last member. A phase added before it renumbers it.
    /// </summary>
    public enum STATUS {
        NONE,
        CREATE,  //创建
        RACE,  //开始比赛 （开始广告切换）
        SLOW,  //前方事故（变慢）
        STOP,  //前方事故（停止）
        END  //死亡（恢复正常，但不能切换到其他任何状态）
    }
}
