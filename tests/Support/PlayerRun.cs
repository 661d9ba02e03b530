/*
 * Runs the start program in its own process, as a person would: with a save folder, pointed at a
 * server, fed typed commands; returns what it printed.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Tests.Support
{
    public static class PlayerRun
    {
        public static string NewDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "freekick-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Run(string dataFolder, string serverUrl, params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\"");
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.UseShellExecute = false;
            start.Environment["FREEKICK_DATA"] = dataFolder;
            start.Environment["FREEKICK_API_URL"] = serverUrl ?? "http://127.0.0.1:9/";
            using (Process process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEndAsync();
                foreach (string command in commands)
                {
                    process.StandardInput.WriteLine(command);
                }
                process.StandardInput.WriteLine("quit");
                if (!process.WaitForExit(180000))
                {
                    process.Kill();
                }
                return output.Result;
            }
        }
    }
}
