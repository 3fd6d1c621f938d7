/*
 * Numbered item category tags: a top-level kind list, subtype lists for each kind, and
 * per-category item lists. Every enum starts at 1, so the default value 0 matches no member.
 */
using UnityEngine;

public enum GItemIdTag_1
{
    Weapon=1,//BuyOnStore,limited time
    Armor=2,//BuyOnStore,limited time
    tGunParts=3,//OneTime,BuyOnStore,collect for mixture or craft
    tGameAid=4,//InGame,limited time
    tInGameItem=5, 
    tGameModeUnlock=6,//InGame,limited time,zombieMode,stronghold
    Decoration=7//Permanent
}

public enum GItemIdTag_2_1
{
    Knife=1,
    Pistol=2,
    Rifle=3,
    ShotGun=4,
    SubmachineGun=5,
    SniperRifle=6,
    MachineGun=7,
    Bazooka=8,
    Thrown=9
}

public enum GItemIdTag_2_2
{
    tBodyArmor=1,
    tHeadArmor=2,
    tHeadNBodyArmor=3
}

public enum GItemIdTag_2_3
{
    tGunPartMaterial=1,
    tGunPartTips=2,
    tGunPartSight=3,
    tGunPartWrench=4,
    tGunPartClip=5,
}

/// <summary>
/// GItemIdTag_2_4, _2_5 and _2_6 declare the same seven members with the same values, 1 to 7, so a
/// given number names the same mode in each.
/// </summary>
public enum GItemIdTag_2_4
{
    tBase=1,
    tInBattleMode=2,
    tInDefendMode=3,
    tInDeathMatchMode=4,
    tInGunCraftMode=5,
    tInShootTrainingMode=6,
    tInCasinoMode=7,
}

public enum GItemIdTag_2_5
{
    tBase=1,
    tInBattleMode=2,
    tInDefendMode=3,
    tInDeathMatchMode=4,
    tInGunCraftMode=5,
    tInShootTrainingMode=6,
    tInCasinoMode=7,
}

public enum GItemIdTag_2_6
{
    tBase=1,
    tInBattleMode=2,
    tInDefendMode=3,
    tInDeathMatchMode=4,
    tInGunCraftMode=5,
    tInShootTrainingMode=6,
    tInCasinoMode=7,
}

public enum GItemIdTag_2_7
{
    Skin=1,
    Cape=2,
    Glass=3
}

/// <summary>
/// Each of these lists numbers the items of one category from 1. The generic tPistol_n, tRifle_n
/// and tShotGun_n names keep n equal to their value.
/// </summary>
public enum GItemIdTag_3_1_1
{
    BallisticKnife=1,
    GingerbreadKnife=2,
}

public enum GItemIdTag_3_1_2
{
    DesertEagle=1,
    GLOCK21=2,
    tPistol_3=3,
    tPistol_4=4,
    tPistol_5=5,
    tPistol_6=6
}

public enum GItemIdTag_3_1_3
{
    AK47=1,
    M4=2,
    G36K=3,
    CandyRifle=4,
    AUG=5,
    tRifle_6=6,
    tRifle_7=7
}

public enum GItemIdTag_3_1_4
{
    M87T=1,
    M3=2,
    tShotGun_3=3
}
