using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using FenviTor.ArmedFlyingRobotFrog.Example;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene per process: the tests that start the game take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenviTor.ArmedFlyingRobotFrog.Tests
{
    /// <summary>Starts the game as the example's program does and drives it.</summary>
    internal static class GameRunner
    {
        internal static string NewDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "frog-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>A data folder whose saved game stands at the given level (with the areas, bosses, bonuses and ammunition given as SavedGameManager writes them).</summary>
        internal static string SavedAt(int level, int stars = 0, string unlockedLevels = "10000000", string beatenBosses = "00000000", string bonuses = "", string munitions = "")
        {
            string data = NewDataFolder();
            string json = "{\"isVibrationAllowed\":true,\"isMute\":false,\"currentLevel\":" + level + ",\"bonuses\":\"" + bonuses + "\",\"munitions\":\"" + munitions + "\",\"nbStars\":" + stars
                + ",\"unlockedLevels\":\"" + unlockedLevels + "\",\"beatenBosses\":\"" + beatenBosses + "\",\"equipment\":\"\",\"equipmentColors\":\"\",\"unlockedPiecesOfStuff\":\"\"}";
            File.WriteAllText(Path.Combine(data, "SavedGame.dat"), Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(json)));
            return data;
        }

        /// <summary>A new start of the game in this process, waited until the main menu shows.</summary>
        internal static Game Start(string data = null, string culture = "en")
        {
            System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo(culture);
            var game = new Game(data ?? NewDataFolder(), TextWriter.Null);
            game.Wait(3f);
            return game;
        }

        /// <summary>A new start, then the first area's first level from the world tour.</summary>
        internal static Game StartLevelOne(string data = null)
        {
            var game = Start(data);
            game.Play("click uiBtnCurrentWorldTour; click uiBtnSelectLevel01");
            return game;
        }

        /// <summary>The name of the object the EventSystem has selected.</summary>
        internal static string Selected()
        {
            GameObject selected = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            return selected == null ? null : selected.name;
        }

        /// <summary>The saved game's JSON, decoded from the file's Base64.</summary>
        internal static string SavedJson(string data)
        {
            return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(Path.Combine(data, "SavedGame.dat"))));
        }

        /// <summary>Runs commands, "; " between them, and gives what the last one printed.</summary>
        internal static string Play(this Game game, string commands)
        {
            var output = new StringWriter();
            game.Output = output;
            foreach (string command in commands.Split("; "))
            {
                game.Run(command);
            }
            game.Output = TextWriter.Null;
            return output.ToString();
        }

        /// <summary>The flies out, alive and flying on the screen (one let in at the top has not come down yet).</summary>
        internal static IEnumerable<Mouche> FliesOnScreen()
        {
            return Deroulement.Instance.Opponents.Where(m => m.gameObject.activeSelf && m.isActivated && !m.isEaten && !m.isLost && !m.isFalling && m.ResistanceActuelle > 0 && m.transform.position.y < 4f);
        }

        /// <summary>Runs frames until a fly is out and flying, and gives it.</summary>
        internal static Mouche FlyingFly(this Game game)
        {
            for (int frame = 0; frame < 60 * 20; frame++)
            {
                // The highest fly on the screen: the one furthest from leaving it.
                Mouche fly = FliesOnScreen().OrderByDescending(m => m.transform.position.y).FirstOrDefault();
                if (fly != null)
                {
                    return fly;
                }
                game.Frame();
            }
            throw new InvalidOperationException("no fly came");
        }

        /// <summary>Runs frames with the fly held at a place: a fly in a line would go back to its path.</summary>
        internal static void HoldFly(this Game game, Mouche fly, Vector3 place, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                fly.transform.position = place;
                game.Frame();
            }
        }

        /// <summary>Plays the running level to its end: steers under the lowest fly, fires, and jumps over bombs when asked.</summary>
        internal static void PlayLevel(this Game game, bool aim = true, bool jump = true)
        {
            Rewired.ReInput.HostSetButton("Fire", aim);
            for (int frame = 0; !Deroulement.Instance.niveauTermine && frame < 60 * 120; frame++)
            {
                Vector3 frog = RobotFrog.Instance.transform.position;
                Mouche target = UnityEngine.Object.FindObjectsOfType<Mouche>()
                    .Where(m => !m.isEaten && !m.isLost && m.ResistanceActuelle > 0 && m.transform.position.y < 5f)
                    .OrderBy(m => m.transform.position.y).FirstOrDefault();
                float dx = target == null ? 0f : target.transform.position.x - frog.x;
                // Under the fly, but low enough to see the bombs coming.
                float dy = target == null ? 0f : Math.Min(target.transform.position.y - 2.5f, -1f) - frog.y;
                Rewired.ReInput.HostSetAxis("Move Horizontal", !aim || Math.Abs(dx) < 0.1f ? 0f : Math.Clamp(dx * 2f, -1f, 1f));
                Rewired.ReInput.HostSetAxis("Move Vertical", !aim || Math.Abs(dy) < 0.2f ? 0f : Math.Clamp(dy, -1f, 1f));
                // Jump when a bomb is close above, so that the jump covers its way past the frog.
                bool bomb = UnityEngine.Object.FindObjectsOfType<Bombe>().Any(b => b.transform.position.y > frog.y - 1.5f && b.transform.position.y < frog.y + 2f);
                Rewired.ReInput.HostSetButton("Jump", jump && bomb && frame % 2 == 0);
                game.Frame();
            }
            Rewired.ReInput.HostSetButton("Fire", false);
            Rewired.ReInput.HostSetButton("Jump", false);
            Rewired.ReInput.HostSetAxis("Move Horizontal", 0f);
            Rewired.ReInput.HostSetAxis("Move Vertical", 0f);
            game.Wait(8f);
        }

        /// <summary>Starts the game in its own process, as a player does, and feeds it commands.</summary>
        internal static string PlayInProcess(string commands, string data = null)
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
            using (Process process = Process.Start(start))
            {
                process.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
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
