using UnityEngine;


//状态模式的父类
public abstract class PlayerState
{
    ///<summary>
    ///指定当前状态下的角色
    ///</summary>
    protected PlayerControl currentplayer;

    ///<summary>
    ///进入状态后要处理的方法
    ///</summary>
    public abstract void OnEnter(PlayerControl player);
    ///<summary>
    ///状态中的逻辑更新
    ///</summary>
    public abstract void LogicUpdate();
    ///<summary>
    ///状态中的物理更新
    ///</summary>
    public abstract void PhysicsUpdate();
    ///<summary>
    ///退出状态时要处理的方法
    ///</summary>
    public abstract void OnExit();


}
