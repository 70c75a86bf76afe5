// Stand-in for the Unity player: it builds each scene that the scripts load (Scenes.cs), starts on
// Title, runs the frames (50 fixed steps a second of game time) and reads commands from standard
// input, one a line:
//   tap METHOD [ARG]   a button: calls that public method on the scene's active component that has it
//   drag ITEM TARGET   drags the object ITEM and drops it on the object TARGET
//   wait SECONDS       runs the game that long
//   load SCENE         opens a scene directly, as the editor's Play does
//   show               the scene's active objects with their texts, sprites, positions and any
//                      disabled component
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Scenes.Register();
        SceneManager.LoadScene("Title");
        Engine.Flush();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try { Command(words[0], words.Skip(1).ToArray()); }
            catch (FormatException e) { Engine.Log($"{line}: {e.Message}"); }
            Engine.Flush();
        }
    }

    static void Command(string command, string[] args)
    {
        switch (command)
        {
            case "tap" when args.Length > 0: Tap(args[0], args.Skip(1).ToArray()); break;
            case "drag" when args.Length == 2: Drag(args[0], args[1]); break;
            case "wait" when args.Length == 1:
                int steps = (int)Math.Round(double.Parse(args[0], CultureInfo.InvariantCulture) * Engine.StepsPerSecond);
                for (int i = 0; i < steps; i++) Engine.Step();
                break;
            case "load" when args.Length == 1: SceneManager.LoadScene(args[0]); break;
            case "show": foreach (var g in Engine.Objects.Where(g => g.transform.parent == null)) Show(g.transform, ""); break;
            default: Engine.Log("unknown command: " + string.Join(' ', new[] { command }.Concat(args))); break;
        }
    }

    static void Tap(string method, string[] args)
    {
        foreach (var b in Engine.Behaviours)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m == null) continue;
            var parameters = m.GetParameters();
            if (parameters.Length != args.Length)
            {
                Engine.Log($"{method} takes {parameters.Length} argument(s)");
                return;
            }
            Engine.Send(b, method, parameters.Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
            return;
        }
        Engine.Log("no active component has " + method);
    }

    // Begin drag, the pointer moved onto the target, trigger enter on the target's collider where
    // it has one, end drag.
    static void Drag(string itemName, string targetName)
    {
        var item = GameObject.Find(itemName);
        var target = GameObject.Find(targetName);
        var handler = item ? item.GetComponent<IBeginDragHandler>() as Component : null;
        if (!handler || !target)
        {
            Engine.Log($"no active draggable {itemName} or object {targetName}");
            return;
        }
        var e = new PointerEventData();
        Engine.Send(handler, "OnBeginDrag", e);
        Input.mousePosition = target.transform.position;
        Engine.Send(handler, "OnDrag", e);
        var collider = target.GetComponent<Collider2D>();
        if (collider) Engine.Send(handler, "OnTriggerEnter2D", collider);
        Engine.Send(handler, "OnEndDrag", e);
    }

    static void Show(Transform t, string indent)
    {
        if (!t.gameObject.activeSelf) return;
        var line = new StringBuilder(indent + t.name);
        foreach (var c in t.gameObject.Components)
        {
            if (c is Text text) line.Append($" \"{text.text.Replace("\n", "\\n")}\"" + (text.font ? " font " + text.font : "")
                + (text.fontSize > 0 ? " size " + text.fontSize : ""));
            if (c is Image image && image.sprite) line.Append(" sprite " + image.sprite);
            if (c is Behaviour b && !b.enabled) line.Append($" [{c.GetType().Name} off]");
        }
        if (t.gameObject.tag != "Untagged") line.Append(" tag " + t.gameObject.tag);
        if (t.localPosition.x != 0 || t.localPosition.y != 0) line.Append(" at " + t.localPosition);
        Engine.Log(line.ToString());
        foreach (var child in t.Children) Show(child, indent + "  ");
    }
}
