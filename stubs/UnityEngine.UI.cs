// Stand-in for Unity's UI (UnityEngine.UI and UnityEngine.Events, Unity 4.6): not Unity. The
// controls keep their values; their events hold the calls that the Inspector wires to them, and
// the host runs those calls when a player presses or changes a control.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<KeyValuePair<Object, string>> calls = new List<KeyValuePair<Object, string>>();
        private readonly List<object[]> arguments = new List<object[]>();

        public void AddPersistentListener(Object target, string methodName, params object[] args)
        {
            calls.Add(new KeyValuePair<Object, string>(target, methodName));
            arguments.Add(args);
        }

        public bool Calls(string methodName) { return calls.Any(call => call.Value == methodName); }

        public void Invoke()
        {
            for (int i = 0; i < calls.Count; i++)
            {
                MethodInfo method = calls[i].Key.GetType().GetMethods().First(m => m.Name == calls[i].Value && m.GetParameters().Length == arguments[i].Length);
                method.Invoke(calls[i].Key, arguments[i]);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public ColorBlock colors;
    }

    public class Button : Selectable
    {
        public readonly UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn;
        public readonly UnityEvent onValueChanged = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public float value;
        public readonly UnityEvent onValueChanged = new UnityEvent();
    }

    public class Image : Behaviour { }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
