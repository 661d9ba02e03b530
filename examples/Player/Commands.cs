/*
 * Runs the typed commands of the start program: a click calls a public method on the active object
 * that carries the named component (what a button's inspector binding does), a press taps a named
 * button or toggle, wait runs simulated time and screen prints what the active screens show.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Content.Scripts.Core.UI.Screens;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Player
{
    public class Commands
    {
        private readonly TextWriter _output;

        public Commands(TextWriter output)
        {
            _output = output;
        }

        /// <summary>
        /// Returns false on quit.
        /// </summary>
        public bool Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            switch (words[0])
            {
                case "quit":
                    return false;
                case "wait":
                    EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "screen":
                    PrintScreens();
                    break;
                case "click":
                    Click(words[1], words.Skip(2).ToArray());
                    EngineHost.Frame();
                    break;
                case "press":
                    Press(words[1], words.Length > 2 ? int.Parse(words[2], CultureInfo.InvariantCulture) : 1);
                    EngineHost.Frame();
                    break;
                default:
                    _output.WriteLine("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        private void Click(string target, string[] args)
        {
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot);
            string methodName = target.Substring(dot + 1);
            Type type = FindComponentType(typeName);
            Component component = type == null ? null : Object.FindObjectsOfType(type).Cast<Component>()
                .FirstOrDefault(c => c.gameObject.activeInHierarchy);
            if (component == null)
            {
                _output.WriteLine("no active " + typeName);
                return;
            }
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                _output.WriteLine("no method " + target + " with " + args.Length + " arguments");
                return;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                values[i] = Parse(args[i], parameters[i].ParameterType);
            }
            try
            {
                method.Invoke(method.IsStatic ? null : component, values);
            }
            catch (TargetInvocationException exception)
            {
                // As Unity's event system does, an exception in a handler is logged and play goes on.
                Debug.LogError(exception.InnerException);
            }
        }

        private void Press(string name, int number)
        {
            Selectable control = Object.FindObjectsOfType<Selectable>()
                .Where(c => (c is Button || c is Toggle) && c.gameObject.name == name && c.gameObject.activeInHierarchy)
                .Skip(number - 1)
                .FirstOrDefault();
            if (control == null)
            {
                _output.WriteLine("no active button " + name);
                return;
            }
            if (!control.interactable)
            {
                // As in Unity, a control that is not interactable ignores the tap.
                _output.WriteLine("button " + name + " is not interactable");
                return;
            }
            try
            {
                if (control is Toggle toggle)
                {
                    toggle.isOn = !toggle.isOn;
                }
                else
                {
                    ((Button)control).onClick.Invoke();
                }
            }
            catch (Exception exception)
            {
                Debug.LogError(exception);
            }
        }

        private void PrintScreens()
        {
            foreach (GameObject root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject))
            {
                PrintActiveScreens(root.transform);
            }
        }

        private void PrintActiveScreens(Transform transform)
        {
            if (!transform.gameObject.activeInHierarchy)
            {
                return;
            }
            if (transform.GetComponent<IScreen>() != null)
            {
                _output.WriteLine("screen " + transform.gameObject.name);
                PrintTexts(transform);
            }
            foreach (Transform child in transform)
            {
                PrintActiveScreens(child);
            }
        }

        private void PrintTexts(Transform transform)
        {
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeInHierarchy || child.GetComponent<IScreen>() != null)
                {
                    continue;
                }
                Text text = child.GetComponent<Text>();
                if (text != null && !string.IsNullOrEmpty(text.text))
                {
                    _output.WriteLine("  " + child.gameObject.name + ": " + text.text);
                }
                PrintTexts(child);
            }
        }

        private static Type FindComponentType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
        }

        private static object Parse(string text, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
