/*
 * Enemy weapon types and enemy ranks, each numbered from zero.
 */
using UnityEngine;



public enum EnemyType
{
    knifeEnemy=0,
    gunEnemy,
    sniperEnemy,
    granadeEnemy,
}


public enum EnemyLv
{
    custom=0,
    elite,
    boss
}
