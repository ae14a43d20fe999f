// The start program: builds the scenes in build order, loads one and plays it from commands on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Invariant culture, so numbers in commands and in the objects report use a dot as the decimal
// mark whatever the machine's locale.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Must run before the first load, because Host.Load looks a scene up by its registered name.
Scenes.Register();
const string prefsFile = "PlayerPrefs.txt";
Host.ReadPrefs(prefsFile);
Host.Load(args.Length > 0 ? args[0] : "Menu");
float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
string line;
while (!Host.Quit && (line = Console.ReadLine()) != null)
{
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0) continue;
    try
    {
        switch (w[0])
        {
            case "frames":
                Host.Frames(int.Parse(w[1]));
                foreach (string d in Host.Drawn) Console.WriteLine(d);
                break;
            case "key": Host.Key(Enum.Parse<KeyCode>(w[1]), w[2] == "down"); break;
            // Without a fourth word the button keeps its state, so "mouse 960 540" only moves the
            // pointer.
            case "mouse": Host.Mouse(F(w[1]), F(w[2]), w.Length > 3 ? w[3] == "down" : null); break;
            case "scroll": Host.Scroll(F(w[1])); break;
            // The remaining words are joined again so that button texts with spaces match; one
            // frame is then played so OnGUI can see the click.
            case "click": Host.Click(string.Join(' ', w.Skip(1))); Host.Frame(); break;
            case "call":
                string[] cm = w[2].Split('.');
                Component c = GameObject.Find(w[1]).GetComponent(cm[0]);
                MethodInfo m = c.GetType().GetMethod(cm[1]);
                // The one word after the method is converted to each parameter's type, so "0.5"
                // reaches a float parameter as 0.5f.
                m.Invoke(c, m.GetParameters().Select(p => Convert.ChangeType(w[3], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
                break;
            case "show":
                foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled)) Console.WriteLine(t.name + ": " + t.text);
                break;
            case "objects":
                foreach (Collider o in UnityEngine.Object.FindObjectsOfType<Collider>().Where(o => o.enabled))
                {
                    Vector3 p = o.transform.position, sp = Camera.main.WorldToScreenPoint(p);
                    Console.WriteLine($"{o.name} x {p.x:0.##} y {p.y:0.##} scale {o.transform.lossyScale.x:0.##} screen {sp.x:0} {sp.y:0}");
                }
                break;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
    }
    catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
}
Host.WritePrefs(prefsFile);
