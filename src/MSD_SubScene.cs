/*
 * Four sub-scenes, where Choice is 0, so an unset field holds Choice.
 */
using UnityEngine;

public enum MSD_SubScene
{
    Choice = 0,
    Local,
    WorldWide,
    Loading
}
