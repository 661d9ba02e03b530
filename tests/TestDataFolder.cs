/*
 * The persistent data folder for a test run: one fresh temp folder, named to the engine through
 * FREEKICK_DATA before a test touches saved data. The variable is process-wide, so test classes
 * that touch saved data in this process join the "PersistentData" collection and run one at a
 * time.
 */
using System;
using System.IO;

public static class TestDataFolder
{
    private static readonly string _path = NewFolderPath();

    private static string NewFolderPath()
    {
        return Path.Combine(Path.GetTempPath(), "freekick-tests-" + Guid.NewGuid().ToString("N"));
    }

    /// <summary>
    /// Points the engine at this run's folder; called by each test class before it starts.
    /// </summary>
    public static void Use()
    {
        Directory.CreateDirectory(_path);
        Environment.SetEnvironmentVariable("FREEKICK_DATA", _path);
    }
}
