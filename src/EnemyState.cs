using UnityEngine;


//敌人状态模式的父类
public abstract class EnemyState
{
    ///<summary>
    ///指定当前状态下的敌人
    ///</summary>
    protected Enemy currentEnemy;

    ///<summary>
    ///进入状态后要处理的方法
    ///</summary>
    public abstract void OnEnter(Enemy enemy);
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
