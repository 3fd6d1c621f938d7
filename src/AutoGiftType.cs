/*
 * Two reward kinds, coins and gift boxes, numbered from 1.
 */
using UnityEngine;

public enum AutoGiftType
{
    Coins = 1,
    GiftBox = 2
}
