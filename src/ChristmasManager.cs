/*
 * Plain data holders with public fields and defaults and no behaviour: reward unit state with its
 * progress counters, an automatic gift entry, and slot items grouped into a table that also stores
 * a result index.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardUnitInfo
{
	/// <summary>
	/// Defaults to false until code elsewhere sets it.
	/// </summary>
	public bool canGotReward = false;
	public string rewardHonorName = string.Empty;
	public string rewardDescription = string.Empty;
	public int rewardCoins;
	public int rewardLv = 1;
	public string rewardLvStr = "1";
	
	public int progressTargetValue = 0;
	public int progressCurValue = 0;
	public int progressRate = 0;
}

public class AutoGiftInfo
{
	public AutoGiftType gType = AutoGiftType.Coins;
	public int num = 1;
	public string spriteName = "GiftCoinBig";
}

public class ChristmasSlotsItemInfo
{
	public int Num;
	public int index;
	public string spriteName = string.Empty;
	public string shareName = string.Empty;
}

public class ChristmasSlotsTableInfo
{
	public List<ChristmasSlotsItemInfo> itemList = new List<ChristmasSlotsItemInfo>();
	/// <summary>
	/// Defaults to 0, the first entry of itemList.
	/// </summary>
	public int resultIndex = 0;
}
