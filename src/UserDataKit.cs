using UnityEngine;

/// <summary>
/// The old menu's view of the user's data: the shared coin balance and the levels (1-3) of its
/// four guns. Each level is kept under the name of its Weapon_Type ("Deagle", "M4", "AK", "Rifle",
/// default 1), the keys CNRMultiplayerManager reads as gun levels.
/// </summary>
public static class UserDataKit
{
    public enum Weapon_Type
    {
        Deagle,
        M4,
        AK,
        Rifle
    }

    public static int GetCoins()
    {
        return UserDataController.GetCoins();
    }

    public static void AddCoins(int coins)
    {
        GrowthManagerKit.AddCoins(coins);
    }

    public static int GetWeaponLevel(Weapon_Type type)
    {
        return PlayerPrefs.GetInt(type.ToString(), 1);
    }

    public static void SetWeaponLevel(Weapon_Type type, int level)
    {
        PlayerPrefs.SetInt(type.ToString(), level);
    }
}
