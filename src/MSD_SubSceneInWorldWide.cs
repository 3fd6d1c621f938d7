/*
 * Two sub-scenes, where RoomChoice is 0, so an unset field holds RoomChoice.
 */
using UnityEngine;

public enum MSD_SubSceneInWorldWide
{
    RoomChoice = 0,
    RoomCreate
}
