/*
 * Shared game state kept in static fields, which the game's scripts read and write across scenes.
 */
using UnityEngine;

public static class GameConstants
{
    public static int levelNo = 1;
    public static string SelectedWeaponName = "M16";
    public static string currentObjectiveText = "";
    public static int currentObjectivePrice;
    public static int totalCash;
    public static int totalKills;
    public static int totalHeadshots;
    public static int Action;
    public static bool isGameStarted, isGamePaused, isGameOver, isFireEnabled, isShowingObjective;
    public static bool isMissionCompleted, isWrongKilled, isTimeUp, isSlowMotionBullet, wasHeadShot, islastBUllet;

    // Clears the mission's flags; the cash is read back from what was saved.
    public static void Reset()
    {
        isGameStarted = isGamePaused = isGameOver = isFireEnabled = isShowingObjective = false;
        isMissionCompleted = isWrongKilled = isTimeUp = isSlowMotionBullet = wasHeadShot = islastBUllet = false;
        totalHeadshots = 0;
        // Only the flags, the headshots and the cash are reset; levelNo, totalKills, the weapon,
        // the objective text and price, and Action carry over.
        totalCash = PlayerPrefs.GetInt("totalcash", 0);
    }
}
