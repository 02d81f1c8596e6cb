// The start: the host's part of the engine and no more. It makes the start scene's objects that the
// code looks up (UI_Root, the object holding GameStart with its scene-set fields), sets the data
// folders, then drives frames and reads typed commands between them.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
    const float Frame = 1f / 30f;

    static void Main(string[] args)
    {
        var uiRoot = Boot(args.Length > 0 ? args[0] : Directory.GetCurrentDirectory());
        var input = new BlockingCollection<string>();
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) input.Add(l); input.CompleteAdding(); }) { IsBackground = true }.Start();
        Console.WriteLine("commands: show | click <path> | drag <path> <onto-path> | type <path> <text or slider value> | wait <seconds> | quit   (name#2: the second of that name)");
        while (true)
        {
            string line;
            if (input.TryTake(out line, 0)) { if (!Run(line.Trim(), uiRoot)) break; }
            else if (input.IsCompleted) break;
            else { Engine.Step(Frame); Thread.Sleep((int)(Frame * 1000)); }
        }
        foreach (var b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) b.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Makes the start scene's objects and lets GameStart wake; returns UI_Root.</summary>
    public static GameObject Boot(string root)
    {
        // The game reads its shipped data from dataPath/../ResControl (src/ResControl); what it keeps goes to play/data.
        Application.dataPath = Path.Combine(root, "src", "Data");
        Application.persistentDataPath = Path.Combine(root, "play", "data");
        Directory.CreateDirectory(Application.persistentDataPath);
        Engine.Art = Art.Set;
        Engine.ArtUnset = Art.Unset;

        // UI_Root is a scene object whose children and components the code finds by name: a placeholder.
        var uiRoot = GameObject.Find("UI_Root");
        // The levels' objects, made when each loads (Levels.cs); kept across loads, like GameStart's object.
        var levels = new GameObject("Levels");
        UnityEngine.Object.DontDestroyOnLoad(levels);
        levels.AddComponent<Levels>();

        // The chat panel is a scene object under the left anchor (ChatMediator finds "chat" there), hidden
        // until the main UI shows it. Its scene-set fields point at this machine's IRC server (CHAT_HOST,
        // CHAT_PORT), name the world and guild tabs' channels, and link its input and content labels.
        var chatPanel = uiRoot.transform.Find("Camera/LeftAnchor/chat");
        chatPanel.gameObject.SetActive(false);
        var chat = chatPanel.gameObject.AddComponent<ChatRom>();
        chat.serverName = Environment.GetEnvironmentVariable("CHAT_HOST") ?? "127.0.0.1";
        chat.port = int.Parse(Environment.GetEnvironmentVariable("CHAT_PORT") ?? "6667");
        chat.worldN = "#world";
        chat.guildN = "#guild";
        chat.channels.AddRange(new[] { chat.worldN, chat.guildN });
        chat.channelNames.AddRange(new[] { "world", "guild" });
        var chatInput = chatPanel.Find("Sprite_Bg/Input").GetComponent<UIInput>();
        chat.inputTxt = chatInput.label = chatPanel.Find("Sprite_Bg/Input/Label").GetComponent<UILabel>();
        chat.ouPuttxt = chatPanel.Find("Sprite_Bg/Panel/ItemRoot/Label_Content").GetComponent<UILabel>();
        // The main UI is a scene object under the center anchor, hidden until shown; its stamina label carries
        // the timer that counts stamina up, linked to that label.
        var strength = uiRoot.transform.Find("Camera/CenterAnchor/MainUI/Data/Strength/Label");
        strength.root.Find("Camera/CenterAnchor/MainUI").gameObject.SetActive(false);
        strength.gameObject.AddComponent<FatigueTimer>().FatigueLabel = strength.GetComponent<UILabel>();

        // The object holding GameStart is "Main" (its own log lines call it Main.cs): UITool finds it by
        // that name and keeps the UI effects under it, since GameStart keeps it across levels.
        var start = new GameObject("Main");
        start.SetActive(false);
        start.AddComponent<AudioSource>();
        var game = start.AddComponent<GameStart>();
        game.loginPrefab = Resources.Load("Prefabs/UI/Login") as GameObject;
        game.autoUpdate = false;
        start.SetActive(true);
        return uiRoot;
    }

    public static bool Run(string line, GameObject uiRoot)
    {
        var parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return true;
        GameObject target = parts.Length > 1 ? Locate(uiRoot.transform, parts[1]) : null;
        string gui = parts.Length > 1 ? Drawn(parts[1]) : null;
        if (gui != null && (parts[0] == "click") == gui.StartsWith("Button#")) { GUI.Give(gui, parts.Length > 2 ? parts[2] : ""); Frames(Frame); return true; }
        switch (parts[0])
        {
            case "show": foreach (var l in Show(uiRoot)) Console.WriteLine(l); break;
            case "click":
                if (target == null) Console.WriteLine("no active object " + (parts.Length > 1 ? parts[1] : ""));
                else if (!Tappable(target)) Console.WriteLine("not clickable now " + parts[1]);
                else Tap(target);
                break;
            case "drag":
                var onto = parts.Length > 2 ? Locate(uiRoot.transform, parts[2]) : null;
                if (target == null || onto == null) Console.WriteLine("no active object " + (target == null ? (parts.Length > 1 ? parts[1] : "") : parts[2]));
                else if (!Tappable(target)) Console.WriteLine("not clickable now " + parts[1]);
                else Drag(target, onto);
                break;
            case "type":
                // GetComponents adds nothing, where GetComponent on a placeholder would.
                var slider = target == null ? null : target.GetComponents<UISlider>().FirstOrDefault();
                if (slider != null)
                {
                    // As a drag does: the value moves, then the drag ends.
                    slider.value = float.Parse(parts.Length > 2 ? parts[2] : "0", System.Globalization.CultureInfo.InvariantCulture);
                    if (slider.onDragFinished != null) slider.onDragFinished();
                }
                else if (target == null) Console.WriteLine("no input " + (parts.Length > 1 ? parts[1] : ""));
                else target.GetComponent<UIInput>().value = parts.Length > 2 ? parts[2] : "";
                break;
            case "wait":
                Frames(parts.Length > 1 ? float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : 1f);
                break;
            case "quit": return false;
            default: Console.WriteLine("unknown command " + parts[0]); break;
        }
        return true;
    }

    static void Frames(float seconds) { for (float t = 0; t < seconds; t += Frame) { Engine.Step(Frame); Thread.Sleep((int)(Frame * 1000)); } }

    /// <summary>A tap as NGUI gives it to the object under the finger: pressed, held the frames a tap takes, released, clicked.</summary>
    static void Tap(GameObject go)
    {
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Frames(0.1f);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// A drag as NGUI gives it: pressed, the drag starts as the finger moves, moves over frames to the other object,
    /// which NGUI finds under the finger at the release (UICamera.hoveredObject), the drag ends, the finger lifts.
    /// </summary>
    public static void Drag(GameObject go, GameObject onto)
    {
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Frames(0.1f);
        go.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
        Vector2 step = (onto.transform.position - go.transform.position) / 5f;
        for (int i = 0; i < 5; i++) { go.SendMessage("OnDrag", step, SendMessageOptions.DontRequireReceiver); Frames(Frame); }
        UICamera.hoveredObject = onto;
        go.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
    }

    // The active object whose path under UI_Root ends with the given path (names joined by '/'); "name#n"
    // is the n-th of the siblings that share that name, as show prints it. The levels' other root objects
    // (the main scene's map, the fight's UI) come after UI_Root, their paths starting with their own name.
    public static GameObject Locate(Transform root, string path)
    {
        var want = path.Split('/');
        var all = Walk(root, new string[0]).Concat(Others(root).SelectMany(o => new[] { Tuple.Create(o, new[] { o.name }) }.Concat(Walk(o, new[] { o.name }))));
        return all.Where(p => p.Item1.gameObject.activeInHierarchy && Ends(p.Item2, want)).Select(p => p.Item1.gameObject).FirstOrDefault();
    }

    static System.Collections.Generic.IEnumerable<Transform> Others(Transform uiRoot)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t != uiRoot);
    }

    /// <summary>What show prints: UI_Root's objects, then each other root object that shows something, then what OnGUI drew.</summary>
    public static System.Collections.Generic.List<string> Show(GameObject uiRoot)
    {
        var lines = Lines(uiRoot.transform, 0);
        foreach (var o in Others(uiRoot.transform))
        {
            var below = Lines(o, 1);
            if (below.Count > 0 || Describe(o.gameObject).Length > 0) { lines.Add(o.name + Describe(o.gameObject)); lines.AddRange(below); }
        }
        if (GUI.Drawn.Count > 0) lines.Add("GUI");
        foreach (var d in GUI.Drawn)
        {
            string kind = d.Key.Substring(0, d.Key.IndexOf('#'));
            lines.Add("  " + (d.Key.EndsWith("#1") ? kind : d.Key) + (kind == "TextField" ? " [input \"" + d.Value + "\"]" : kind == "VerticalSlider" ? " [slider " + d.Value + "]" : " \"" + d.Value.Replace("\n", "\\n") + "\"") + (kind == "Button" ? " (button)" : ""));
        }
        return lines;
    }

    // A control that OnGUI drew in the last frame, by the path show prints: "GUI/Button#2" ("GUI/Label" for the first).
    static string Drawn(string path)
    {
        if (!path.StartsWith("GUI/")) return null;
        string name = path.Substring(4).Contains("#") ? path.Substring(4) : path.Substring(4) + "#1";
        return GUI.Drawn.Any(d => d.Key == name) ? name : null;
    }

    static bool Ends(string[] have, string[] want)
    {
        if (want.Length > have.Length) return false;
        for (int i = 1; i <= want.Length; i++)
        {
            string h = have[have.Length - i], w = want[want.Length - i];
            if (h != w && (h.LastIndexOf('#') < 0 || h.Substring(0, h.LastIndexOf('#')) != w)) return false;
        }
        return true;
    }

    // A child's name in a path: "name#n" where n counts the siblings of that name, the first being "name#1".
    static string Named(Transform c)
    {
        int n = 1;
        for (int i = 0; i < c.parent.childCount && c.parent.GetChild(i) != c; i++) if (c.parent.GetChild(i).name == c.name) n++;
        return c.name + "#" + n;
    }

    static System.Collections.Generic.IEnumerable<Tuple<Transform, string[]>> Walk(Transform t, string[] path)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            var c = t.GetChild(i);
            var p = path.Concat(new[] { Named(c) }).ToArray();
            yield return Tuple.Create(c, p);
            foreach (var d in Walk(c, p)) yield return d;
        }
    }

    // The active objects with their label texts, input values and toggles; plain containers are folded.
    public static System.Collections.Generic.List<string> Lines(Transform t, int depth)
    {
        var lines = new System.Collections.Generic.List<string>();
        for (int i = 0; i < t.childCount; i++)
        {
            var c = t.GetChild(i);
            if (!c.gameObject.activeSelf) continue;
            string info = Describe(c.gameObject);
            var below = Lines(c, depth + 1);
            if (info.Length == 0 && below.Count == 0) continue;
            string name = Named(c);
            lines.Add(new string(' ', depth * 2) + (name.EndsWith("#1") ? c.name : name) + info);
            lines.AddRange(below);
        }
        return lines;
    }

    static bool Clickable(GameObject go)
    {
        var all = go.GetComponents<Component>();
        return all.Any(c => c.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null)
            && Tappable(go);
    }

    // A tap reaches an object where no collider of it is off.
    static bool Tappable(GameObject go) { return go.GetComponents<Collider>().All(c => c.enabled); }

    static string Describe(GameObject go)
    {
        string s = "";
        // GetComponents adds nothing, where GetComponent on a placeholder would.
        var all = go.GetComponents<Component>();
        var input = all.OfType<UIInput>().FirstOrDefault();
        var label = all.OfType<UILabel>().FirstOrDefault();
        var toggle = all.OfType<UIToggle>().FirstOrDefault();
        var bar = all.OfType<UIProgressBar>().FirstOrDefault();
        if (bar != null) s += " [" + (bar is UISlider ? "slider " : "bar ") + bar.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "]";
        if (input != null) s += " [input \"" + input.value + "\"]";
        else if (label != null && !string.IsNullOrEmpty(label.text)) s += " \"" + label.text.Replace("\n", "\\n") + "\"";
        if (toggle != null) s += toggle.value ? " [on]" : " [off]";
        // Clickable: a component that takes NGUI's OnClick message, where no disabled collider stops a tap.
        if (Clickable(go)) s += " (button)";
        return s;
    }
}
