/*
 * Statistic tags numbered 1 to 12 in declaration order, covering kills, multi-kill counts, deaths,
 * level-ups and mode victories.
 */
using UnityEngine;

public enum FightingStatisticsTag
{
    tTotalKillInWorldwideMultiplayer=1,
    tTotalKillInLocalWifiMultiplayer=2,
    tTotalHeadshotKill=3,
    tTotalTwoKill=4,
    tTotalFourKill=5,
    tTotalSixKill=6,
    tTotalEightKill=7,
    tTotalGoldLikeKill=8,
    tMaxDeadOneRound=9,
    tTotalStrongholdModeVictory=10,
    tLevelUp=11,
    tTotalKillingCompetitionModeVictory=12,

};
