// The typed commands of the start program: each runs one command, then one frame, and returns what it printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class Commands
{
    /// <summary>
    /// Invariant culture makes "0.5" parse and print the same on any system locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static string Run(string line)
    {
        // null counts as an empty line. Blank lines and lines starting with # return "" without
        // running a frame.
        line = (line ?? "").Trim();
        if (line.Length == 0 || line.StartsWith("#")) return "";
        int sp = line.IndexOf(' ');
        // The command word is everything before the first space, lowercased. For "Drag Steer Wheel
        // 10 -5", cmd is "drag" and rest is "Steer Wheel 10 -5".
        string cmd = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant();
        string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        string outText = "";
        try
        {
            // Cases set outText only on failure. Falling through runs one frame, and a successful
            // command returns "".
            switch (cmd)
            {
                case "click": if (!Host.Click(rest)) outText = NotDone(rest); break;
                // If rest is a key name, the key is held; otherwise rest is treated as an object
                // name and gets a pointer-down.
                case "press": if (IsKey(rest, out var held)) Host.HoldKey(held, true); else if (!Host.PointerDown(rest)) outText = NotActive(rest); break;
                case "release": if (IsKey(rest, out var let)) Host.HoldKey(let, false); else if (!Host.PointerUp(rest)) outText = NotActive(rest); break;
                case "drag":
                    {
                        var a = Tail(rest, 2, out string name);
                        if (!Host.Drag(name, a[0], a[1])) outText = NotActive(name);
                        break;
                    }
                case "slide":
                    {
                        var a = Tail(rest, 1, out string name);
                        if (!Host.Slide(name, a[0])) outText = NotActive(name);
                        break;
                    }
                // Enum.Parse ignores case. An unknown name throws ArgumentException, reported
                // below as bad arguments.
                case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
                case "axis":
                    {
                        var a = Tail(rest, 1, out string name);
                        Host.SetAxis(name, a[0]);
                        break;
                    }
                // wait, show and quit return early, so no extra frame follows them.
                case "wait": Host.Wait(float.Parse(rest, Inv)); return "";
                case "answer": if (!NativePopups.Answer(rest.ToUpperInvariant())) outText = "no pop-up is open"; break;
                case "menu":
                    {
                        int s2 = rest.IndexOf(' ');
                        // Only the first word is the object name; everything after it is the menu
                        // item.
                        string name = s2 < 0 ? rest : rest.Substring(0, s2), item = s2 < 0 ? "" : rest.Substring(s2 + 1).Trim();
                        if (!Host.RunContextMenu(name, item)) outText = "no context menu '" + item + "' on " + name;
                        break;
                    }
                case "show": return Show();
                case "quit": Application.Quit(); return "";
                default: return "unknown command: " + cmd;
            }
        }
        catch (FormatException) { return "bad arguments: " + line; }
        catch (ArgumentException) { return "bad arguments: " + line; }
        // After quit has taken effect, no further frame is run.
        if (!Host.HasQuit) Host.Frame();
        return outText;
    }

    // The last n words of rest as numbers; what comes before them is the name.
    static float[] Tail(string rest, int n, out string name)
    {
        // Runs of spaces count as one separator, so the name is rejoined with single spaces.
        var words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // At least one word must remain for the name. "Steer 1 2" with n = 2 works, but "1 2"
        // throws.
        if (words.Length <= n) throw new FormatException();
        name = string.Join(" ", words.Take(words.Length - n));
        return words.Skip(words.Length - n).Select(w => float.Parse(w, Inv)).ToArray();
    }

    /// <summary>
    /// TryParse also accepts bare numbers, so IsDefined keeps only values that are named KeyCodes.
    /// </summary>
    static bool IsKey(string name, out KeyCode key) { return Enum.TryParse(name, true, out key) && Enum.IsDefined(typeof(KeyCode), key); }

    static string NotActive(string name) { return "not active: " + name; }

    static string NotDone(string name)
    {
        // Three outcomes: the object is missing or inactive, input is blocked by a disabled
        // EventSystem, or it exists but did not take the click.
        var go = Host.Find(name);
        if (go == null) return NotActive(name);
        if (EventSystem.current != null && !EventSystem.current.enabled) return "input is blocked (a transition is running): " + name;
        return "not clickable: " + name;
    }

    /// <summary>
    /// The component must exist, be enabled and sit on an object active in the hierarchy.
    /// </summary>
    static bool Active(Behaviour b) { return b != null && b.enabled && b.gameObject.activeInHierarchy; }

    // The active screen, the open panels, every active Text and the active buttons.
    public static string Show()
    {
        var sb = new StringBuilder();
        // The snapshot is taken once and reused for both the text and the button passes.
        var live = Host.AllObjects.Where(o => o != null && o.activeInHierarchy).ToList();
        string screen = "none";
        if (UserInterface.hasInstance && UserInterface.Instance.screenObjects != null)
            foreach (var s in UserInterface.Instance.screenObjects)
                if (s != null && s.activeInHierarchy) screen = s.name;
        sb.AppendLine("screen: " + screen);
        sb.AppendLine("panels: " + string.Join(", ", Scenes.Panels.Where(p => p != null && p.activeInHierarchy).Select(p => p.name)));
        foreach (var o in live)
        {
            var t = o.GetComponent<Text>();
            if (Active(t)) sb.AppendLine("  " + o.name + ": " + t.text);
        }
        var buttons = new List<string>();
        foreach (var o in live)
        {
            var b = o.GetComponent<Button>();
            var tg = o.GetComponent<Toggle>();
            var sl = o.GetComponent<Slider>();
            // One entry per object, in this order: Button, then Toggle, then Slider, then
            // IsPressedButton.
            if (Active(b)) buttons.Add(o.name);
            else if (Active(tg)) buttons.Add(o.name + (tg.isOn ? "[on]" : "[off]"));
            else if (Active(sl)) buttons.Add(o.name + "=" + sl.value.ToString("0.##", Inv));
            else if (Active(o.GetComponent<IsPressedButton>())) buttons.Add(o.name + (o.GetComponent<IsPressedButton>().isPressed ? "(held)" : "(hold)"));
        }
        // Distinct merges identical entries, such as the same-named hold buttons in several
        // control sets.
        sb.AppendLine("buttons: " + string.Join(", ", buttons.Distinct()));
        string gui = Host.GuiLabelsLastFrame();
        if (!string.IsNullOrEmpty(gui)) sb.AppendLine("gui buttons: " + gui);
        if (NativePopups.Open != null) sb.AppendLine("pop-up: " + NativePopups.Open);
        // Drops the final line break so the caller's WriteLine adds exactly one.
        return sb.ToString().TrimEnd('\n', '\r');
    }
}
