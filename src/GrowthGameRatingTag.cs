using UnityEngine;

/// <summary>
/// Best first. The text after the '_' is shown, and the int is sent in '@' messages.
/// </summary>
public enum GrowthGameRatingTag
{
    RatingTag_S = 0,
    RatingTag_A,
    RatingTag_B,
    RatingTag_C,
    RatingTag_D,
    RatingTag_E,
    RatingTag_F
}
