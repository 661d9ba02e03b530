/*
 * One row of a rating table (a player or a team): its position, icon, name and points, and how
 * the row is highlighted, coloured, framed and shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens
{
    public interface IRatingElement
    {
        Text PositionHolder { get; }

        Image IconHolder { get; }

        Text NameHolder { get; }

        Text PointsHolder { get; }

        void SetHighlightedBackgroundState(bool state);

        void SetTextColor(Color color);

        void SetPositionFrame(Color color);

        void SetActiveState(bool state);
    }
}
