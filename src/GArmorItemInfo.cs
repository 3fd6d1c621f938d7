using UnityEngine;

/// <summary>
/// One armor and its auto-supply time. While the time lasts (mIsInAutoSupplyStatus) the armor
/// does not wear in a match, and the time counts down with the match. The time is kept in
/// PlayerPrefs under "&lt;mName&gt;AutoSupplyTime" (seconds), so every new info of the same armor
/// reads it back. Buying time: mAutoSupplyTimeFillLevel lists the hours on sale, and the longer
/// fills are cheaper per hour.
/// </summary>
public class GArmorItemInfo
{
    // Percent off the hourly price for each entry of mAutoSupplyTimeFillLevel.
    private static readonly int[] FillOffRate = new int[] { 0, 10, 20, 30 };

    public string mName;
    // Coins for one refill of the durability in a match.
    public int mSinglePrice;
    public string mInGameLogoSpriteNameBg;
    public string mInGameLogoSpriteNameFg;
    // 0-100; the armor protects only while above 0.
    public int mDurabilityInGame = 100;
    // [0] at durability 0, [1] at full durability.
    public float[] mHeadshotIgnoreRate;
    public float[] mBodyDamageDefendRate;
    public double mAutoSupplyTimeRest;
    public int[] mAutoSupplyTimeFillLevel = new int[] { 1, 3, 12, 24 };
    // Coins for one hour of auto-supply time at full price.
    public int mTimeFillPricePerHour;

    private bool autoSupplyStatus;
    private int savedWholeSeconds;

    public GArmorItemInfo(string name, int singlePrice, float[] headshotIgnoreRate, float[] bodyDamageDefendRate, int timeFillPricePerHour)
    {
        mName = name;
        mSinglePrice = singlePrice;
        mInGameLogoSpriteNameBg = name + "Bg";
        mInGameLogoSpriteNameFg = name + "Fg";
        mHeadshotIgnoreRate = headshotIgnoreRate;
        mBodyDamageDefendRate = bodyDamageDefendRate;
        mTimeFillPricePerHour = timeFillPricePerHour;
        mAutoSupplyTimeRest = PlayerPrefs.GetFloat(TimeKey(), 0f);
        savedWholeSeconds = (int)mAutoSupplyTimeRest;
    }

    // True only while some time is left.
    public bool mIsInAutoSupplyStatus
    {
        get { return autoSupplyStatus && mAutoSupplyTimeRest > 0; }
        set { autoSupplyStatus = value; }
    }

    public double GetAutoSupplyTimeRest()
    {
        return mAutoSupplyTimeRest;
    }

    // Called every match frame: the time runs down while in auto-supply status and is saved at
    // each whole second.
    public void AutoSupplyTimeDecreaseUpdate(float deltaTime)
    {
        if (!mIsInAutoSupplyStatus)
            return;
        mAutoSupplyTimeRest = System.Math.Max(0, mAutoSupplyTimeRest - deltaTime);
        if ((int)mAutoSupplyTimeRest != savedWholeSeconds || mAutoSupplyTimeRest == 0)
            Save();
    }

    public void AddAutoSupplyTime(int seconds)
    {
        mAutoSupplyTimeRest += seconds;
        Save();
    }

    public int GetTimeFillPrice(int hours)
    {
        return mTimeFillPricePerHour * hours * (100 - OffRate(hours)) / 100;
    }

    public string GetTimeFillOffSaleRateStr(int hours)
    {
        int off = OffRate(hours);
        return off > 0 ? off + "% OFF" : "Full Price";
    }

    private int OffRate(int hours)
    {
        int i = System.Array.IndexOf(mAutoSupplyTimeFillLevel, hours);
        return i >= 0 && i < FillOffRate.Length ? FillOffRate[i] : 0;
    }

    private string TimeKey()
    {
        return mName + "AutoSupplyTime";
    }

    private void Save()
    {
        savedWholeSeconds = (int)mAutoSupplyTimeRest;
        PlayerPrefs.SetFloat(TimeKey(), (float)mAutoSupplyTimeRest);
    }
}
