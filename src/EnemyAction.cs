using UnityEngine;

/// <summary>
/// idle is 0, so an unset action reads as idle.
/// </summary>
public enum EnemyAction
{
    idle = 0, //站立不动
    patrol, //来回检查偵查
    attack, //戰鬥
    rush, //奔跑
    escape //逃跑
}
