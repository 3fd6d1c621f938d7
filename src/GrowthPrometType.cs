/*
 * The kind of prompt GrowthManger.RaiseGrowthPrompt passes on, along with its number and
 * description.
 */
using UnityEngine;

public enum GrowthPrometType
{
    CoinsAdd = 0,
    ExpAdd,
    Killing,
    ArmorHead,
    ArmorBody
}
