/*
 * Drives the loaded scene from standard input. Each non-blank line is trimmed, run as one command,
 * and followed by a line listing the shown windows. The first word picks the command: input words
 * go to InputSimulation, scan reports a QR code, call invokes a component method, and state prints
 * one GameObject. At end of input the scene is ended and the loop runs once more.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json;
using DltFramework;
using Microsoft.MixedReality.Toolkit.UI;
using QRCodeSample;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: loads the scene, then plays the headset's part, one command a line from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        HeatExchangerScene.Load();
        Console.WriteLine("views: " + ShownViews());
        string line;
        // Stops at end of input, when ReadLine returns null; blank lines are skipped without
        // printing the views again.
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Execute(line.Trim());
            Console.WriteLine("views: " + ShownViews());
        }

        SceneFrameComponent.EndScene();
        PlayerLoop.RunUntilIdle();
    }

    /// <summary>Runs one command, then the loop until idle; an exception is printed and the start goes on.</summary>
    public static void Execute(string line)
    {
        // Splits off only the first word, so "call ModelSelect GetOperationModel" gives the
        // command "call" and the rest "ModelSelect GetOperationModel".
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "click": InputSimulation.Click(rest); break;
                case "focus": InputSimulation.Focus(rest); break;
                case "unfocus": InputSimulation.Unfocus(rest); break;
                case "press": InputSimulation.Press(rest); break;
                case "release": InputSimulation.Release(rest); break;
                case "touch": InputSimulation.Touch(rest); break;
                case "scan": Scan(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)); break;
                case "call": Call(rest); break;
                case "state": Console.WriteLine(State(rest)); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("exception: " + e.Message);
        }

        // Runs after the catch as well, so work queued before a failure still runs before the
        // views are printed.
        PlayerLoop.RunUntilIdle();
    }

    /// <summary>The shown windows' names, in scene order.</summary>
    public static string ShownViews() => string.Join(", ", UnityEngine.Object.FindObjectsOfType<BaseWindow>().Select(w => w.name));

    /// <summary>
    /// args[0] is the code's content and the rest are coordinates parsed with the invariant
    /// culture, so a dot is the decimal mark. "scan A 1 2 3" places the code at (1, 2, 3), while
    /// any count other than three gives the zero vector. No arguments or a bad number throws, and
    /// Execute prints the message.
    /// </summary>
    private static void Scan(string[] args)
    {
        float[] p = args.Skip(1).Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
        QRCodesManager.Instance.CodeSeen(args[0], p.Length == 3 ? new Vector3(p[0], p[1], p[2]) : new Vector3());
    }

    /// <summary>call Type Method [json array]: an [AddListenerEvent] method through the listener, else a public one.</summary>
    private static void Call(string rest)
    {
        string[] words = rest.Split(' ', 3);
        // No third word means no arguments; otherwise the text must be a JSON array with one
        // element per parameter.
        JsonElement[] json = words.Length > 2
            ? JsonDocument.Parse(words[2]).RootElement.EnumerateArray().ToArray()
            : new JsonElement[0];
        MonoBehaviour owner = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(true)
                                  .FirstOrDefault(c => c.GetType().Name == words[0])
                              ?? throw new ArgumentException("no " + words[0] + " in the scene");
        // Matched by name and parameter count only, so of two overloads with the same count the
        // first one returned is taken.
        MethodInfo method = owner.GetType()
                                .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                                .FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == json.Length)
                            ?? throw new ArgumentException("no " + words[0] + "." + words[1] + " for " + json.Length + " argument(s)");
        // IncludeFields lets field-based types such as Vector3 be read from objects like
        // {"x":1,"y":2,"z":3}.
        JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        object[] args = method.GetParameters()
            .Select((p, i) => json[i].Deserialize(p.ParameterType, options)).ToArray();
        // Such methods go through ExecuteEvent by type and method name; owner only serves to find
        // the parameter types, and any return value is dropped.
        if (method.IsDefined(typeof(AddListenerEventAttribute)))
        {
            ListenerFrameComponent.Instance.ExecuteEvent(words[0], words[1], args);
            return;
        }

        try
        {
            method.Invoke(owner, args);
        }
        catch (TargetInvocationException e)
        {
            // Rethrows the inner exception with its stack trace, so Execute prints the method's
            // own message and not the reflection wrapper's.
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }

    /// <summary>name: active=.. parent=.. materials=.. euler=.. [text=..]; reads only, adds nothing.</summary>
    public static string State(string path)
    {
        GameObject target = SceneManager.Find(path);
        if (target == null) return path + ": not in the scene";
        target.TryGetComponent(out MeshRenderer meshRenderer);
        target.TryGetComponent(out TextMeshProUGUI label);
        // activeSelf is the object's own flag and ignores inactive parents; parent and materials
        // print "-" when absent, and text appears only when a TextMeshProUGUI is present.
        return target.name + ": active=" + target.activeSelf.ToString().ToLowerInvariant()
               + " parent=" + (target.transform.parent == null ? "-" : target.transform.parent.name)
               + " materials=" + (meshRenderer == null ? "-" : string.Join(", ", meshRenderer.materials.Select(m => m.name)))
               + " euler=" + target.transform.localEulerAngles
               + (label == null ? "" : " text=" + label.text);
    }
}
