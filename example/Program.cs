// The start: does the host's part of Unity. It registers the scene builders, loads the first
// scene, then reads the player's input from standard input, one command a line, and prints the
// screen as text after each one.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = Scenes.Names[0];
            // The default data folder under the user's home is set before the argument loop, so a
            // later --data DIR replaces it.
            Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".platformer-example");
            // Any argument not recognised ends the run with code 2. This includes --data or
            // --scene given last with no value, because the i + 1 check fails and the argument
            // falls through to the usage branch.
            for (int i = 0; i < args.Length; i++)
            {
                // --data and --scene use ++i to take the next argument as their value, so the loop
                // does not read that value again as an option.
                if (args[i] == "--development") Debug.isDebugBuild = true;
                else if (args[i] == "--data" && i + 1 < args.Length) Application.persistentDataPath = args[++i];
                else if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
                else
                {
                    Console.Error.WriteLine("usage: example [--development] [--data DIR] [--scene NAME] < commands");
                    return 2;
                }
            }
            // Register gives Host.AddScene each scene name with its builder; Host.Start is then
            // given one of those names, which is the first entry of Scenes.Names unless --scene
            // chose another.
            Scenes.Register();
            Host.Start(scene);
            // The screen is printed once before any input, so a transcript shows the starting
            // state.
            Console.WriteLine(Screen());
            string line;
            // ReadLine returns null at the end of input, which ends the loop with exit code 0.
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped with no echo and no screen, so
                // a command file can hold comments.
                if (line.Length == 0 || line.StartsWith("#")) continue;
                // Each command is echoed with a "> " prefix, so the output reads as a transcript
                // of input followed by result.
                Console.WriteLine("> " + line);
                string said = Command(line);
                if (said != "") Console.WriteLine(said);
                Console.WriteLine(Screen());
            }
            return 0;
        }

        /// <summary>Runs one command; returns what it has to say, or nothing.</summary>
        public static string Command(string line)
        {
            // The line is split at most once, into the command word and the rest as written. For
            // example, "send Door Open 2" gives "send" and "Door Open 2".
            var words = line.Split(new[] { ' ' }, 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "wait":
                    // The number is read with the invariant culture, so "0.5" means half a second
                    // in any locale. An empty or non-numeric argument throws from float.Parse.
                    Host.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    return "";
                case "tap":
                    var target = Find(rest);
                    var button = target == null ? null : target.GetComponent<Button>();
                    // A tap is refused when no object has that name, when the object has no
                    // Button, or when the button is inactive, disabled or not interactable.
                    if (button == null || !button.isActiveAndEnabled || !button.interactable) return rest + " can't be tapped";
                    // The click listeners are invoked directly, and then Host.Frame is called
                    // before the screen is printed.
                    button.onClick.Invoke();
                    Host.Frame();
                    return "";
                case "touch":
                    // The result of Find is passed on as it is, even when no object matched and it
                    // is null.
                    Host.Touch(Find(rest));
                    return "";
                case "send":
                    // The rest is split on single spaces into object name, method name and an
                    // optional argument, so a name containing spaces cannot be used with send.
                    return Send(rest.Split(' '));
                case "gizmos":
                    Host.DrawGizmos();
                    return "";
                default:
                    return "unknown command: " + words[0] + " (wait S, tap NAME, touch NAME, send NAME METHOD [ARG], gizmos)";
            }
        }

        /// <summary>An active object by name, in any case.</summary>
        static GameObject Find(string name)
        {
            // Every GameObject has a Transform, so searching transforms reaches every active
            // object. FindObjectsOfType skips inactive ones, such as the templates under Prefabs.
            // When names repeat, the first match in the returned order wins.
            return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
                .FirstOrDefault(go => string.Equals(go.name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Calls the method on the object's components, as a scene event does.</summary>
        static string Send(string[] words)
        {
            var target = Find(words[0]);
            // Both an unknown object and a missing method name give this reply.
            if (target == null || words.Length < 2) return "no active object " + words[0];
            int calls = 0;
            foreach (var component in target.GetComponents<Component>())
                foreach (var method in component.GetType().GetMethods().Where(m => m.Name == words[1] && m.GetParameters().Length == Math.Min(words.Length - 2, 1)))
                {
                    var parameters = method.GetParameters();
                    // ChangeType turns the argument text into the parameter type with the
                    // invariant culture. For example, "3" becomes an int 3 and "0.5" becomes a
                    // float 0.5.
                    method.Invoke(component, parameters.Length == 0 ? null
                        : new[] { Convert.ChangeType(words[2], parameters[0].ParameterType, CultureInfo.InvariantCulture) });
                    calls++;
                }
            // Host.Frame is called even when no method answered.
            Host.Frame();
            return calls == 0 ? "nothing on " + words[0] + " answers " + words[1] : "";
        }

        /// <summary>The screen as text: scene, sounds, buttons, texts, HUD, player, enemies, recording.</summary>
        public static string Screen()
        {
            var text = new System.Text.StringBuilder();
            var camera = Camera.main;
            // The header gives the loaded scene name, Time.time to two decimals, the listener
            // volume, the main camera position cut to 2D when a main camera exists, and a marker
            // when timeScale is exactly 0.
            text.AppendFormat(CultureInfo.InvariantCulture, "== {0}  time {1:F2}  volume {2}{3}{4}\n", Application.loadedLevelName, Time.time, AudioListener.volume,
                camera == null ? "" : "  camera " + (Vector2)camera.transform.position, Time.timeScale == 0 ? "  (time stopped)" : "");
            // Only sources that loop and are playing are listed, each with its volume, so music
            // and its fades show up while one-shot sounds do not.
            var playing = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.loop && s.isPlaying)
                .Select(s => string.Format(CultureInfo.InvariantCulture, "{0} {1:F2}", s.clip.name, s.volume));
            text.AppendLine("playing: " + string.Join(", ", playing));
            var buttons = UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.name + (b.interactable ? "" : " (off)"));
            text.AppendLine("buttons: " + string.Join(", ", buttons));
            // Empty texts and objects named Shadow, as LabelWithShadow in Scenes makes them, are
            // left out, so each shadowed label appears once.
            var shown = UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != "" && t.name != "Shadow").Select(t => t.text);
            text.AppendLine("shown: " + string.Join(" | ", shown));
            // Only images with a sprite are listed. Alpha is shown to two decimals so image fades
            // can be followed.
            var images = UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.sprite != null)
                .Select(i => string.Format(CultureInfo.InvariantCulture, "{0} {1:F2}", i.sprite.name, i.color.a));
            text.AppendLine("images: " + string.Join(", ", images));
            var lives = UnityEngine.Object.FindObjectOfType<LivesController>();
            var health = UnityEngine.Object.FindObjectOfType<HealthbarController>();
            // The HUD line depends on LivesController alone. CommonLevel builds it together with
            // HealthbarController, so in levels the two come together.
            if (lives != null)
                text.AppendFormat("hud: lives icons {0}, hit point icons {1}\n", lives.Icons.Count(i => i.activeSelf),
                    health.CurrentHitpoints.Count(i => i.gameObject.activeSelf));
            var master = GameMaster.instance;
            // The player line needs both a game master instance and a local player.
            if (master != null && master.Localplayer != null)
            {
                var player = master.Localplayer;
                text.AppendFormat("player: {0} at {1} hp {2} facing {3}{4}{5} {6}\n", player.name, (Vector2)player.transform.position,
                    player.Health.Hitpoints, player.Facing, player.Health.IsImmune ? " immune" : "",
                    player.gameObject.activeSelf ? "" : " (gone)", Animations(player.gameObject));
            }
            foreach (var enemy in UnityEngine.Object.FindObjectsOfType<EnemyBase>())
                text.AppendFormat("enemy: {0} at {1} hp {2} {3}\n", enemy.name, (Vector2)enemy.transform.position,
                    enemy.GetComponent<EnemyHealthScript>().hp, Animations(enemy.gameObject));
            // The nested conditional gives "no" when not recording, "paused" when recording but
            // paused, and "yes" otherwise.
            text.Append("recording: " + (Everyplay.IsRecording() ? Everyplay.IsPaused() ? "paused" : "yes" : "no"));
            return text.ToString();
        }

        /// <summary>
        /// Returns an empty string without a SkeletonAnimation or its state. Otherwise it lists the
        /// tracks as index:animation, for example "anim [0:idle 1:shoot]", and then adds the tint
        /// and alpha.
        /// </summary>
        static string Animations(GameObject go)
        {
            var skeleton = go.GetComponent<SkeletonAnimation>();
            if (skeleton == null || skeleton.state == null) return "";
            var s = skeleton.skeleton;
            // A single tint value is shown when the three channels are equal. For example,
            // R=G=B=0.5 gives " tint 0.50"; string.Format ignores the unused G and B arguments.
            string tint = s.R == s.G && s.G == s.B ? " tint {0:F2}" : " tint {0:F2} {1:F2} {2:F2}";
            // The tint is added only when some channel differs from 1, and alpha only when it is
            // below 1, so untinted skeletons show just their tracks.
            return "anim [" + string.Join(" ", skeleton.state.Tracks.Select(t => t.TrackIndex + ":" + t.Animation)) + "]"
                + (s.R != 1 || s.G != 1 || s.B != 1 ? string.Format(CultureInfo.InvariantCulture, tint, s.R, s.G, s.B) : "")
                + (s.A < 1 ? string.Format(CultureInfo.InvariantCulture, " alpha {0:F2}", s.A) : "");
        }
    }
}
