/*
 * Holds the running session in static fields, which outlive scene loads. FileSelect sets the slot
 * letter and star total, and SaveData pushes the chosen slot's data in and pulls it back out.
 * Stages and menus read and write the rest. Values stay until something overwrites them, so a
 * later slot starts from whatever the last one left in any field SaveData does not set.
 */
using UnityEngine;

/// <summary>
/// The running game's state, shared by every scene. The active save slot's coins and inventory are
/// pushed in and pulled out by SaveData.
/// </summary>
public static class GameData
{
    /// <summary>
    /// Holds the slot letter 'A' to 'D', and '\0' until a slot is chosen.
    /// </summary>
    public static char file;
    public static float coins;
    public static int stars;
    // A fresh slot holds a pistol, as SaveData's defaults do.
    public static Weapon[] inventory = { Weapon.PISTOL, Weapon.NONE, Weapon.NONE, Weapon.NONE, Weapon.NONE, Weapon.NONE, Weapon.NONE, Weapon.NONE, Weapon.NONE, Weapon.NONE };
    /// <summary>
    /// Runs parallel to inventory by index; the 1 belongs to the pistol in slot 0.
    /// </summary>
    public static int[] inventoryCount = { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
    /// <summary>
    /// Indexes both inventory arrays, which hold ten entries.
    /// </summary>
    public static int currentWeaponIndex;
    public static int currentStageID;
    public static int currentStar;
    public static int specialWarpID;
    public static int secrets;
    public static int redCoins;
    public static int accumulatedCoins;
    // The clockwork moves until TTCEntranceClockHand freezes it.
    public static bool ttcMoving = true;
    public static Vector3 playerPos;
    public static Vector3 redCoinStarMarker;
    public static Vector3 secretStarSpawn;
    public static string stageName;
    /// <summary>
    /// Stays null until a scene assigns one of the per-course arrays below.
    /// </summary>
    public static string[] missionNames;

    /// <summary>
    /// Each course has seven names, one per star index 0 to 6.
    /// </summary>
    public static string[] bobMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
    public static string[] wfMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
    public static string[] jrbMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
    public static string[] ccmMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
    public static string[] bbhMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
    public static string[] hmcMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
    public static string[] lllMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
    public static string[] sslMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
    public static string[] dddMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
    public static string[] wdwMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
    public static string[] thiMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
    public static string[] ttmMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
    public static string[] slMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
    public static string[] ttcMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
    public static string[] rrMissionNames = { "Star 1", "Star 2", "Star 3", "Star 4", "Star 5", "Star 6", "Star 7" };
}
