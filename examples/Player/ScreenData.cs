/*
 * What the screens' scene data holds and a blank cannot give: the sizes of their arrays, the
 * objects they list, their numbers and the parts placed on them. Each entry names a serialized
 * field of a screen (or of a view under it) and what it holds.
 */
using System;
using Assets.Content.Scripts.Core.UI.Screens.Cup.CupSelection;
using Assets.Content.Scripts.Core.UI.Screens.Cup.PlayOff;
using Assets.Content.Scripts.Core.UI.Screens.Start;
using Assets.Content.Scripts.Core.UI.Screens.Start.Ticker;
using Assets.Content.Scripts.Core.UI.Screens.TeamSelection;
using UnityEngine;

namespace Player
{
    public static class ScreenData
    {
        public static void Fill(Component screen)
        {
            SideScreenData.Fill(screen);
            if (screen is StartScreen)
            {
                Sized(screen, "_ratingIndicator", 3);
                // A saved cup shows the user's team; without one the team chooser shows.
                Fields.Set(screen, "_gameExistsStateObjects", new[] { ((Component)Fields.Get(screen, "_yourTeamInStartScrean")).gameObject });
                Fields.Set(screen, "_gameAbsendStateObjects", new[] { ((Component)Fields.Get(screen, "_teamInStartScreen")).gameObject });
                Sized(screen, "_ratingHighlightColors", 4);
                Sized(Fields.Get(screen, "_ticker"), "_tickerContentViews", 3);
            }
            if (screen is TeamSelection)
            {
                Fields.Set(screen, "_countInPage", 8);
            }
            if (screen is PlayOffScreen)
            {
                // The bracket: 8, 4, 2 and 1 matches, and one indicator per stage and side plus
                // the final's.
                object playOff = Fields.Get(screen, "_playOffView");
                Sized(playOff, "_firstPlayOffStageMatchViews", 8);
                Sized(playOff, "_secondPlayOffStageMatchViews", 4);
                Sized(playOff, "_quaterFinalMatchViews", 2);
                Sized(playOff, "_finalMatchView", 1);
                Sized(screen, "_stageIndicators", 7);
            }
            if (screen is CupSelectionScreen)
            {
                var coins = new GameObject("CurrencyView");
                coins.transform.SetParent(screen.transform);
                coins.AddComponent<CurrencyView>();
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
