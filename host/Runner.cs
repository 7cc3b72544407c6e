using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GameHost
{
    // Plays the Unity player's part: registers a builder per scene, runs frames of 1/60 s and turns
    // typed commands into touches, clicks and a printed view of the scene.
    public class Runner
    {
        public const float FrameTime = 1f / 60f;
        private readonly TextWriter output;

        // When false, "wait" runs its frames at once instead of keeping pace with the clock.
        public bool Paced = true;

        public Runner(TextWriter output)
        {
            this.output = output;
        }

        public void Start(int scene)
        {
            EngineLoop.Reset();
            SceneBuilders.Register();
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
            // The scene is built at the first frame's end; the second starts its objects.
            EngineLoop.Frame(FrameTime);
            EngineLoop.Frame(FrameTime);
        }

        public void Wait(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; i < frames; i++)
            {
                EngineLoop.Frame(FrameTime);
                int ahead = (int)((i + 1) * FrameTime * 1000 - clock.ElapsedMilliseconds);
                if (Paced && ahead > 0)
                {
                    Thread.Sleep(ahead);
                }
            }
        }

        // Runs one command; false ends the session.
        public bool Run(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return true;
            }
            switch (words[0])
            {
                case "quit":
                    return false;
                case "wait":
                    Wait(Number(words[1]));
                    break;
                case "touch":
                    Pointer(true, words);
                    break;
                case "move":
                    Pointer(true, words);
                    break;
                case "release":
                    EngineLoop.SetPointer(false, Input.mousePosition);
                    EngineLoop.Frame(FrameTime);
                    break;
                case "tap":
                    Pointer(true, words);
                    EngineLoop.SetPointer(false, Input.mousePosition);
                    EngineLoop.Frame(FrameTime);
                    break;
                case "click":
                    Click(string.Join(" ", words.Skip(1)));
                    break;
                case "show":
                    Show.Print(output);
                    break;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        public void Quit()
        {
            foreach (var transform in EngineLoop.Active<Transform>().ToList())
            {
                EngineLoop.Send(transform.gameObject, "OnApplicationQuit", null);
            }
        }

        private void Pointer(bool down, string[] words)
        {
            EngineLoop.SetPointer(down, new Vector2(Number(words[1]), Number(words[2])));
            EngineLoop.Frame(FrameTime);
        }

        // What the event system does for a UI button or toggle under the finger: the one of that
        // name, else a button labelled so.
        public void Click(string name)
        {
            var target = EngineLoop.Active<UnityEngine.UI.Selectable>()
                .FirstOrDefault(s => s.gameObject.name == name && s.gameObject.activeInHierarchy
                    && (s is UnityEngine.UI.Button || s is UnityEngine.UI.Toggle))
                ?? EngineLoop.Active<UnityEngine.UI.Button>().FirstOrDefault(b => b.gameObject.activeInHierarchy && Label(b) == name);
            if (target == null)
            {
                output.WriteLine("no button: " + name);
                return;
            }
            ((IPointerClickHandler)target).OnPointerClick(new PointerEventData(EventSystem.current));
            EngineLoop.Frame(FrameTime);
        }

        // A button's label: its first child's Text, as the spawn panel's buttons have.
        private static string Label(UnityEngine.UI.Button button)
        {
            var text = button.transform.childCount > 0 ? button.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>() : null;
            return text != null ? text.text : null;
        }

        private static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }
    }
}
