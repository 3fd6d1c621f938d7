/*
 * Shared enums and one struct for teams, roles, network connection status, player actions, props,
 * valves, ladders, doors and game state. Several enums come in parallel pairs that line up by
 * position but not always by number. The valve and door ID enums reserve 255 as a marker that lies
 * outside every real ID range.
 */
using UnityEngine;
using System;

#region CRTeamType, CRPlayerType, CRServerOrClient
public enum CRServerOrClient
{
    Server = 0,
    Client = 1
}

/// <summary>
/// Nil is 0, so an unset CRTeamType field reads as Nil. Cop is 1 and Robber is 2, one above the
/// matching CRPlayerType values.
/// </summary>
public enum CRTeamType
{
    Nil = 0,
    Cop,
    Robber
}

public enum CRPlayerType
{
    PlayerCop = 0,
    PlayerRobber
}
#endregion


#region CRMultiMode
public enum CRMultiMode
{
    LocalWiFi = 0,
    PhotonCloudOnline,
}
#endregion



#region ConnectStatus, CRConnectStatus, ConnectionType, ConnectionState, DisconnectCause

/// <summary>
/// ConnectStatus and CRConnectStatus declare the same seven members with the same values, starting
/// at Nil = 1, so 0 names neither.
/// </summary>
public enum ConnectStatus
{
    Nil = 1,
    ConnectedToServer, 
    Ready, 
    WaitForOtherPlayers, 
    InGame, 
    EndGame, 
    DisconnectedToServer, 
}

public enum CRConnectStatus
{
    Nil = 1,
    ConnectedToServer, 
    Ready, 
    WaitForOtherPlayers, 
    InGame, 
    EndGame, 
    DisconnectedToServer, 
}

public enum ConnectionType
{
    Connection,                 
    ModifyNode                 
}

public enum ConnectionState
{
    Disconnected,
    Connecting, 
    Connected,  
    Disconnecting,                  
    InitializingApplication
}

/// <summary>
/// Each cause carries an explicit code, and the codes are neither contiguous nor in declaration
/// order, so compare by member rather than by position.
/// </summary>
public enum DisconnectCause
{
    ExceptionOnConnect = 1023, 
    TimeoutDisconnect = 1040, 
    InternalReceiveException = 1039, 
    DisconnectByServer = 1041, 
    DisconnectByServerLogic = 1043, 
    DisconnectByServerUserLimit = 1042, 
    Exception = 1026, 
}

#endregion




#region CRActionStatus, CRLifeState, CRSurvivalStatus, CRHandheldStatus
public enum CRActionStatus
{
    Idle = 0,
    Walk,
    IdleAttack,
    WalkAttack,
    Jump,
    Onladder
}

public enum CRLifeState
{
    Live = 0,
    Died,
    Null
}

/// <summary>
/// CRLifeState starts at Live = 0 but this starts at Alive = 1, so a raw number cannot be cast from
/// one to the other.
/// </summary>
public enum CRSurvivalStatus
{
    Alive = 1,
    Dead
}

public enum CRHandheldStatus
{
    Hand = 0,
    Club,
    Sword,
    Bow,
    Ladder,
    Valve
}
#endregion



#region CRPropType, CRPropState, CRPropBoxID, CRValveID, CRLadderID, CRRobberType, CRSTProp
/// <summary>
/// Lines up by value with CRHandheldStatus: both run 0 to 5 through hand, club, sword, bow, ladder
/// and valve.
/// </summary>
public enum CRPropType
{
    PropHand = 0,
    PropClub,
    PropSword,
    PropBow,
    PropLadder,
    PropValve
}

public enum CRPropState
{
    PropInGround = 0,
    PropInPlayer,
    PropInWall,
    /// <summary>
    /// 255 sits well outside the 0 to 2 range of the placement states.
    /// </summary>
    PropNotInUse = 255
}

public enum CRPropBoxID
{
    PropBoxID1 = 0,
    PropBoxID2,
    PropBoxID3,
    PropBoxID4,
    PropBoxID5,
    PropBoxID6,
    PropBoxID7,
    PropBoxID8,
    PropBoxID9,
    PropBoxID10,
    PropBoxID11,
    PropBoxID12,
    PropBoxID13,
    PropBoxID14,
    PropBoxID15,
    PropBoxID16
}

public enum CRValveID
{
    ValveID1 = 0,
    ValveID2,
    ValveID3,
    ValveID4,
    ValveID5,
    ValveID6,
    ValveID7,
    ValveID8,
    ValveID9,
    ValveID10,
    ValveID11,
    ValveID12,
    ValveID13,
    ValveID14,
    ValveID15,
    ValveID16,
    ValveID17,
    ValveID18,
    ValveID19,
    ValveID20,
    ValveID21,
    ValveID22,
    ValveID23,
    ValveID24,
    ValveID25,
    /// <summary>
    /// Follows ValveID25 = 24, so ValveID2_3 is 25.
    /// </summary>
    ValveID2_3,
    /// <summary>
    /// Prop valves restart at 50, so each ValvePropIDn equals ValveIDn plus 50. ValvePropID25 is 74
    /// and ValvePropID2_3 is 75.
    /// </summary>
    ValvePropID1 = 50,
    ValvePropID2,
    ValvePropID3,
    ValvePropID4,
    ValvePropID5,
    ValvePropID6,
    ValvePropID7,
    ValvePropID8,
    ValvePropID9,
    ValvePropID10,
    ValvePropID11,
    ValvePropID12,
    ValvePropID13,
    ValvePropID14,
    ValvePropID15,
    ValvePropID16,
    ValvePropID17,
    ValvePropID18,
    ValvePropID19,
    ValvePropID20,
    ValvePropID21,
    ValvePropID22,
    ValvePropID23,
    ValvePropID24,
    ValvePropID25,
    ValvePropID2_3,        

    /// <summary>
    /// 255 lies outside both the 0 to 25 and the 50 to 75 ranges.
    /// </summary>
    ValveIDNULL = 255
}

public enum CRLadderID
{
    LadderID1 = 0,
    LadderID2,
    LadderID3,
    LadderID4,
    LadderID5,
    LadderID6,
    LadderID7,
    LadderID8,
    LadderID9,
    LadderID10
}

public enum CRRobberType
{
    RobberType1 = 0,
    RobberType2,
    RobberType3,
    RobberType4
}

/// <summary>
/// As a struct it is copied whole on assignment, so setting PropSelected on a copy leaves the
/// original unchanged.
/// </summary>
public struct CRSTProp
{
    public CRPropType proptype;            //枪械种类
    public int PropNum;                  //枪械编号
    public string PropIconName;               //枪械图标名字
    public bool PropSelected;             //该枪械是否被选中?
}


#endregion

#region CRDoorID, CRDoorState, CRDoorValveState
public enum CRDoorID
{
    DoorID1 = 0,
    DoorID2,
    DoorID3,
    DoorID4,
    DoorID5,
    DoorID6,
    DoorID7,
    DoorID8,
    DoorID9,
    DoorID10,
    DoorID11,
    DoorID12,
    DoorID13,
    DoorID14,
    DoorID15,
    DoorID16,
    DoorID17,
    DoorID18,
    DoorID19,
    DoorID20,
    DoorID21,
    DoorID22,
    DoorID23,
    DoorID24,
    DoorID25,
    /// <summary>
    /// Follows DoorID25 = 24, so DoorID2_3 is 25. DoorIDNULL, at 255, lies outside 0 to 25.
    /// </summary>
    DoorID2_3,
    DoorIDNULL = 255
}

public enum CRDoorState 
{
    DoorOpen = 0,
    DoorClose
}

public enum CRDoorValveState
{
    DoorValveDown = 0,
    DoorValveUp
}
#endregion

#region CRGameState
public enum CRGameState
{
    InGame = 0,
    GamePause,
    GameOver,
}
#endregion
