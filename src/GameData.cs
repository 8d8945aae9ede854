using UnityEngine;

/// <summary>
/// The player's saves, all kept in PlayerPrefs: coins, the current level, level and vehicle
/// locks, the chosen vehicle and where the menu is entered from ("Menu" or "Com").
/// </summary>
public static class GameData
{
	public static int GetCoins()
	{
		return PlayerPrefs.GetInt("Coins");
	}
	
	public static void SetCoins(int coins)
	{
		PlayerPrefs.SetInt("Coins", coins);
	}
	
	/// <summary>
	/// Kept under "Level", which JAdController.AddPushWoosh reads directly; 1 before any is set.
	/// </summary>
	public static int GetLevel()
	{
		return System.Math.Max(1, PlayerPrefs.GetInt("Level"));
	}
	
	public static void SetLevel(int level)
	{
		PlayerPrefs.SetInt("Level", level);
	}
	
	public static bool IsLevelUnlock(int level)
	{
		return level == 1 || PlayerPrefs.GetInt("LevelUnlock" + level) == 1;
	}
	
	public static void UnlockLevel(int level)
	{
		PlayerPrefs.SetInt("LevelUnlock" + level, 1);
	}
	
	/// <summary>
	/// Vehicle 1 costs nothing and is always open.
	/// </summary>
	public static bool IsVehicleUnlock(int vehicle)
	{
		return vehicle == 1 || PlayerPrefs.GetInt("VehicleUnlock" + vehicle) == 1;
	}
	
	public static void UnLockVehicle(int vehicle)
	{
		PlayerPrefs.SetInt("VehicleUnlock" + vehicle, 1);
	}
	
	public static int GetVehicleNo()
	{
		return System.Math.Max(1, PlayerPrefs.GetInt("VehicleNo"));
	}
	
	public static void SetVehicleNo(int vehicle)
	{
		PlayerPrefs.SetInt("VehicleNo", vehicle);
	}
	
	public static string GetComeFrom()
	{
		return PlayerPrefs.GetString("ComeFrom");
	}
	
	public static void SetComeFrom(string from)
	{
		PlayerPrefs.SetString("ComeFrom", from);
	}
}
