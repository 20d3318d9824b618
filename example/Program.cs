// The start: a console host that plays Unity's part. It registers the scene builders, loads
// MainMenu, runs frames, and turns the commands typed on standard input, one a line, into clicks,
// Inspector changes, waits and level loads. See README.md for the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
        // Unity writes PlayerPrefs when the program quits.
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        Scenes.Register();
        Application.LoadLevel("MainMenu");
        Engine.Frame(0f);
    }

    // Runs one command, then a frame of no time, in which a level asked for is loaded.
    public static void Execute(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "click": Click(words[1]); break;
                case "set": Set(Find(words[1]), words[2].Split('.'), words[3]); break;
                case "wait": for (int i = 0; i < Math.Round(Number(words[1]) / 0.1f); i++) Engine.Frame(0.1f); break;
                case "scene": Application.LoadLevel(words[1]); break;
                case "show": Show(); break;
                case "play": Find(words[1]).GetComponent<Animator>().Play(words[2]); break;
                case "hit": Hit(Find(words[1]), Find(words[2])); break;
                case "enter": Find(words[1]).SendMessage("OnTriggerEnter", Find(words[2]).GetComponent<Collider>()); break;
                case "exit": Find(words[1]).SendMessage("OnTriggerExit", Find(words[2]).GetComponent<Collider>()); break;
                case "flame": Find(words[1]).SendMessage("OnParticleCollision", GameObject.Find("Flame")); break;
                case "button": Engine.PressButton(words[1]); break;
                case "timescale": Time.timeScale = Number(words[1]); break;
                default: Console.WriteLine("unknown command: " + words[0]); return;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("cannot do '" + line + "': " + e.Message);
        }
        Engine.Frame(0f);
    }

    private static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    private static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("no object " + name);
        return go;
    }

    private static void Click(string method)
    {
        Button button = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Button>())
            .FirstOrDefault(b => b != null && b.onClick.Calls(method));
        if (button == null) Console.WriteLine("no button for " + method);
        else if (!button.interactable) Console.WriteLine(button.name + " is greyed out");
        else button.onClick.Invoke();
    }

    // The two colliders touch: each side gets one contact point, sent as Unity's physics sends it, to
    // the object that holds the collider and to those above it.
    private static void Hit(GameObject first, GameObject second)
    {
        Vector3 point = second.transform.position;
        foreach (GameObject[] pair in new[] { new[] { first, second }, new[] { second, first } })
        {
            Collider collider = pair[1].GetComponentInChildren<Collider>();
            if (collider == null) throw new ArgumentException(pair[1].name + " has no collider");
            Collision collision = new Collision(collider, point);
            for (Transform t = pair[0].transform; t != null; t = t.parent) t.gameObject.SendMessage("OnCollisionEnter", collision);
        }
    }

    // Sets a public field or property as the UI or the Inspector would; a control's change then runs its handler.
    private static void Set(GameObject go, string[] member, string value)
    {
        Component component = go.GetComponentsInChildren<Component>().First(c => c.GetType().Name == member[0]);
        FieldInfo field = component.GetType().GetField(member[1]);
        if (field != null) field.SetValue(component, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
        else
        {
            PropertyInfo property = component.GetType().GetProperty(member[1]);
            property.SetValue(component, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture));
        }
        FieldInfo changed = component.GetType().GetField("onValueChanged");
        if (changed != null) ((UnityEvent)changed.GetValue(component)).Invoke();
    }

    // Each active object, one line, with what a player would see of it and the public values of
    // the game's own behaviours.
    private static void Show()
    {
        foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy))
        {
            string line = go.name;
            if (go.transform.position.x != 0f || go.transform.position.y != 0f || go.transform.position.z != 0f) line += " at " + go.transform.position;
            foreach (Component c in go.GetComponentsInChildren<Component>().Where(c => c.gameObject == go)) line += Describe(c);
            Console.WriteLine(line);
        }
    }

    private static string Describe(Component c)
    {
        if (c is Text) return " \"" + ((Text)c).text + "\"";
        if (c is GUIText) return " \"" + ((GUIText)c).text + "\"";
        if (c is Toggle) return " Toggle " + (((Toggle)c).isOn ? "on" : "off");
        if (c is Slider) return " Slider " + ((Slider)c).value.ToString(CultureInfo.InvariantCulture);
        if (c is Button) return ((Button)c).interactable ? " Button" : " Button (greyed out)";
        if (c is AudioSource)
        {
            AudioSource a = (AudioSource)c;
            return a.isPlaying ? " sound playing at volume " + a.volume.ToString(CultureInfo.InvariantCulture) : a.isPaused ? " sound paused" : "";
        }
        if (c is Animator)
        {
            Animator a = (Animator)c;
            return " Animator" + (a.state != "" ? " state=" + a.state : "") + string.Concat(a.bools.Select(b => " " + b.Key + "=" + b.Value))
                + (a.triggers.Count > 0 ? " triggers=" + string.Join(",", a.triggers) : "");
        }
        if (c is ParticleSystem) return ((ParticleSystem)c).plays > 0 ? " particles played " + ((ParticleSystem)c).plays + " times" : "";
        if (c is NavMeshAgent)
        {
            NavMeshAgent n = (NavMeshAgent)c;
            return " agent" + (n.baseOffset != 0f ? " height " + n.height.ToString(CultureInfo.InvariantCulture) + " offset " + n.baseOffset.ToString(CultureInfo.InvariantCulture) : "") + (n.destination != null ? " heading to " + n.destination : "") + (n.stopped ? " stopped" : "");
        }
        if (c.GetType().Assembly == typeof(Component).Assembly) return "";
        return " " + c.GetType().Name + string.Concat(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(string))
            .Select(f => " " + f.Name + "=" + Convert.ToString(f.GetValue(c), CultureInfo.InvariantCulture)));
    }
}
