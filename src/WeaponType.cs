using UnityEngine;

/// <summary>
/// In the order of the weapon manager slots that NetPlayerController.switchWeapon maps them to, so
/// each value is its slot (STW_25 is 2, M87T is 3). Sent as its int in PlayerInfo.
/// </summary>
public enum WeaponType
{
    Deagle = 0,
    M67,
    STW_25,
    M87T,
    MP5KA4,
    RPG,
    BallisticKnife,
    AWP,
    G36K,
    GLOCK21,
    MP5KA5,
    UZI,
    M249,
    MilkBomb,
    CandyRifle,
    ChristmasSniper,
    GingerbreadBomb,
    GingerbreadKnife,
    SantaGun,
    AUG,
    M3
}
