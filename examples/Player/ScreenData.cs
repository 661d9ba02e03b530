/*
 * What the screens' scene data holds and a blank cannot give: the sizes of their arrays. Each
 * entry names a serialized array field of a screen (or of a view under it) and how many blank
 * elements it holds.
 */
using System;
using Assets.Content.Scripts.Core.UI.Screens.Start;
using Assets.Content.Scripts.Core.UI.Screens.Start.Ticker;
using UnityEngine;

namespace Player
{
    public static class ScreenData
    {
        public static void Fill(Component screen)
        {
            if (screen is StartScreen)
            {
                Sized(screen, "_ratingIndicator", 3);
                Sized(screen, "_gameExistsStateObjects", 1);
                Sized(screen, "_gameAbsendStateObjects", 1);
                Sized(screen, "_ratingHighlightColors", 4);
                Sized(Fields.Get(screen, "_ticker"), "_tickerContentViews", 3);
            }
        }

        /// <summary>
        /// Gives the field an array of that many blanks: child objects, or elements the engine
        /// fills as Unity's loader would for an array of that size.
        /// </summary>
        public static void Sized(object target, string name, int count)
        {
            Type elementType = Fields.Type(target, name).GetElementType();
            Array array = Array.CreateInstance(elementType, count);
            for (int i = 0; i < count; i++)
            {
                array.SetValue(Blank(target, name + i, elementType), i);
            }
            Fields.Set(target, name, array);
            EngineHost.FillSerializedFields((Component)target);
        }

        private static object Blank(object owner, string name, Type type)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var child = new GameObject(name);
                child.transform.SetParent(((Component)owner).transform);
                if (type == typeof(GameObject))
                {
                    return child;
                }
                return type == typeof(Transform) ? child.transform : (object)child.AddComponent(type);
            }
            return null;
        }
    }
}
