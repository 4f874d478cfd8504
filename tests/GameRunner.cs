using System;
using System.Diagnostics;
using System.IO;

namespace FenviTor.ArmedFlyingRobotFrog.Tests
{
    /// <summary>Starts the game as a player does (the example's program) and feeds it commands.</summary>
    internal static class GameRunner
    {
        internal static string NewDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "frog-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        internal static string Play(string commands, string data = null, string culture = "en")
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
            start.ArgumentList.Add("--data");
            start.ArgumentList.Add(data ?? NewDataFolder());
            start.ArgumentList.Add("--culture");
            start.ArgumentList.Add(culture);
            using (Process process = Process.Start(start))
            {
                process.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
                process.StandardInput.Close();
                process.ErrorDataReceived += (s, e) => { };
                process.BeginErrorReadLine();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
