using UnityEngine;

/// <summary>
/// Carries growth prompts (coins and exp gained, kill streaks) to whoever shows them, such as
/// UIPopMessageDirector. GrowthManagerKit raises them.
/// </summary>
public static class GrowthManger
{
    public delegate void GrowthPromptEventHandler(GrowthPrometType type, int num, string description);
    public static event GrowthPromptEventHandler OnGrowthPrompt;

    internal static void RaiseGrowthPrompt(GrowthPrometType type, int num, string description)
    {
        if (OnGrowthPrompt != null)
        {
            OnGrowthPrompt(type, num, description);
        }
    }
}
