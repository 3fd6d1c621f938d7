/*
 * Seven fight-logic states numbered 0 to 6, beginning with idle.
 */
using UnityEngine;

public enum EnemyFightLogicType
{
    idleLogic=0,
    patrolLogic,
    attackLogic,
    rushLogic,
    escapeLogic,
    callLogic,
    beattackLogic
   
}
