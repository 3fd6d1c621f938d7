using UnityEngine;

/// <summary>
/// A room carries its mode as this int in string form in the "mode" property, so the default
/// tKillingCompetition room says "2".
/// </summary>
public enum GrowthGameModeTag
{
    tTeamDeathMatch = 0,
    tStronghold = 1,
    tKillingCompetition = 2
}
