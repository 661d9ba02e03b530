/*
 * Stand-in for Unity's Resources: assets under Application.dataPath + "/Resources". "<path>.txt"
 * is a TextAsset; "<path>.json" is a prefab, {"component": "TypeName", "fields": {"name": value}}:
 * a template object named after the file carrying that component (found by simple or full name in
 * the loaded assemblies), with the listed serialized fields set (strings, numbers, bools; enums by
 * name or number). Art is not on disk, so it loads as null, as a missing asset does in Unity.
 * Each asset is loaded once and then shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private const BindingFlags DeclaredInstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        private static string Folder
        {
            get { return Path.Combine(Application.dataPath, "Resources"); }
        }

        /// <summary>The TextAsset or the prefab's GameObject at the path, or null.</summary>
        public static Object Load(string path)
        {
            Object asset;
            if (!_loaded.TryGetValue(path, out asset))
            {
                asset = Read(Path.Combine(Folder, path));
                if (asset != null)
                {
                    _loaded[path] = asset;
                }
            }
            return asset;
        }

        /// <summary>The asset at the path as T (a prefab's component when T is a component type), or null when nothing fits.</summary>
        public static T Load<T>(string path) where T : Object
        {
            return Fit<T>(Load(path));
        }

        /// <summary>Every asset in the folder (and below) that fits T.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> found = new List<T>();
            string folder = Path.Combine(Folder, path);
            if (!Directory.Exists(folder))
            {
                return found.ToArray();
            }
            List<string> files = new List<string>(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
            {
                string extension = Path.GetExtension(file);
                if (extension != ".txt" && extension != ".json")
                {
                    continue;
                }
                string relative = Path.GetRelativePath(Folder, file).Replace('\\', '/');
                T asset = Load<T>(relative.Substring(0, relative.Length - extension.Length));
                if (asset != null)
                {
                    found.Add(asset);
                }
            }
            return found.ToArray();
        }

        private static T Fit<T>(Object asset) where T : Object
        {
            GameObject prefab = asset as GameObject;
            if (prefab != null && typeof(Component).IsAssignableFrom(typeof(T)))
            {
                return prefab.GetComponent(typeof(T)) as T;
            }
            return asset as T;
        }

        private static Object Read(string pathWithoutExtension)
        {
            string name = Path.GetFileName(pathWithoutExtension);
            if (File.Exists(pathWithoutExtension + ".txt"))
            {
                TextAsset textAsset = new TextAsset(File.ReadAllText(pathWithoutExtension + ".txt"));
                textAsset.name = name;
                return textAsset;
            }
            if (File.Exists(pathWithoutExtension + ".json"))
            {
                return ReadPrefab(name, JObject.Parse(File.ReadAllText(pathWithoutExtension + ".json")));
            }
            return null;
        }

        private static GameObject ReadPrefab(string name, JObject description)
        {
            GameObject prefab = EngineHost.CreatePrefab(name);
            Component component = prefab.AddComponent(FindType((string)description["component"]));
            JObject fields = description["fields"] as JObject;
            if (fields != null)
            {
                foreach (JProperty property in fields.Properties())
                {
                    FieldInfo field = FindField(component.GetType(), property.Name);
                    field.SetValue(component, ToFieldValue(property.Value, field.FieldType));
                }
            }
            return prefab;
        }

        private static object ToFieldValue(JToken token, Type type)
        {
            if (type.IsEnum)
            {
                return token.Type == JTokenType.String ? Enum.Parse(type, (string)token) : Enum.ToObject(type, (long)token);
            }
            return token.ToObject(type);
        }

        private static Type FindType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException exception)
                {
                    types = exception.Types;
                }
                foreach (Type type in types)
                {
                    if (type != null && typeof(Component).IsAssignableFrom(type) && (type.FullName == name || type.Name == name))
                    {
                        return type;
                    }
                }
            }
            throw new InvalidOperationException("No component type named " + name);
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (Type current = type; current != null; current = current.BaseType)
            {
                FieldInfo field = current.GetField(name, DeclaredInstanceFields);
                if (field != null)
                {
                    return field;
                }
            }
            throw new InvalidOperationException("No field " + name + " on " + type.FullName);
        }
    }
}
