/*
 * Drives the game headlessly from a text script. Main reads the data folder and UI culture from
 * the arguments, builds a Game, and feeds it standard input line by line until the input ends or
 * the game quits. Game's constructor fixes a 1920×1080 screen, sets the persistent and streaming
 * paths, routes URL opening and quitting to its own output, resets the engine and input hosts, and
 * builds the scene. Each command sets simulated input and advances frames through Frame, which
 * releases expired held inputs before stepping input and engine. Show renders the UI tree, the
 * selected object and a tally of world objects as text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FenviTor.ArmedFlyingRobotFrog.Example
{
    /// <summary>
    /// The start: plays Unity's part. It sets the screen and the data folder, builds the scene,
    /// runs the frames and reads commands from standard input, one a line.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = "save";
            // Flags come in pairs, and ++i skips the value just read. The bound stops one short of
            // the end, so a trailing flag with no value is ignored.
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data")
                {
                    data = args[++i];
                }
                else if (args[i] == "--culture")
                {
                    CultureInfo.CurrentUICulture = new CultureInfo(args[++i]);
                }
            }
            var game = new Game(data, Console.Out);
            string line;
            // HasQuit is checked first, so reading stops right after a quit command or a quit
            // raised by the game.
            while (!game.HasQuit && (line = Console.ReadLine()) != null)
            {
                game.Run(line);
            }
            return 0;
        }
    }

    /// <summary>The running game and the commands that drive it.</summary>
    public sealed class Game
    {
        private TextWriter output;

        // Held buttons and axes, with the real time at which each is let go.
        private readonly System.Collections.Generic.List<Tuple<string, float, float>> heldInputs = new System.Collections.Generic.List<Tuple<string, float, float>>();

        public bool HasQuit { get; private set; }

        /// <summary>Where the commands print.</summary>
        public TextWriter Output
        {
            get { return output; }
            set { output = value; }
        }

        public Game(string dataFolder, TextWriter output)
        {
            this.output = output;
            // Screen, paths and handlers are set before the resets and SceneBuilder.Build, so code
            // run while building the scene reads these values.
            Screen.width = 1920;
            Screen.height = 1080;
            Screen.safeArea = new Rect(0f, 0f, 1920f, 1080f);
            Directory.CreateDirectory(dataFolder);
            Application.persistentDataPath = Path.GetFullPath(dataFolder);
            Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            // The lambda reads Output only when a URL is opened, so replacing Output later
            // redirects these lines too.
            EngineHost.OpenURLHandler = url => Output.WriteLine("open url: " + url);
            EngineHost.QuitHandler = Quit;
            EngineHost.Reset();
            UnityEngine.Input.HostReset();
            Rewired.ReInput.HostReset();
            SceneBuilder.Build();
        }

        public void Frame()
        {
            if (HasQuit)
            {
                return;
            }
            // ToList snapshots the expired entries so the list can change inside the loop. A name
            // is released only when no entry of that name remains: after "hold X 1" and "hold X
            // 3", X stays down until the later deadline passes.
            foreach (var held in heldInputs.Where(h => h.Item3 <= Time.realtimeSinceStartup).ToList())
            {
                heldInputs.Remove(held);
                if (!heldInputs.Any(h => h.Item1 == held.Item1))
                {
                    Rewired.ReInput.HostSetButton(held.Item1, false);
                    Rewired.ReInput.HostSetAxis(held.Item1, 0f);
                }
            }
            // Input hosts step before the engine frame, so values a command set are in place for
            // that frame.
            UnityEngine.Input.HostNextFrame();
            Rewired.ReInput.HostNextFrame();
            EngineHost.RunFrame();
        }

        public void Frames(int n)
        {
            // Stops early if the game quits partway through.
            for (int i = 0; i < n && !HasQuit; i++)
            {
                Frame();
            }
        }

        public void Wait(float seconds)
        {
            // Rounds to the nearest frame count. With a frame time of 0.02 s, "wait 0.5" runs 25
            // frames, and a wait of half a frame or less runs none.
            Frames((int)Math.Round(seconds / EngineHost.FrameTime));
        }

        private void Quit()
        {
            // Both the quit command and the host's QuitHandler land here, and the guard sends the
            // quit notice and the message only once.
            if (!HasQuit)
            {
                HasQuit = true;
                EngineHost.SendApplicationQuit();
                Output.WriteLine("quit");
            }
        }

        /// <summary>Runs one command line.</summary>
        public void Run(string line)
        {
            // An action's name has its spaces written as underscores: Move_Horizontal.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(w => w.Replace('_', ' ')).ToArray();
            // Blank lines and lines starting with # do nothing and run no frame.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return;
            }
            // Numbers parse with the invariant culture, so "0.5" reads the same whatever --culture
            // sets.
            CultureInfo inv = CultureInfo.InvariantCulture;
            switch (words[0])
            {
                case "wait":
                    Wait(float.Parse(words[1], inv));
                    break;
                case "frames":
                    Frames(int.Parse(words[1], inv));
                    break;
                // click and slide act directly on the component, then run one frame so its effects
                // are processed.
                case "click":
                    Click(words[1]);
                    Frame();
                    break;
                case "slide":
                    Slide(words[1], float.Parse(words[2], inv));
                    Frame();
                    break;
                // The button is down for exactly one frame and up in the next, so both the press
                // and the release are seen once.
                case "press":
                    Rewired.ReInput.HostSetButton(words[1], true);
                    Frame();
                    Rewired.ReInput.HostSetButton(words[1], false);
                    Frame();
                    break;
                case "hold":
                    // Held while the next commands run the frames.
                    Rewired.ReInput.HostSetButton(words[1], true);
                    // hold runs no frame itself. The following wait or frames commands advance
                    // time, and Frame releases the button once its real-time deadline is reached.
                    heldInputs.Add(Tuple.Create(words[1], 1f, Time.realtimeSinceStartup + float.Parse(words[2], inv)));
                    break;
                case "axis":
                    Rewired.ReInput.HostSetAxis(words[1], float.Parse(words[2], inv));
                    // The axis keeps the given value for the given seconds of real time, and Frame
                    // sets it back to 0 when that time runs out.
                    heldInputs.Add(Tuple.Create(words[1], float.Parse(words[2], inv), Time.realtimeSinceStartup + float.Parse(words[3], inv)));
                    break;
                case "key":
                    // Key names match KeyCode members ignoring case, so "escape" and "Escape" both
                    // work.
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                    UnityEngine.Input.HostSetKey(key, true);
                    Frame();
                    UnityEngine.Input.HostSetKey(key, false);
                    Frame();
                    break;
                case "tap":
                    // Presses and releases the mouse button at a screen point.
                    UnityEngine.Input.HostSetMousePosition(new Vector3(float.Parse(words[1], inv), float.Parse(words[2], inv), 0f));
                    UnityEngine.Input.HostSetMouseButton(0, true);
                    Frame();
                    UnityEngine.Input.HostSetMouseButton(0, false);
                    Frame();
                    break;
                case "mouse":
                    // Moves the pointer without pressing any button, then runs one frame.
                    UnityEngine.Input.HostSetMousePosition(new Vector3(float.Parse(words[1], inv), float.Parse(words[2], inv), 0f));
                    Frame();
                    break;
                case "suspend":
                    // The game goes to the background and comes back.
                    EngineHost.SendApplicationPause(true);
                    Frame();
                    EngineHost.SendApplicationPause(false);
                    Frame();
                    break;
                case "show":
                    output.Write(Show());
                    break;
                case "quit":
                    Quit();
                    break;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        private static GameObject FindActive(string name)
        {
            // When several objects share a name, the first active one in the host's enumeration
            // wins. Inactive objects are never found.
            return EngineHost.GameObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        private void Click(string name)
        {
            GameObject go = FindActive(name);
            Button button = go == null ? null : go.GetComponent<Button>();
            Toggle toggle = go == null ? null : go.GetComponent<Toggle>();
            // Button takes precedence over Toggle on the same object, and OnPointerClick receives
            // null event data. A missing, inactive or non-interactable target prints a message
            // instead.
            if (button != null && button.IsInteractable())
            {
                button.OnPointerClick(null);
            }
            else if (toggle != null && toggle.IsInteractable())
            {
                toggle.OnPointerClick(null);
            }
            else
            {
                output.WriteLine("cannot click " + name);
            }
        }

        private void Slide(string name, float value)
        {
            GameObject go = FindActive(name);
            Slider slider = go == null ? null : go.GetComponent<Slider>();
            if (slider == null)
            {
                output.WriteLine("no slider " + name);
                return;
            }
            // No interactable check is made. Unity's Slider clamps the value to its range, so 500
            // on a slider whose maximum is 369 becomes 369.
            slider.value = value;
        }

        #region Screen as text

        /// <summary>The screen as text: each active UI object, the selected one and the world's objects.</summary>
        public string Show()
        {
            var sb = new StringBuilder();
            // Game time is shown to two decimals and the time scale to at most two.
            sb.AppendFormat(CultureInfo.InvariantCulture, "--- frame {0}, time {1:0.00}s, time scale {2:0.##} ---\n", Time.frameCount, Time.time, Time.timeScale);
            // The Canvas is found whatever its active state, and only its children are listed,
            // each through ShowUi.
            GameObject canvas = EngineHost.GameObjects().FirstOrDefault(g => g.name == "Canvas");
            if (canvas != null)
            {
                foreach (Transform child in canvas.transform)
                {
                    ShowUi(child.gameObject, 0, sb);
                }
            }
            GameObject selected = EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject;
            sb.AppendLine("selected: " + (selected == null ? "none" : selected.name));
            // World objects are active non-UI objects with a SpriteRenderer or Collider2D. They
            // are grouped by WorldName and sorted ordinally, and a group of three shows as "Name
            // x3".
            var world = EngineHost.GameObjects()
                .Where(g => g.activeInHierarchy && !(g.transform is RectTransform) && (g.GetComponent<SpriteRenderer>() != null || g.GetComponent<Collider2D>() != null))
                .GroupBy(g => WorldName(g.name)).OrderBy(g => g.Key, StringComparer.Ordinal)
                .Select(g => g.Count() == 1 ? g.Key : g.Key + " x" + g.Count());
            sb.AppendLine("world: " + string.Join(", ", world));
            return sb.ToString();
        }

        private static string ColorHex(Color c)
        {
            // Each channel is clamped to 0..1, scaled to 0..255 and rounded: (1, 0.5, 0, 1) gives
            // 127.5, which rounds to 128, so the result is "FF8000FF".
            return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", (int)Math.Round(Mathf.Clamp01(c.r) * 255), (int)Math.Round(Mathf.Clamp01(c.g) * 255), (int)Math.Round(Mathf.Clamp01(c.b) * 255), (int)Math.Round(Mathf.Clamp01(c.a) * 255));
        }

        // Flies and pickups carry an index and a unique id in their names: "Mouche_001_018_<id>" counts as "Mouche_001".
        private static string WorldName(string name)
        {
            // The id is stripped first so the second pattern, anchored at the end, sees the
            // trailing number. Names matching neither pattern are returned unchanged.
            name = System.Text.RegularExpressions.Regex.Replace(name, "_[0-9a-f]{8}-[0-9a-f-]{27}$", string.Empty);
            return System.Text.RegularExpressions.Regex.Replace(name, "^((Mouche|Bonus|Arme)_[A-Za-z]*_?\\d{3})_\\d+$", "$1");
        }

        private static void ShowUi(GameObject go, int depth, StringBuilder sb)
        {
            // An inactive object hides its whole subtree, since its children are never visited.
            if (!go.activeInHierarchy)
            {
                return;
            }
            var parts = new StringBuilder();
            if (go.GetComponent<Button>() is Button button)
            {
                parts.Append(button.IsInteractable() ? " [button]" : " [button, off]");
            }
            if (go.GetComponent<Toggle>() is Toggle toggle)
            {
                parts.Append(toggle.isOn ? " [toggle on]" : " [toggle off]");
            }
            if (go.GetComponent<Slider>() is Slider slider)
            {
                parts.AppendFormat(CultureInfo.InvariantCulture, " [slider {0:0.##}/{1:0.##}]", slider.value, slider.maxValue);
            }
            if (go.GetComponent<Scrollbar>() is Scrollbar scrollbar)
            {
                parts.AppendFormat(CultureInfo.InvariantCulture, " [scrollbar {0:0.##}]", scrollbar.value);
            }
            if (go.GetComponent<Image>() is Image image)
            {
                // A fill is shown only for Filled images and a colour only when it differs from
                // white, so a plain image adds nothing beyond its sprite name.
                if (image.type == Image.Type.Filled)
                {
                    parts.AppendFormat(CultureInfo.InvariantCulture, " [fill {0:0.##}]", image.fillAmount);
                }
                if (image.sprite != null && image.sprite.name.Length > 0)
                {
                    parts.Append(" [image " + image.sprite.name + "]");
                }
                if (image.color != Color.white)
                {
                    parts.Append(" [color #" + ColorHex(image.color) + "]");
                }
            }
            if (go.GetComponent<Text>() is Text text && !string.IsNullOrEmpty(text.text))
            {
                // Line breaks are written as \n so each object stays on one output line.
                parts.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
            }
            if (go.GetComponent<TMPro.TMP_Text>() is TMPro.TMP_Text tmp && !string.IsNullOrEmpty(tmp.text))
            {
                parts.Append(" \"" + tmp.text.Replace("\n", "\\n") + "\"");
            }
            // Indent is two spaces per depth level, and children follow their parent in transform
            // order.
            sb.Append(new string(' ', depth * 2)).Append(go.name).Append(parts).Append('\n');
            foreach (Transform child in go.transform)
            {
                ShowUi(child.gameObject, depth + 1, sb);
            }
        }

        #endregion
    }
}
