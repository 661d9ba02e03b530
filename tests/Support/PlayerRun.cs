/*
 * Runs the start program in its own process, as a person would: with a save folder, pointed at a
 * server (or in auto-work mode, without one), fed typed commands; returns what it printed. The
 * second Run lets the test act while the player keeps running: once the output shows a given
 * text, it runs the test's action and feeds the rest of the commands; one more Run does so in
 * several steps. Play starts the player as examples/play.sh does, with a server of its own on the
 * given players file, stopped when the player ends.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Tests.Support
{
    public static class PlayerRun
    {
        private const int TimeoutMilliseconds = 180000;

        public static string NewDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "freekick-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Run(string dataFolder, string serverUrl, params string[] commands)
        {
            return Run(Start(dataFolder, serverUrl), commands);
        }

        /// <summary>
        /// The auto-work start, without a server.
        /// </summary>
        public static string RunAutoWork(string dataFolder, params string[] commands)
        {
            return Run(Start(dataFolder, null, " --auto-work"), commands);
        }

        private static string Run(Process started, string[] commands)
        {
            using (Process process = started)
            {
                var output = process.StandardOutput.ReadToEndAsync();
                Feed(process, commands);
                Finish(process);
                return output.Result;
            }
        }

        public static string Play(string dataFolder, string playersFile, params string[] commands)
        {
            using (var server = TestServer.Start(settings => settings.PlayersFile = playersFile))
            {
                return Run(dataFolder, server.Url, commands);
            }
        }

        public static string Run(string dataFolder, string serverUrl, string[] before, string shown, Action between, params string[] after)
        {
            return Run(dataFolder, serverUrl, before, (shown, between, after));
        }

        /// <summary>
        /// As the Run above, in steps: each waits for its text to show after the text the step
        /// before waited for, runs its action and feeds its commands.
        /// </summary>
        public static string Run(string dataFolder, string serverUrl, string[] before, params (string Shown, Action Between, string[] After)[] steps)
        {
            using (Process process = Start(dataFolder, serverUrl))
            {
                var output = new StringBuilder();
                process.OutputDataReceived += (sender, line) =>
                {
                    lock (output)
                    {
                        output.AppendLine(line.Data);
                    }
                };
                process.BeginOutputReadLine();
                Feed(process, before);
                int from = 0;
                foreach (var step in steps)
                {
                    Stopwatch clock = Stopwatch.StartNew();
                    while (Text(output).IndexOf(step.Shown, from) < 0 && clock.ElapsedMilliseconds < TimeoutMilliseconds)
                    {
                        Thread.Sleep(20);
                    }
                    from = Text(output).IndexOf(step.Shown, from) + 1;
                    step.Between();
                    Feed(process, step.After);
                }
                Finish(process);
                return Text(output);
            }
        }

        private static Process Start(string dataFolder, string serverUrl, string options = "")
        {
            var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\"" + options);
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.UseShellExecute = false;
            start.Environment["FREEKICK_DATA"] = dataFolder;
            start.Environment["FREEKICK_API_URL"] = serverUrl ?? "http://127.0.0.1:9/";
            return Process.Start(start);
        }

        private static void Feed(Process process, string[] commands)
        {
            foreach (string command in commands)
            {
                process.StandardInput.WriteLine(command);
            }
            process.StandardInput.Flush();
        }

        private static void Finish(Process process)
        {
            process.StandardInput.WriteLine("quit");
            if (!process.WaitForExit(TimeoutMilliseconds))
            {
                process.Kill();
            }
            process.WaitForExit();
        }

        private static string Text(StringBuilder output)
        {
            lock (output)
            {
                return output.ToString();
            }
        }
    }
}
