/*
 * Plain data for one ticker entry: avatar sprite, name and points.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Start.Ticker
{
    public class TickerContent
    {
        public Sprite Avatar { get; set; }
        public string Name { get; set; }
        public int Points { get; set; }
    }
}
