/// <summary>
/// Per-level tables for fifteen levels, indexed from 0: kill targets, objective texts that state
/// the same counts, prices rising by 500, and time limits of some minutes plus 30 seconds. The
/// headshot, row-headshot, jump and time-to-kill arrays are all zeros. Index 0 reads as 5 kills,
/// 500, and 2 minutes 30 seconds.
/// </summary>
public static class LevelSelection
{
    public static int[] normalKill = new int[] { 5, 8, 10, 12, 10, 12, 14, 15, 15, 15, 16, 18, 20, 25, 25 };
    public static int[] headshotKill = new int[15];
    public static int[] headshotRowKill = new int[15];
    public static int[] jumpKill = new int[15];
    public static int[] minutesToKill = new int[15];
    public static int[] secondsToKill = new int[15];
    public static string[] missionObjectives = new string[] {
        "Kill 5 Terrorists", "Kill 8 Terrorists", "Kill 10 Terrorists", "Kill 12 Terrorists", "Kill 10 Terrorists",
        "Kill 12 Terrorists", "Kill 14 Terrorists", "Kill 15 Gangsters", "Kill 15 Gangsters", "Kill 15 Gangsters",
        "Kill 16 Terrorists", "Kill 18 Terrorists", "Kill 20 Terrorists", "Kill 25 Gangsters", "Kill 25 Terrorists" };
    public static int[] missionPrice = new int[] { 500, 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000, 5500, 6000, 6500, 7000, 7500 };
    public static int[] timeMinutes = new int[] { 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 5, 5, 6, 6 };
    public static int[] timeSeconds = new int[] { 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 };
}
